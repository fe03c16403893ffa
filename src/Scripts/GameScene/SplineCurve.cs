using System;
using UnityEngine;

/// <summary>
/// スプライン制御を行うクラス.
/// ※3点の座標でベジェ曲線を作り、その通りに動かす
/// </summary>
public class SplineCurve
{
	// 現在の格納座標
	private float        m_fT;

	// ベジェ曲線の制御点設定と計算結果
	private Vector2		m_vBegin;
	private Vector2		m_vCenter;
	private Vector2		m_vEnd;
	private Vector2		m_vResult;

	// 動くのにかかる時間
	private float		m_time;
	private float		m_beginTime;
	private float		m_endTime;

	/// <summary>
	/// デフォルトコンストラクタ.
	/// 何もしない
	/// </summary>
	public SplineCurve()
	{
	}

	/// <summary>
	/// スプラインの進行状態を初期化
	/// </summary>
	/// <param name="fT"> 現在の格納座標</param>
	/// <param name="vBegin"> 始点</param>
	/// <param name="vCenter"> 制御点</param>
	/// <param name="vEnd"> 終点</param>
	public void Set( float fT, ref Vector2 vBegin, ref Vector2 vCenter, ref Vector2 vEnd, float beginTime, float endTime  ){
		// Stores a quadratic Bezier from begin to end, bent toward center. fT bends the timing.
		m_vBegin = vBegin;
		m_vCenter = vCenter;
		m_vEnd = vEnd;
		// GetResult returns the start point until Progress is first called.
		m_vResult = m_vBegin;

		m_fT = fT;

		m_beginTime = beginTime;
		m_endTime = endTime;
		m_time = 0.0f;
	}

	/// <summary>
	/// 算出の進捗
	/// フレーム毎に実行して座標を計算
	/// </summary>
	public bool Progress( float deltaTime ){
		m_time += deltaTime;
		// Duration is endTime minus beginTime. If this is zero or negative, the ratio jumps
		// straight to 1, with no division.
		float workTime = m_endTime - m_beginTime;

		// 経過時間が終了時間を超えている場合
		float workFT = ( m_time < workTime ) ? ( ( m_time / workTime )) : ( 1.0f );

		Calculate( workFT );
		// Returns true once the end point is reached. The ratio is clamped to 1.
		return ( workFT >= 1.0f ) ? ( true ) : ( false );
	}

	public Vector2 GetResult(){
		return ( m_vResult);
	}

	/// <summary>
	/// 算出（実算出）
	/// </summary>
	public void Calculate( float fT ) {
		// Time is eased through a 1-D curve 0, m_fT, 1. With m_fT 0.5 the easing is linear; above
		// 0.5 it starts fast and slows.
		float fT_BC = this.GetSplineCurve( fT, 0.0f, m_fT, 1.0f );

		float fT_BC2 = fT_BC * fT_BC;
		float f1_T_BC = 1.0f - fT_BC;
		float f1_T_BC2 = f1_T_BC * f1_T_BC;

		Vector2 v = m_vBegin * f1_T_BC2;
		Vector2 v2 = m_vCenter * ( 2.0f * fT_BC * f1_T_BC );
		m_vResult = m_vEnd * fT_BC2;

		m_vResult += v;
		m_vResult += v2;
	}

	// 曲線の上の点を求める

	/// ベジエ曲線
	/// <param name="t"> 計算するベジエ補間の割合( 0.0 ~ 1.0 )</param>
	/// <param name="p1"> 始点</param>
	/// <param name="p2"> 制御点</param>
	/// <param name="p3"> 終点</param>としてベジエ曲線を描く
	private float GetSplineCurve( float t, float p1, float p2, float p3 ){ // 新しい曲線の座標を返します
		float t2 = t * t;
		float mt = 1.0f - t;
		float mt2 = mt * mt;
		return p1 * mt2  +  2.0f * p2 * t * mt  +  p3 * t2;
	}
}

/*
 * Drives a two-image blend shader from the parent HomeMenuItem's position each frame. The position
 * is clamped to -1..10 and rounded to two decimals. Negative values fade the first colour out
 * through alpha, values up to 4.5 cross-fade weights from the first image to the second, and
 * anything beyond shows only the second. The results are written to _Color_1 and _Color_2 on the
 * shared material, and the texture alpha is fixed at 0.5.
 */
using UnityEngine;

public class BokashiItem : MonoBehaviour {

	public Material my_material;			///< シェーダーのパラメーターを変えるのに使う

	private float tex_cor_01;				///< テクスチャのカラー用
	private float tex_cor_02;				///< テクスチャのカラー用
	private float blend;					///< ブレンド値
	private float m_fadeAlpha;				///< 画像のアルファ値

	/// 画像の数
	const int PIC_NUM = 3;
	/// 最初の画像の開始地点
	const float PIC_Start = 0;
	/// 画像の切り替えするポイント
	const float PIC_1_2_Threshold = 4.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{	
		// 画像切り替え用
		blend = transform.parent.GetComponent<HomeMenuItem>().GetMyPosition();
		blend = Mathf.Max( blend , -1.0f );
		blend = Mathf.Min( blend , 10.0f );
		// Rounds to two decimals by formatting to text and parsing it back.
		blend = float.Parse(blend.ToString("N2"));
		
		m_fadeAlpha = 0.0f;
		
		// 画像切り替え用
		if( blend <= 0 )
		{	
			m_fadeAlpha = blend;
			m_fadeAlpha = Mathf.Max( m_fadeAlpha , -1.0f );
			// Example: a blend of -0.4 gives a fade of -0.4, and _Color_1 alpha becomes 0.6.
			m_fadeAlpha = Mathf.Min( m_fadeAlpha , 0.0f );
			m_fadeAlpha = float.Parse(m_fadeAlpha.ToString("N2"));
			
			tex_cor_01 = 1;
			tex_cor_02 = 0;
		}
		// 最初の画像から二枚目へ
		else if( blend > 0 && blend <= PIC_1_2_Threshold )
		{
			float  a = blend;
			float  b = PIC_1_2_Threshold;
			// Example: a blend of 1.5 gives weights 0.667 and 0.333.
			tex_cor_01 = 1 - (a/b);
			tex_cor_02 = (a/b);
		}
		// 二枚目以降
		else if( blend > PIC_1_2_Threshold )
		{
			tex_cor_02 = 1;
			tex_cor_01 = 0;
		}
		tex_cor_01 = Mathf.Min(1.0f, tex_cor_01);
		tex_cor_01 = Mathf.Max(0.0f, tex_cor_01);
		tex_cor_02 = Mathf.Min(1.0f, tex_cor_02);
		tex_cor_02 = Mathf.Max(0.0f, tex_cor_02);
	
		Color col = new Color(1.0f,1.0f,1.0f,1.0f + m_fadeAlpha);
		Color col2 = new Color(tex_cor_02,tex_cor_02,tex_cor_02,tex_cor_02);
		
		my_material.SetColor("_Color_1", col );
		my_material.SetColor("_Color_2", col2 );
		GetComponent<UITexture>().alpha = 0.5f;
	}
}

using UnityEngine;
using System.Collections.Generic;	// 配列クラスを使うのに必要
using System.Text;					// UTF8インコードに必要

/// <summary>
/// Holds inspector references for the profile view. Start and Update run no logic.
/// </summary>
public class MyPageProfile : MonoBehaviour {
		
		public UILabel m_userNameLabel;		// ユーザー名
		public UILabel m_heartLabel;		// ハートペットラベル
		public UILabel m_userCommentLabel;	// 相方コメント(一言)
		public UILabel m_gameIDLabel;		// ゲームID

		public UILabel m_perfLabel;			// パフォラベル
		public UILabel m_mentalLabel;		// メンタルラベル

		public UILabel m_lastloginLabel;	// 最終ログイン日時

		/// <summary>
		/// Rank is split across three digit sprites for the hundreds, tens and ones places.
		/// </summary>
		public UISprite m_rank_100_sprite;	// ランク100
		public UISprite m_rank_10_sprite;	// ランク10
		public UISprite m_rank_1_sprite;	// ランク1
	
	public UITexture m_memberTexture;	// メンバー画像1人目
	public GameObject[] m_unitObjects;	// ユニット画像

	public GameObject m_missionObject;	// ミッション
	public GameObject m_memberObject;	// メンバー
	public GameObject m_photObject;		// フォト
	public GameObject m_voiceObject;	// ボイス
	public GameObject m_motionObject;	// モーション

	public UILabel m_missionLabel;		// ミッション
	public UILabel m_memberLabel;		// メンバー
	public UILabel m_photLabel;			// フォト
	public UILabel m_voiceLabel;		// ボイス
	public UILabel m_motionLabel;		// モーション

	public BadgeLeft m_badgeLeftManager;// バッジマネージャー

		// Use this for initialization
		void Start ()
		{
				
		}
		
		// Update is called once per frame
		void Update ()
		{
	
		}



}

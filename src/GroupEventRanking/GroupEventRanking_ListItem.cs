/*
 * Fills one ranking plate from an EventRankingUserData entry. Init runs each setter once: audience
 * count, crown, rank digits, theater label, face icon and background. The icon and background both
 * take the entry's group ID, or GameStateManager.g_selectedGroup when it is 0. The group picks the
 * icon access ID and the background sprite set, and the team ID picks the sprite within that set.
 * Rank digits are drawn with per-digit sprites, grouped by digit count.
 */
using UnityEngine;

/// <summary>
/// グループイベント千秋楽ランキングまたは中間ランキングリストアイテム
/// </summary>
public class GroupEventRanking_ListItem : MonoBehaviour {

	//####################################################
	//public変数定義
	public UILabel			m_sTheaterNameText;
	public UILabel			m_sAttendanceText;
	public UISprite			m_sCrownIcon;
	public UISprite			m_sBackGround;
	public UITexture		m_sFaceIcon;
	public UISprite			m_sRankNum1;		//イチケタ
	public UISprite[]		m_asRankNum2;		//ニケタ
	public UISprite[]		m_asRankNum3;		//サンケタ

	//####################################################
	// public関数
	//画面初期化
	public void Init( EventRankingUserData data ){
		//画像の初期化
		SetAttendanceText( data.iAudience );
		SetCrown( data.iRank );
		SetRankingNum( data.iRank );
		SetTheaterName( data.iTheaterID, data.iMemberID );
		SetMemberIcon( data.iMemberID, data.iGroupID );
		SetBackground( data.iTeamID, data.iGroupID );
	}

	//####################################################
	// private関数
	//背景の設定
	void SetBackground( int teamID, int groupID=0 )
	{
		//グループとチームによって画像をわける
		string name = "geve_plate_team";
		// For example, group PRIDELOR with team 2 yields "geve_plate_teamK_01". A team outside the
		// listed cases gets the "0_01" suffix, and a group outside the four cases leaves the base
		// name with no suffix.
		groupID = (groupID != 0 ? (int)groupID : (int)GameStateManager.g_selectedGroup);

		switch( groupID ){
		case (int)SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:	//! TELNORA BINGO
			switch( teamID ){
			case 1://チーム A
				name += "A_01";
				break;
			case 2://チーム K
				name += "K_01";
				break;
			case 3://チーム B
				name += "B_01";
				break;
			case 4://チーム４
				name += "4_01";
				break;
			case 5://チーム８
				name += "8_01";
				break;
			default:
				name += "0_01";
				break;
			}
			break;
		case (int)SELECTED_GROUP.SELECTED_GROUP_ALBETOR:	//! LANRITIA
			switch( teamID ){
			case 1://チーム 1
				name += "S_01";
				break;
			case 2://チーム 2
				name += "K2_01";
				break;
			case 3://チーム 3
				name += "E_01";
				break;
			default:
				name += "0_01";
				break;
			}
			break;
		case (int)SELECTED_GROUP.SELECTED_GROUP_TELREVIO:	//! DALNETEC
			switch( teamID ){
			case 1://チーム Ｎ
				name += "N_01";
				break;
			case 2://チーム Ｍ
				name += "M_01";
				break;
			case 3://チーム ＢⅡ
				name += "B2_01";
				break;
			default:
				name += "0_01";
				break;
			}
			break;
		case (int)SELECTED_GROUP.SELECTED_GROUP_TELNORA:		//! NORNELIX
			switch( teamID ){
			case 1://チーム Ｓ
				name += "H_01";
				break;
			case 2://チーム K
				name += "K4_01";
				break;
			case 3://チーム T II
				name += "T2_01";
				break;
			default:
				name += "0_01";
				break;
			}
			break;
		}
		m_sBackGround.spriteName = name;
	}

	//メンバーアイコンの設定
	void SetMemberIcon( int memberID, int groupID=0 )
	{
		// Stays 1 when the group matches none of the four cases.
		int accessId = 1;
		groupID = (groupID != 0 ? (int)groupID : (int)GameStateManager.g_selectedGroup);

		switch( groupID ){
		case (int)SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:	//! TELNORA BINGO
			accessId = 1;
			break;
		case (int)SELECTED_GROUP.SELECTED_GROUP_ALBETOR:	//! LANRITIA
			accessId = 100001;
			break;
		case (int)SELECTED_GROUP.SELECTED_GROUP_TELREVIO:	//! DALNETEC
			accessId = 200001;
			break;
		case (int)SELECTED_GROUP.SELECTED_GROUP_TELNORA:		//! NORNELIX
			accessId = 300001;
			break;
		}
		//顔アイコンの取得　http方式
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_sFaceIcon, DataBase.GetMemberFace( memberID, accessId ), true);
	}

	//動員数の設定
	void SetAttendanceText( int num )
	{
		// "#,0" inserts group separators and always prints at least one digit. For example,
		// 1234567 becomes "1,234,567" under a comma-separating culture, and 0 stays "0".
		m_sAttendanceText.text = num.ToString("#,0");
	}

	//劇場名の設定
	void SetTheaterName( int theaterID, int memberID )
	{
		m_sTheaterNameText.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( 0, 549 ) + theaterID.ToString();
	}

	//王冠の設定
	void SetCrown( int rank )
	{
		// Ranks below 4 get a crown sprite named from the rank, so rank 2 uses "ranking_2rank".
		// Higher ranks hide the crown.
		if ( rank < 4 ){
			m_sCrownIcon.gameObject.SetActive( true );
			m_sCrownIcon.spriteName = "ranking_"+rank.ToString()+"rank";
		}else{
			m_sCrownIcon.gameObject.SetActive( false );
		}
	}

	//数値設定
	void SetRankingNum( int rank ){
		//ジミな方法ですが、はじめに非表示にしておきます。
		m_sRankNum1.transform.parent.gameObject.SetActive(false);
		// All three digit groups start hidden so that a reused plate does not keep the group shown
		// for its previous rank. For the two- and three-digit groups, only element 0's parent is
		// toggled.
		m_asRankNum2[0].transform.parent.gameObject.SetActive(false);
		m_asRankNum3[0].transform.parent.gameObject.SetActive(false);

		string num = rank.ToString();
		// Rank 45 gives "45", length 2, so the two-digit group shows with sprites for '4' and '5'.
		// A rank of four or more digits matches no case and shows no number.
		switch( num.Length ){
		case 1:	//イチケタ
			m_sRankNum1.transform.parent.gameObject.SetActive(true);
			SetNumSprite( m_sRankNum1, num[0] );
			break;
		case 2:	//ニケタ
			m_asRankNum2[0].transform.parent.gameObject.SetActive(true);
			SetNumSprite( m_asRankNum2[0], num[0] );
			SetNumSprite( m_asRankNum2[1], num[1] );
			break;
		case 3:	//サンケタ
			m_asRankNum3[0].transform.parent.gameObject.SetActive(true);
			SetNumSprite( m_asRankNum3[0], num[0] );
			SetNumSprite( m_asRankNum3[1], num[1] );
			SetNumSprite( m_asRankNum3[2], num[2] );
			break;
		}
	}

	//数値スプライトの設定
	void SetNumSprite( UISprite sprite, char val )
	{
		// The digit character is appended as is, so '7' selects "event_ranking_font_big_num07".
		sprite.spriteName = "event_ranking_font_big_num0"+val;
	}
}

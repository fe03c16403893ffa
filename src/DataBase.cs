/*
 * Static holder for shared constants and builder of resource path strings. Attribute numbers 1 to
 * 5 map to frame colors and to short or long color file names. Member, costume, rarity and group
 * numbers are zero-padded with ToString("Dn") into "UI/..." paths. Several builders read the
 * global GameStateManager.g_selectedGroup, either directly, through GetGroupIndex, or through
 * GroupDecision, which turns four membership flags into one SELECTED_GROUP and falls back to the
 * global selection when more than one flag is set. A costume kind of 10000000 or more selects a
 * "_direct" folder with eight-digit padding; smaller kinds get six digits. SetMasterData reads
 * four JSON blocks from LoadManager.inPutData once, guarded by DataSet, and GetUrl reads
 * g_urlTable, which must be assigned from outside before it returns anything but null.
 */
using System;
using Ionic.Zlib;
using UnityEngine;

/// <summary>
/// 定数定義ファイル
/// </summary>
public static class DataBase
{
	// 立ち絵( コンテ )テクスチャの種類
	public enum CHARA_CONT_TEXTURE_TYPE { NOMAL = 0 }

	/// <summary>
	/// Indexed by the integer value of an eTEXT_INFO; it stays null until assigned from outside,
	/// and GetUrl returns null while it is.
	/// </summary>
	public static string[]	g_urlTable		= null;

	public static bool		DataSet			= false;            // マスターデータ取得完了フラグ
	/// <summary>
	/// Each channel is 100 out of 255, about 0.39, giving an opaque mid gray; like the colors below
	/// it is a static field, not readonly, so any caller can reassign it for every later reader.
	/// </summary>
	public static Color		GRAY_OUT_COLOR	= new Color( 100.0f / 255.0f, 100.0f / 255.0f, 100.0f / 255.0f, 1.0f );

	//カラー定義
	public static Color	FRAME_COLOR_RED			= new Color( 255.0f/255.0f, 0.0f/255.0f, 0.0f, 1 );		// 赤
	/// <summary>
	/// Together with FRAME_COLOR_RED above, these five are what GetAttrColor returns for attributes
	/// 1 to 5 in the order red, blue, green, yellow, purple; each 0 to 255 channel is divided by
	/// 255 to give Unity's 0 to 1 range, e.g. 160/255 is about 0.63.
	/// </summary>
	public static Color	FRAME_COLOR_BLUE		= new Color( 0.0f/255.0f, 160.0f/255.0f, 255.0f/255.0f, 1 );	// 青
	public static Color	FRAME_COLOR_GREEN		= new Color( 0.0f/255.0f, 220.0f/255.0f, 30.0f/255.0f, 1 );	// 緑
	public static Color	FRAME_COLOR_YELLOW		= new Color( 230.0f/255.0f, 255.0f/255.0f, 0.0f/255.0f, 1 );	// 黄
	public static Color	FRAME_COLOR_PURPLE		= new Color( 160.0f/255.0f, 80.0f/255.0f, 255.0f/255.0f, 1 );	// 紫

	/// <summary>
	/// Second set of five returned by GetAttrColor3D2D for the same attributes 1 to 5 in the same
	/// order; e.g. red here keeps 255 in red but uses 32/255, about 0.125, for green and blue.
	/// </summary>
	public static Color	FRAME_COLOR_RED_3D2D		= new Color( 255/255f, 32/255f, 32/255f, 1 );		// 赤
	public static Color	FRAME_COLOR_BLUE_3D2D		= new Color( 0/255f, 200/255f, 255/255f, 1 );		// 青
	public static Color	FRAME_COLOR_GREEN_3D2D		= new Color( 16/255f, 240/255f, 0/255f, 1 );		// 緑
	public static Color	FRAME_COLOR_YELLOW_3D2D		= new Color( 255/255f, 212/255f, 0/255f, 1 );		// 黄
	public static Color	FRAME_COLOR_PURPLE_3D2D		= new Color( 180/255f, 0/255f, 255/255f, 1 );		// 紫

	// バージョン管理チェック画像切り替え
	public static SMaintenanceImagePass g_MaintenaceImageData = new SMaintenanceImagePass();

	public static void Init()
	{
	}

	/// <summary>
	/// マスターデータをセットする
	/// </summary>
	public static void SetMasterData()
	{
		// Guard so the master data is read at most once per process; DataSet is static and only
		// this method sets it.
		if (DataSet == true )
			return;
		// The flag becomes true before any block is read, so later calls return at once even if
		// this first call throws while parsing.
		DataSet = true;
		// Each block in LoadManager.inPutData carries a COUNT field, parsed through its string
		// form; int.Parse throws on a non-numeric value, and a COUNT of 0 skips reading that
		// block's LIST.
		if (int.Parse(LoadManager.inPutData[0].GetField("COUNT").ToString()) != 0)
		{
			// The loop length comes from the LIST array's own list, not from COUNT.
			JSONObject obj1 = LoadManager.inPutData[0].GetField("LIST");
			for (int count = 0; count < obj1.list.Count; count++)
			{
			}
		}
		// Blocks 1 to 3 repeat the same COUNT check and LIST walk as block 0; indexes 0 to 3 of
		// inPutData must all exist or the indexer throws.
		if (int.Parse(LoadManager.inPutData[1].GetField("COUNT").ToString()) != 0)
		{
			JSONObject obj1 = LoadManager.inPutData[1].GetField("LIST");
			for (int count = 0; count < obj1.list.Count; count++)
			{
			}
		}
		if (int.Parse(LoadManager.inPutData[2].GetField("COUNT").ToString()) != 0)
		{
			JSONObject obj1 = LoadManager.inPutData[2].GetField("LIST");
			for (int count = 0; count < obj1.list.Count; count++)
			{
			}
		}
		if (int.Parse(LoadManager.inPutData[3].GetField("COUNT").ToString()) != 0)
		{
			JSONObject obj1 = LoadManager.inPutData[3].GetField("LIST");
			for (int count = 0; count < obj1.list.Count; count++)
			{
			}
		}
	}

	/// <summary>
	/// アトリビュート属性からカラーパターンを取得する。
	/// </summary>
	/// <param name="attr"></param>
	/// <returns></returns>
	public	static	Color	GetAttrColor( int attr )
	{
		// Attributes 1 to 5 pick red, blue, green, yellow, purple; any other value, including 0 or
		// a negative, falls through to Color.white.
		switch ( attr )
		{
			case 1:		return DataBase.FRAME_COLOR_RED;
			case 2:		return DataBase.FRAME_COLOR_BLUE;
			case 3:		return DataBase.FRAME_COLOR_GREEN;
			case 4:		return DataBase.FRAME_COLOR_YELLOW;
			case 5:		return DataBase.FRAME_COLOR_PURPLE;
		}
		return Color.white;
	}

	/// <summary>
	/// アトリビュート属性からファイル名のカラーパターンを取得する
	/// <br>
	/// - `r`/`red`/`1`  = red
	/// - `b`/`blue`/`2` = blue
	/// - `g`/`green`/`3` = green
	/// - `y`/`yellow`/`4` = yellow
	/// - `v`/`purple`/`5` = purple
	/// </br>
	/// </summary>
	/// <param name="attr">アトリビュート</param>
	/// <returns>ファイル名のカラーパターン</returns>
	public	static	string	GetAttrFileName( int attr )
	{
		// Unlike GetAttrColor, an unknown attribute falls back to "r" rather than a neutral value,
		// e.g. 3 gives "g" while 0 or 9 gives "r".
		switch ( attr )
		{
		case 1:		return "r";
		case 2:		return "b";
		case 3:		return "g";
		case 4:		return "y";
		case 5:		return "v";
		default :	return "r";
		}
	}

	/// <summary>
	/// アトリビュート属性から長いファイル名のカラーパターンを取得する
	/// <br>
	/// - `r`/`red`/`1`  = `red`
	/// - `b`/`blue`/`2` = `blue`
	/// - `g`/`green`/`3` = `green`
	/// - `y`/`yellow`/`4` = `yellow`
	/// - `v`/`purple`/`5` = `purple`
	/// </br>
	/// </summary>
	/// <param name="attr">アトリビュート</param>
	/// <returns>ファイル名のカラーパターン</returns>
	public	static	string	GetAttrLongFileName( int attr )
	{
		// Long form of GetAttrFileName with the same 1 to 5 order and the same fallback to red,
		// e.g. 5 gives "purple" and 0 gives "red".
		switch ( attr )
		{
		case 1:		return "red";
		case 2:		return "blue";
		case 3:		return "green";
		case 4:		return "yellow";
		case 5:		return "purple";
		default :	return "red";
		}
	}

	/// <summary>
	/// Same mapping as GetAttrColor but onto the _3D2D colors; values outside 1 to 5 give
	/// Color.white.
	/// </summary>
	public	static	Color	GetAttrColor3D2D( int attr )
	{
		switch ( attr )
		{
			case 1:		return DataBase.FRAME_COLOR_RED_3D2D;
			case 2:		return DataBase.FRAME_COLOR_BLUE_3D2D;
			case 3:		return DataBase.FRAME_COLOR_GREEN_3D2D;
			case 4:		return DataBase.FRAME_COLOR_YELLOW_3D2D;
			case 5:		return DataBase.FRAME_COLOR_PURPLE_3D2D;
		}
		return Color.white;
	}



	public	static	Color	GetRankFileColor( int rank = 0 )
	{
		// Builds a new opaque gray on every call, each channel 180/255, about 0.71.
		return	new Color( 180.0f / 255.0f, 180.0f / 255.0f, 180.0f / 255.0f, 1 );   // Normal
	}

	/// <summary>
	/// スキルを持っているならば、その名前を取得。持っていなければカラの文字列が帰る。
	/// </summary>
	/// <param name="param">UnitParameter</param>
	/// <returns></returns>
	public	static	string	GetSkillName( UnitParameter param )
	{
		// Forwards the unit's unique skill id, effect and trigger to the three-int overload below.
		return DataBase.GetSkillName( param.uniqSkilID, param.skillEffect, param.skillTrigger );
	}

	/// <summary>
	/// スキルを持っているならば、その名前を取得。持っていなければカラの文字列が帰る。
	/// </summary>
	/// <param name="skillName"></param>
	/// <param name="skilleffect"></param>
	/// <param name="skilltriger"></param>
	/// <returns></returns>
	public	static	string	GetSkillName( int skillName, int skilleffect, int skilltriger )
	{
		// 一般スキル
		if ( skillName == 0 )
		{
			// A skill id of 0 marks a general skill, whose name joins two texts: the general name
			// looked up by the effect number, followed by the type-01 text looked up by the
			// trigger number. Any other id is used directly as the index into eSKILL_NAME.
			return SystemGlobalText.Instance.GetText( SystemGlobalText.System.eSKILL_GENERAL_NAME, skilleffect ) + SystemGlobalText.Instance.GetText( SystemGlobalText.System.eSKILL_EFFECT_TYPE_01, skilltriger );
		}

		// スペシャルスキル
		return SystemGlobalText.Instance.GetText( SystemGlobalText.System.eSKILL_NAME, skillName );
	}

	/// <summary>
	/// 楽曲タイトル(文脈未成立状態)
	/// (ファイル名のみを取得)
	/// </summary>
	/// <param name="musicID"></param>
	/// <returns></returns>
	public	static	string	GetMusicTitleBanner(int musicID)
	{
		// D3 pads to at least three digits, so music 7 gives "UI/music_title/music_title_007"; an
		// id of 1000 or more prints all its digits.
		return "UI/music_title/music_title_" + musicID.ToString( "D3" );
	}

	/// <summary>
	/// 楽曲タイトル(文脈成立状態)
	/// (ファイル名のみを取得)
	/// </summary>
	/// <param name="musicID"></param>
	/// <returns></returns>
	public	static	string	GetMusicTitleBanner(int musicID, int memberID)
	{
		// Only a positive member id adds the four-digit member suffix, e.g. music 12 with member
		// 35 gives "UI/music_title/music_title_012_0035"; 0 or a negative id falls back to the
		// one-argument overload.
		if (0<memberID)
		{
			return "UI/music_title/music_title_" + musicID.ToString( "D3" ) + "_" + memberID.ToString( "D4" );
		}

		return DataBase.GetMusicTitleBanner(musicID);
	}

	/// <summary>
	/// スキルを持っているならば、その名前を取得。持っていなければカラの文字列が帰る。
	/// </summary>
	/// <param name="param"></param>
	/// <returns></returns>
	public	static	string	GetSkillDeteil( UnitParameter param )
	{
		// Forwards the unit's unique skill id, effect and trigger to the three-int overload below.
		return DataBase.GetSkillDeteil( param.uniqSkilID, param.skillEffect, param.skillTrigger );
	}

	/// <summary>
	/// スキルを持っているならば、その名前を取得。持っていなければカラの文字列が帰る。
	/// </summary>
	/// <param name="skillName"></param>
	/// <param name="skilleffect"></param>
	/// <param name="skilltriger"></param>
	/// <returns></returns>
	public	static	string	GetSkillDeteil( int skillName, int skilleffect, int skilltriger )
	{
		// 一般スキル
		if ( skillName == 0 )
		{
			// General skills (id 0) put the type-02 text for the trigger first and the unique
			// effect name second, the reverse of GetSkillName's order. Special skills read
			// eSKILL_NAME at id + 101, so id 4 reads entry 105 while GetSkillName reads entry 4.
			return SystemGlobalText.Instance.GetText( SystemGlobalText.System.eSKILL_EFFECT_TYPE_02, skilltriger ) + SystemGlobalText.Instance.GetText( SystemGlobalText.System.eSKILL_UNIQ_EFFECT_NAME, skilleffect );
		}

		// スペシャルスキル
		return SystemGlobalText.Instance.GetText( SystemGlobalText.System.eSKILL_NAME, skillName + 101 );
	}

	/// <summary>
	/// メンバー名の写真のアドレスを取得する。
	/// </summary>
	/// <param name="member">メンバーID</param>
	/// <returns>メンバー名のファイル名</returns>
	public	static	string	GetMemberNameProf( int member )
	{
		// Pads the member id to four digits, e.g. 23 gives "UI/name_Profile/name_Profile_0023";
		// GetMemberNameMember below pads to three digits.
		return "UI/name_Profile/name_Profile_" + member.ToString( "D4" );
	}

	/// <summary>
	/// メンバー名の写真のアドレスを取得する。
	/// </summary>
	/// <param name="member">メンバーID</param>
	/// <returns>メンバー名のファイル名</returns>
	public	static	string	GetMemberNameMember( int member )
	{
		// Three-digit pad, e.g. 23 gives "UI/name_member/name_member_023"; ids of 1000 or more
		// keep all their digits.
		return "UI/name_member/name_member_" + member.ToString( "D3" );
	}

	/// <summary>
	/// メンバーさん写真のアドレスを取得する。
	/// </summary>
	/// <param name="member">メンバーID</param>
	/// <param name="kind">衣装種類</param>
	/// <returns>プロフィールパスのファイル名</returns>
	public	static	string	GetMemberFace( int member, int kind )
	{
		// グループ指定が必要
		string groupId    = DataBase.GetGroupID( GameStateManager.g_selectedGroup );

		// A kind of 10000000 or more is printed with eight digits under the _direct folder;
		// smaller kinds get six digits, e.g. member 5 and kind 100001 give
		// "UI/member_face/member_face_0005_100001".
		if ( 10000000 <= kind )
			return "UI/member_face_direct/member_face_" + member.ToString( "D4" ) + "_" + kind.ToString( "D8" );
		return "UI/member_face/member_face_" + member.ToString( "D4" ) + "_" + kind.ToString( "D6" );
	}

	/// <summary>
	/// メンバーさん写真のアドレスを取得する。
	/// </summary>
	/// <param name="member">メンバーID</param>
	/// <param name="kind">衣装種類</param>
	/// <returns>プロフィールパスのファイル名</returns>
	public	static	string	GetMemberGroupFace( int member, int kind )
	{
		// Builds exactly the same path as GetMemberFace for the same member and kind.
		if ( 10000000 <= kind )
			return "UI/member_face_direct/member_face_" + member.ToString( "D4" ) + "_" + kind.ToString( "D8" );
		return "UI/member_face/member_face_" + member.ToString( "D4" ) + "_" + kind.ToString( "D6" );
	}

	/// <summary>
	/// メンバーさん写真のアドレスを取得する。
	/// </summary>
	/// <param name="member">メンバーID</param>
	/// <param name="kind">衣装種類</param>
	/// <returns>一覧試着パスのファイル名</returns>
	public	static	string	GetMemberPhoto( int member, int kind )
	{
		// Same kind threshold as the face paths, under member_phot; kind 1 is padded to "000001",
		// e.g. member 5 gives "UI/member_phot/member_phot_0005_000001".
		if ( 10000000 <= kind )
			return "UI/member_phot_direct/member_phot_" + member.ToString( "D4" ) + "_" + kind.ToString( "D8" );
		return "UI/member_phot/member_phot_" + member.ToString( "D4" ) + "_" + kind.ToString( "D6" );
	}

	/// <summary>
	/// メンバーさん写真(大サイズ)のアドレスを取得する。
	/// </summary>
	/// <param name="member">メンバーID</param>
	/// <param name="kind">衣装種類</param>
	/// <returns>一覧試着大パスのファイル名</returns>
	public	static	string	GetMemberPhotoL( int member, int kind )
	{
		// Same threshold and padding, under the member_photl folders.
		if ( 10000000 <= kind )
			return "UI/member_photl_direct/member_photl_" + member.ToString( "D4" ) + "_" + kind.ToString( "D8" );
		return "UI/member_photl/member_photl_" + member.ToString( "D4" ) + "_" + kind.ToString( "D6" );
	}

	/// <summary>
	/// メンバーさん写真のアドレスを取得する。
	/// </summary>
	/// <param name="member">メンバーID</param>
	/// <param name="kind">衣装種類</param>
	/// <returns>プロフィールパスのファイル名</returns>
	public	static	string	GetMemberProf( int member, int kind )
	{
		// Same threshold and padding, under the member_prof folders.
		if ( 10000000 <= kind )
			return "UI/member_prof_direct/member_prof_" + member.ToString( "D4" ) + "_" + kind.ToString( "D8" );
		return "UI/member_prof/member_prof_" + member.ToString( "D4" ) + "_" + kind.ToString( "D6" );
	}

	/// <summary>
	/// メンバーの衣装画像(ホーム大型画像)のアドレスを取得する。
	/// </summary>
	/// <param name="member">メンバーID</param>
	/// <param name="kind">衣装種類</param>
	/// <returns>メンバーの衣装画像のパス</returns>
	public	static	string	GetMemberCont( int member, int kind )
	{
		// Kind 1 is swapped for a group-specific kind when the selected group is ALBETOR, TELREVIO
		// or TELNORA, giving 100001, 200001 or 300001, which are GetGroupIndex's bases plus 1. For
		// PRIDELOR or any other group, kind 1 stays 1. E.g. TELREVIO, member 8 and kind 1 give
		// "UI/member_cont/member_cont_0008_200001".
		if ( kind == 1 )
		{
			// エンブレム・羽根
			switch ( GameStateManager.g_selectedGroup )
			{
			case	SELECTED_GROUP.SELECTED_GROUP_ALBETOR:	kind = 100001;		break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELREVIO:	kind = 200001;		break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELNORA:	kind = 300001;		break;
			}
		}
		if ( 10000000 <= kind )
			return "UI/member_cont_direct/member_cont_" + member.ToString( "D4" ) + "_" + kind.ToString( "D8" );
		return "UI/member_cont/member_cont_" + member.ToString( "D4" ) + "_" + kind.ToString( "D6" );
	}

	/// <summary>
	/// メンバーの衣装画像(フレンド紹介用 大型画像)のアドレスを取得する。
	/// </summary>
	/// <param name="member">メンバーID</param>
	/// <param name="kind">衣装種類</param>
	/// <returns>メンバーの衣装画像のパス</returns>
	public	static	string	GetFriendMemberCont( int member, int kind )
	{
		// Same path rule as GetMemberCont but without the kind 1 substitution, so kind 1 stays
		// "000001" whatever group is selected.
		if ( 10000000 <= kind )
			return "UI/member_cont_direct/member_cont_" + member.ToString( "D4" ) + "_" + kind.ToString( "D8" );
		return "UI/member_cont/member_cont_" + member.ToString( "D4" ) + "_" + kind.ToString( "D6" );
	}

	/// <summary>
	/// キャラクター立ち絵の画像のアドレスを取得する。
	/// </summary>
	/// <param name="param"></param>
	/// <returns>キャラクター立ち絵のパス</returns>
	public	static	string	GetCharacterBody( UnitParameter param )
	{
		// Passes the four group flags in the order the overload and GroupDecision expect:
		// pridelor, albetor, telrevio, telnora.
		return DataBase.GetCharacterBody(param.id, param.kind, param.accessory, param.rarity, param.pridelorFlag, param.albetorFlag, param.telrevioFlag, param.telnoraFlag);
	}

///	<summary>
///	メンバーの衣装画像のアドレスを取得する。
///	</summary>
///	<param name="member">メンバーID</param>
///	<param name="kind">衣装種類</param>
///	<param name="acc">アクセサリーCode</param>
///	<param name="rare">レアリティ</param>
/// <returns>メンバーの衣装画像のパス</returns>
	public	static	string	GetCharacterBody( int member, int kind, int acc, int rare, bool akbflag, bool skeflag, bool nmbflag, bool hktflag )
	{
		// Accessory code 1 is treated the same as 0, so both produce "0000" in the path.
		if ( acc == 1 )
			acc = 0;

		// Folder part: kind and accessory are each padded to four digits, then rarity to two, e.g.
		// kind 12, acc 3 and rare 4 give "chara_00120003_04".
		string resA = "chara_" + kind.ToString( "D4" ) + acc.ToString( "D4" ) + "_" + rare.ToString( "D2" );

		// グループ指定が必要
		SELECTED_GROUP tempGroup = DataBase.GroupDecision( akbflag, skeflag, nmbflag, hktflag );
		// For SELECTED_GROUP_NONE, or any group not listed in the switch, groupId stays "0" from
		// GetGroupID.
		string groupId    = DataBase.GetGroupID( tempGroup );

		switch ( tempGroup )
		{
			case	SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:		groupId = "0";break;
			case	SELECTED_GROUP.SELECTED_GROUP_ALBETOR:		groupId = "1";break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELREVIO:		groupId = "2";break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELNORA:		groupId = "3";break;
		}

		// The file part prefixes the one-digit group id and the three-digit member id to the same
		// kind, accessory and rarity. With group "1", member 27 and the values above, it gives
		// "/chara_102700120003_04". A member id of 1000 or more lengthens the name, since D3 only
		// sets a minimum width.
		string resB = "/chara_" + groupId + member.ToString( "D3" ) + kind.ToString( "D4" ) + acc.ToString( "D4" ) + "_" + rare.ToString( "D2" );

		return "UI/chara/" + resA + resB;
	}

///	<summary>
///	メンバーのカラーコンテンツの画像のアドレスを取得する。
///	</summary>
///	<param name="member">メンバーID</param>
///	<param name="kind">衣装種類</param>
/// <returns>メンバーの衣装画像のパス</returns>
	public	static	string	GetCharacterCont( int member, int kind, bool akbflag, bool skeflag, bool nmbflag, bool hktflag )
	{
		// グループ指定が必要
		SELECTED_GROUP tempGroup = DataBase.GroupDecision( akbflag, skeflag, nmbflag, hktflag );

		// The passed kind is replaced whenever the decided group is one of the four: PRIDELOR
		// gives 1, and the others give 100001, 200001 or 300001. The caller's kind survives only
		// when GroupDecision returns NONE or another unlisted group.
		switch ( tempGroup )
		{
			case	SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:		kind = 1;		break;
			case	SELECTED_GROUP.SELECTED_GROUP_ALBETOR:		kind = 100001;	break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELREVIO:		kind = 200001;	break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELNORA:		kind = 300001;	break;
		}

		// All substituted kinds are below 10000000, so the _direct folder is reached only when the
		// caller's kind survives the switch.
		if ( 10000000 <= kind )
			return "UI/member_cont_direct/member_cont_" + member.ToString( "D4" ) + "_" + kind.ToString( "D8" );
		return "UI/member_cont/member_cont_" + member.ToString( "D4" ) + "_" + kind.ToString( "D6" );
	}

	/// <summary>
	/// 質問リストインデックス取得
	/// </summary>
	/// <returns>質問リストインデックス</returns>
	public	static	int	GetGroupIndex()
	{
		// PRIDELOR and any unlisted group give 0, and the others give 100000, 200000 or 300000.
		// Callers add small numbers to this base, as GetDiscMemberAdress does with photo.
		int retIndex = 0;
		switch ( GameStateManager.g_selectedGroup )
		{
			case	SELECTED_GROUP.SELECTED_GROUP_ALBETOR:	retIndex = 100000; break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELREVIO:	retIndex = 200000; break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELNORA:	retIndex = 300000; break;
			}
		return retIndex;
		}

	/// <summary>
	/// グループのビット情報を返す
	/// </summary>
	/// <returns></returns>
	public	static	UInt16	GetGroupDownloadBit()
	{
		// Returns one bit per group, 4, 8, 16 and 32, i.e. bits 2 to 5; an unlisted group gives 0,
		// so no bit is set.
		switch ( GameStateManager.g_selectedGroup )
		{
		case	SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:	return	4;
		case	SELECTED_GROUP.SELECTED_GROUP_ALBETOR:	return	8;
		case	SELECTED_GROUP.SELECTED_GROUP_TELREVIO:	return	16;
		case	SELECTED_GROUP.SELECTED_GROUP_TELNORA:	return	32;
		}
		return	0;
	}

	/// <summary>
	/// 背景への格納場所
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public	static	string	GetHomeBG( int id )
	{
		// Pads the id to four digits and appends "_big"; GetHomeBGThumb builds the same name with
		// "_small".
		return	"UI/home_bg/home_bg_" + id.ToString( "D4" ) + "_big";
	}

	/// <summary>
	/// ホーム背景画像(縮小Ver.)の格納場所
	/// </summary>
	/// <param name="id">背景画像ID</param>
	/// <returns>ホーム背景画像(縮小Ver.)の格納場所</returns>
	public	static	string	GetHomeBGThumb( int id )
	{
		return	"UI/home_bg/home_bg_" + id.ToString( "D4" ) + "_small";
	}

	/// <summary>
	/// ホーム背景画像(背景アイコン)の格納場所
	/// </summary>
	/// <param name="id">背景画像ID</param>
	/// <returns>ホーム背景画像(背景アイコン)の格納場所</returns>
	public	static	string	GetHomeBGIcon( int id )
	{
		// Same four-digit id, under the icon folder with an "icon_reward_home_bg_" prefix.
		return	"UI/icon/bg_icon/icon_reward_home_bg_" + id.ToString( "D4" );
	}

	/// <summary>
	/// キャラクターの立ち絵アトリビュートからの名前の譲歩を取得する。
	/// </summary>
	/// <param name="rare">アトリビュート</param>
	/// <returns>キャラクターの立ち絵の名前</returns>
	public	static	string	GetCharacterStand( int rare )
	{
		// The rarity is appended unpadded with no separator, e.g. 3 gives
		// "UI/cahracter_stand/cahracter_stand3".
		return	"UI/cahracter_stand/cahracter_stand" + rare.ToString();
	}

	/// <summary>
	/// キャラクターの顔アイコンのファイル名を取得する。
	/// </summary>
	/// <param name="param">UnitParameter</param>
	/// <returns>キャラクターの顔のファイル名</returns>
	public	static	string	GetCharacterFace( UnitParameter param )
	{
		// Forwards the unit's fields and four group flags to the eight-argument overload below, in
		// the same order as GetCharacterBody.
		return DataBase.GetCharacterFace(param.id, param.kind, param.accessory, param.rarity, param.pridelorFlag, param.albetorFlag, param.telrevioFlag, param.telnoraFlag);
	}

	/// <summary>
	/// ホームのハートボタン背景アイコンのファイル名を取得する。
	/// </summary>
	/// <param name="param">表示状態</param>
	/// <returns>ハートボタン背景アイコンのファイル名</returns>
	public	static	string	GetHomeHeartEventIcon( bool param )
	{
		// true selects home_btn_heart_BG, and false selects the "BG2" variant.
		if ( param )
			return	"UI/icon/home_btn_heart_BG";
		return	"UI/icon/home_btn_heart_BG2";
	}

///	<summary>
///	キャラクターの顔アイコンのファイル名を取得する。
///	</summary>
///	<param name="member">メンバーID</param>
///	<param name="kind">衣装種類</param>
///	<param name="acc">アクセサリーCode</param>
///	<param name="rare">レアリティ</param>
/// <returns>キャラクターの顔のファイル名</returns>
	public	static	string	GetCharacterFace( int member, int kind, int acc, int rare, bool akbflag, bool skeflag, bool nmbflag, bool hktflag )
	{
		// Accessory code 1 is treated the same as 0, so both produce "0000" in the compact form
		// and "0" in the long form.
		if ( acc == 1 )
			acc = 0;

		string resA;
		// The compact padded form is used only while every number fits its pad width: kind and acc
		// below 10000 and member below 1000. Otherwise each number is written unpadded, joined
		// with underscores. E.g. kind 12, acc 3 and rare 4 give "chara_face_00120003_04", but kind
		// 12000 gives "chara_face_12000_3_4".
		if( kind < 10000 && acc < 10000 && member <1000 )
		{
			resA = "chara_face_" + kind.ToString("D4") + acc.ToString("D4") + "_" + rare.ToString("D2");
		}
		else
		{
			resA = "chara_face_" + kind.ToString() + "_" + acc.ToString() + "_" + rare.ToString();
		}

		// グループ指定が必要
		SELECTED_GROUP tempGroup = DataBase.GroupDecision( akbflag, skeflag, nmbflag, hktflag );

		// The group digit comes from GetGroupID alone, so NONE gives "0".
		string groupId    = DataBase.GetGroupID( tempGroup );

		string resB;
		// Same test as for the folder part, so folder and file always share one form.
		if( kind < 10000 && acc < 10000 && member <1000 )
		{
			resB = "chara_face_" + groupId + member.ToString("D3") + kind.ToString("D4") + acc.ToString("D4") + "_" + rare.ToString("D2");
		}
		else
		{
			// E.g. group "2", member 1500, kind 12, acc 0 and rare 4 give
			// "chara_face_2_1500_12_0_4".
			resB = "chara_face_" + groupId + "_" + member.ToString() + "_" + kind.ToString() + "_" + acc.ToString() + "_" + rare.ToString();
		}

		// Folder and file are joined under UI/chara_face. E.g. group "1", member 27, kind 12, acc
		// 3 and rare 4 give "UI/chara_face/chara_face_00120003_04/chara_face_102700120003_04".
		return "UI/chara_face/" + resA + "/" + resB;
	}

	/// <summary>
	/// グループのIDを取得する
	/// </summary>
	/// <param name="tempGroup">SELECTED_GROUP</param>
	/// <returns>グループのID</returns>
	public	static	string	GetGroupID( SELECTED_GROUP tempGroup )
	{
		// Digits "0" to "3" follow the order PRIDELOR, ALBETOR, TELREVIO, TELNORA; NONE and any
		// other value give "0", the same digit as PRIDELOR.
		string groupId = "0";

		switch ( tempGroup )
		{
			case	SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:	groupId = "0";	break;
			case	SELECTED_GROUP.SELECTED_GROUP_ALBETOR:	groupId = "1";	break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELREVIO:	groupId = "2";	break;
			case	SELECTED_GROUP.SELECTED_GROUP_TELNORA:	groupId = "3";	break;
			default:	groupId = "0";	break;
		}

		return groupId;
	}

	/// <summary>
	/// フラグからグループを断定する
	/// </summary>
	/// <param name="pridelor"></param>
	/// <param name="albetor"></param>
	/// <param name="telrevio"></param>
	/// <param name="telnora"></param>
	/// <returns>SELECTED_GROUP</returns>
	public	static	SELECTED_GROUP	GroupDecision( bool pridelor, bool albetor, bool telrevio, bool telnora )
	{
		// Counts the set flags to tell a single clear group from none or several.
		int count = 0;
		if ( pridelor )	count++;
		if ( albetor )	count++;
		if ( telrevio )	count++;
		if ( telnora )	count++;

		// With exactly one flag set, the matching group is returned.
		if ( count == 1 )
		{
			if ( pridelor )	return SELECTED_GROUP.SELECTED_GROUP_PRIDELOR;
			if ( albetor )	return SELECTED_GROUP.SELECTED_GROUP_ALBETOR;
			if ( telrevio )	return SELECTED_GROUP.SELECTED_GROUP_TELREVIO;
			if ( telnora )	return SELECTED_GROUP.SELECTED_GROUP_TELNORA;
		}
		// Two or more flags defer to the player's current selection. E.g. albetor and telnora both
		// true while TELREVIO is selected returns TELREVIO, even though neither flag names it.
		if ( 1 < count )
		{
			return GameStateManager.g_selectedGroup;
		}

		// No flag set gives NONE, which GetGroupID turns into "0".
		return SELECTED_GROUP.SELECTED_GROUP_NONE;
	}



	/// <summary>
	/// キャラクターの顔の背景のファイル名を取得する
	/// </summary>
	/// <param name="attr">アトリビュート</param>
	/// <returns>キャラクターの顔の背景のファイル名</returns>
	public	static	string	GetCharacterFaceBg( int attr )
	{
		// Uses the short color letter, so attribute 2 gives
		// "UI/chara_bg_attribute/character_bg_b", and any value outside 1 to 5 gives
		// "character_bg_r".
		return	"UI/chara_bg_attribute/character_bg_" + DataBase.GetAttrFileName( attr );
	}

	/// <summary>
	/// キャラクターの顔のレア度のフレームのファイル名を取得する
	/// </summary>
	/// <param name="rare">アトリビュート</param>
	/// <returns>キャラクターの顔の背景のファイル名</returns>
	public	static	string	GetCharacterFaceLvFrame( int rare )
	{
		// The rarity is appended unpadded, e.g. 5 gives
		// "UI/chara_bg_attribute/character_frame_lv5".
		return	"UI/chara_bg_attribute/character_frame_lv" + rare.ToString();
	}

	// ====================================
	//  イベント
	// ====================================

	/// <summary>
	/// イベントでよく利用する、ポイント、ハートのアイコンのファイル名を取得する
	/// </summary>
	/// <returns>イベントでよく利用する、ポイント、ハートのアイコンのファイル名</returns>
	public	static	string	GetEventIcon()
	{
		return	"UI/icon/event_point_icon";
	}
///	<summary>
///	イベントの報酬かいしょうのアイコンを取得する。
///	</summary>
///	<param name="type">EConsumeType</param>
/// <returns>イベントでよく利用する、ポイント、ハートのアイコンのファイル名</returns>
	public	static	string	GetEventRewardIcon( EConsumeType type )
	{
		// The tests run in order: heart, either stone type, ticket, then any type whose integer
		// value is 100 or more takes the special ticket icon. All remaining types share the heart
		// icon.
		if ( type == EConsumeType.eHEART )
			return	"UI/icon/event_icon_heart";
		if ( type == EConsumeType.eSTONE || type == EConsumeType.ePAYSTONE )
			return	"UI/icon/event_icon_otoishi";
		if ( type == EConsumeType.eTICKET )
			return	"UI/icon/event_icon_ticket";
		if ( 100 <= (int)type )
			return	"UI/icon/event_icon_ticket_sp";
		return	"UI/icon/event_icon_heart";
	}
	/// <summary>
	/// イベントのアチーブメントバナーファイル名を取得する
	/// </summary>
	/// <returns>アチーブメントバナーファイル名</returns>
	public	static	string	GetEventAchievementsBunner()
	{
		return	"UI/banner/banner_home_0001";
	}
	/// <summary>
	/// イベントのダッシュバナーファイル名を取得する
	/// </summary>
	/// <returns>ダッシュバナーファイル名</returns>
	public	static	string	GetEventSelnezaBunner()
	{
		return	"UI/banner/banner_selneza_0001";
	}
	/// <summary>
	/// イベントのジャンケンバナーファイル名を取得する
	/// </summary>
	/// <returns>ジャンケンバナーファイル名</returns>
	public	static	string	GetEventJankenBunner()
	{
		return	"UI/banner/banner_janken_selneza_0001";
	}

	/// <summary>
	/// イベントのチケット獲得バナーファイル名を取得する
	/// </summary>
	/// <returns>チケット獲得バナーファイル名</returns>
	public	static	string	GetEventTicketBunner()
	{
		return	"UI/banner/banner_ticket_0001";
	}

	/// <summary>
	/// 特殊チケット獲得バナーファイル名を取得する
	/// </summary>
	/// <returns>チケット獲得バナーファイル名</returns>
	public	static	string	GetSpecialEventTicketBunner()
	{
		return	"UI/banner/banner_special_ticket_0001";
	}

	// ====================================
	//  指ジャン
	// ====================================

	/// <summary>
	/// ジャンケン挑戦アニメーションのファイル名を取得する
	/// </summary>
	/// <param name="no">画像No</param>
	/// <returns>ジャンケン挑戦アニメーションのファイル名</returns>
	public	static	string	GetJankenDrawAttack( int no )
	{
		// Two-digit frame number, e.g. 3 gives "janken_draw_03"; attack uses "janken_draw_",
		// defense "janken_draw3_" and miss "janken_draw2_".
		return	"UI/janken_result/janken_draw_" + no.ToString( "D2" );
	}

	/// <summary>
	/// ジャンケン防衛アニメーションのファイル名を取得する
	/// </summary>
	/// <param name="no">画像No</param>
	/// <returns>ジャンケン防衛アニメーションのファイル名</returns>
	public	static	string	GetJankenDrawDefense( int no )
	{
		return	"UI/janken_result/janken_draw3_" + no.ToString( "D2" );
	}

	/// <summary>
	/// ジャンケンドローアニメーションのファイル名を取得する
	/// </summary>
	/// <param name="no">画像No</param>
	/// <returns>ジャンケンドローアニメーションのファイル名</returns>
	public	static	string	GetJankenDrawMiss( int no )
	{
		return	"UI/janken_result/janken_draw2_" + no.ToString( "D2" );
	}

	/// <summary>
	/// ジャンケン負けアニメーションのファイル名を取得する
	/// </summary>
	/// <param name="no">画像No</param>
	/// <returns>ジャンケン負けアニメーションのファイル名</returns>
	public	static	string	GetJankenLose( int no )
	{
		return	"UI/janken_result/janken_lose_" + no.ToString( "D2" );
	}

	/// <summary>
	/// ジャンケン勝ちアニメーションのファイル名を取得する
	/// </summary>
	/// <param name="no">画像No</param>
	/// <returns>ジャンケン勝ちアニメーションのファイル名</returns>
	public	static	string	GetJankenWin( int no )
	{
		return	"UI/janken_result/janken_win_" + no.ToString( "D2" );
	}

	/// <summary>
	/// DISCのメンバー画像のパス（url）または本体のアドレスを取得する
	/// </summary>
	/// <param name="no">ディスクキャラクター番号</param>
	/// <param name="photo">画像番号</param>
	/// <returns>DISCのメンバー画像アドレス</returns>
	public	static	string	GetDiscMemberAdress( int no, int photo = 1 )
	{
		// A photo below 100000 is a number within the selected group and is offset by
		// GetGroupIndex; 100000 or more is taken as a full id. E.g. with TELNORA selected, photo 2
		// becomes 300002.
		int	groupIndex = 1;

		if ( photo < 100000 )
			groupIndex = DataBase.GetGroupIndex() + photo;
		else
			groupIndex = photo;

		// Ids of 10000000 or more use the _direct folder with eight digits, as the member image
		// paths do. E.g. disc character 7 and id 300002 give
		// "UI/member_disc/member_disc_0007_300002".
		if ( 10000000 <= groupIndex )
			return "UI/member_disc_direct/member_disc_" + no.ToString( "D4" ) + "_" + groupIndex.ToString( "D8" );
		return "UI/member_disc/member_disc_" + no.ToString( "D4" ) + "_" + groupIndex.ToString( "D6" );
	}

	/// <summary>
	/// DISCのメンバー名のアドレスを取得する
	/// </summary>
	/// <param name="no">ディスクキャラクター番号</param>
	/// <returns>DISCのメンバー名アドレス</returns>
	public	static	string	GetDiscNameAdress( int no )
	{
		// Always uses photo number 1 within the selected group, e.g. ALBETOR gives 100001; for
		// PRIDELOR it is 1, printed as "000001".
		int	index = DataBase.GetGroupIndex() + 1;
		return "UI/member_disc_name/member_disc_name_" + no.ToString( "D4" ) + "_" + index.ToString( "D6" );
	}

	/// <summary>
	/// メールのキャラアイコンのファイル名を取得する
	/// </summary>
	/// <returns>メールのキャラアイコンの略</returns>
	public	static	string	GetMailCharaIconAdress()
	{
		return	"UI/icon/mail_icon_chara";
	}
	/// <summary>
	/// ステージ背景アドレスの取得
	/// </summary>
	/// <param name="bgId">背景ID</param>
	/// <returns>ステージ背景アドレス</returns>
	public	static	string	GetStageBgAdress( int bgId )
	{
		// Two-digit pad, e.g. 4 gives "UI/music_stage/music_stage_BG_04".
		return	"UI/music_stage/music_stage_BG_" + bgId.ToString( "D2" );
	}

	public	static	string	GetStageBgTextAdress( int bgId )
	{
		// Same two-digit id as GetStageBgAdress, but in the music_stage_title folder with a
		// "_text" suffix.
		return	"UI/music_stage_title/music_stage_BG_" + bgId.ToString( "D2" ) + "_text";
	}
	/// <summary>
	/// チュートリアルの画像のアドレスを取得する
	/// </summary>
	/// <param name="no">チュートリアル番号</param>
	/// <param name="page">ページ</param>
	/// <returns>チュートリアル画像のアドレス</returns>
	public	static	string	GetTutorialImage( int no, int page )
	{
		// Both numbers are padded to two digits, e.g. tutorial 3, page 12 gives
		// "UI/tutorial/tutorial_img_03_12".
		return	"UI/tutorial/tutorial_img_" + no.ToString( "D2" ) + "_" + page.ToString( "D2" );
	}
	// タイトル写真
	public	static	string	GetTitlePhoto()
	{
		return	"UI/title/title_g";
	}

	/// <summary>
	/// リザルトのステージ背景のアドレスを取得する。
	/// </summary>
	/// <param name="stageno">ステージ背景番号</param>
	/// <returns>リザルトのステージ背景</returns>
	public	static	string	GetResultStageBG( int stageno )
	{
		// Three-digit pad, e.g. 7 gives "UI/stage_bg/result_stage_BG_007".
		return "UI/stage_bg/result_stage_BG_" + stageno.ToString( "D3" );
	}

	/// <summary>
	/// リザルトのDISC画面のBGのアドレスを取得する。
	/// </summary>
	/// <param name="num">BG番号</param>
	/// <returns>リザルトのDISC画面のBG</returns>
	public	static	string	GetDiscBGAdress( int num )
	{
		// Four-digit pad, e.g. 7 gives "UI/member_disc_bg/member_disc_BG_0007".
		return "UI/member_disc_bg/member_disc_BG_" + num.ToString( "D4" );
	}

	/// <summary>
	/// 指定されたタイプのURL文字列を取得する
	/// </summary>
	/// <param name="index">URLタイプ <see cref="eTEXT_INFO"/></param>
	/// <returns>指定されたURL文字列</returns>
	public	static	string	GetUrl( eTEXT_INFO index )
	{
		// Returns null, not an empty string, both before the table is assigned and when the index
		// is past its end, so callers must check for null.
		if ( DataBase.g_urlTable == null )
			return null;

		if ( DataBase.g_urlTable.Length <= (int)index )
			return null;

		return DataBase.g_urlTable[(int)index];
	}

	/// <summary>
	/// お仕事　入手ポイント -> レッスン評価
	/// レッスン報酬ポイン　過去評価
	/// </summary>
	/// <returns>お仕事　入手ポイント -> レッスン評価</returns>
	public	static	string	GetLessonImage()
	{
		return "UI/icon/lesson_maturity_01";
	}

	/// <summary>
	/// お仕事　スキル　レッスン中スロット
	/// </summary>
	/// <returns>スキルレッスン中スロットは上下左右４Ｐ９スライス　で縫いつけされている</returns>
	public	static	string	GetSkillLessonImage()
	{
		return	"UI/lesson_slot";
	}

	/// <summary>
	/// イベントの背景画像を取得する
	/// </summary>
	/// <param name="type">画像種別</param>
	/// <param name="num">背景画像の番号</param>
	/// <returns>背景画像のパス</returns>
	public static string GetEventBGImage( int type, int num )
	{
		return "UI/loading/loading_bg_02_001";
	}

	/// <summary>
	/// ライブフィーバーのファイル名を取得する
	/// </summary>
	/// <param name="songNum">楽曲ID</param>
	/// <returns>アトラスファイル名</returns>
	public	static	string	GetFeverAtlas( int songNum )
	{
		// The song id, padded to three digits, names both the folder and the atlas, e.g. song 5
		// gives "UI/live_fever/eff_fever_005/Atlas/eff_fever_005".
		return	"UI/live_fever/eff_fever_" + songNum.ToString( "D3" ) + "/Atlas/eff_fever_" + songNum.ToString( "D3" );
	}

	/// <summary>
	/// ライブフィーバーのアニメーションファイル名を取得する
	/// </summary>
	/// <param name="songNum">楽曲ID</param>
	/// <param name="num">アニメ番号</param>
	/// <returns>アニメーションファイル名</returns>
	public	static	string	GetFeverAnimation( int songNum, int num )
	{
		// Animation frames add a two-digit number, e.g. song 5 and num 2 give
		// ".../Animation/eff_fever_005_02"; the in, out and particle paths below share this
		// Animation folder.
		return	"UI/live_fever/eff_fever_" + songNum.ToString( "D3" ) + "/Animation/eff_fever_" + songNum.ToString( "D3" ) + "_" + num.ToString( "D2" );
	}

	/// <summary>
	/// ライブフィーバーイン用のアニメーションファイル名を取得する
	/// </summary>
	/// <param name="songNum">楽曲ID</param>
	/// <returns>アニメーションファイル名</returns>
	public	static	string	GetFeverInAnimation( int songNum )
	{
		return	"UI/live_fever/eff_fever_" + songNum.ToString( "D3" ) + "/Animation/eff_fever_" + songNum.ToString( "D3" ) + "_in";
	}

	/// <summary>
	/// ライブフィーバーアウトのファイル名を取得する
	/// </summary>
	/// <param name="songNum">楽曲ID</param>
	/// <returns>アニメーションファイル名</returns>
	public	static	string	GetFeverOutAnimation( int songNum )
	{
		return	"UI/live_fever/eff_fever_" + songNum.ToString( "D3" ) + "/Animation/eff_fever_" + songNum.ToString( "D3" ) + "_out";
	}

	/// <summary>
	/// ライブフィーバーのパーティクル画像ファイル名を取得する
	/// </summary>
	/// <param name="songNum">楽曲ID</param>
	/// <returns>アトラスファイル名</returns>
	public	static	string	GetFeverParticle( int songNum )
	{
		return	"UI/live_fever/eff_fever_" + songNum.ToString( "D3" ) + "/Animation/Particle_eff_fever_" + songNum.ToString( "D3" );
	}

	/// <summary>
	/// バッジアイコンファイル名を取得する
	/// </summary>
	/// <param name="type">画像情報タイプ</param>
	/// <param name="category01">バッジカテゴリ1</param>
	/// <param name="category02">バッジカテゴリ2</param>
	/// <param name="category03">バッジカテゴリ3</param>
	/// <returns>バッジアイコン画像の1枚目ファイル名</returns>
	public	static	string	GetBadgeIcon1( int type, int category01, int category02, int category03 )
	{
		// Type 2 chooses "lim"; every other type, including 0, chooses "upg".
		string	bitString = "upg";
		if ( type == 2 )
			bitString = "lim";
		// The first image ends with a fixed "_0001_1", e.g. type 1 with categories 3 and 12 gives
		// "UI/badge/badge_upg_0003_0012_0001_1".
		return "UI/badge/badge_" + bitString + "_" + category01.ToString( "D4" ) + "_" + category02.ToString( "D4" ) + "_0001_1";
	}

	/// <summary>
	/// バッジアイコンファイル名を取得する
	/// </summary>
	/// <param name="type">画像情報タイプ</param>
	/// <param name="category01">バッジカテゴリ1</param>
	/// <param name="category02">バッジカテゴリ2</param>
	/// <param name="category03">バッジカテゴリ3</param>
	/// <returns>バッジアイコン画像の2枚目ファイル名</returns>
	public	static	string	GetBadgeIcon2( int type, int category01, int category02, int category03 )
	{
		string	bitString = "upg";
		if ( type == 2 )
			bitString = "lim";
		// The second image puts the third category where the first has "0001" and ends in "_2".
		return "UI/badge/badge_" + bitString + "_" + category01.ToString( "D4" ) + "_" + category02.ToString( "D4" ) + "_" + category03.ToString( "D4" ) + "_2";
	}

	/// <summary>
	/// プロフィール情報のアイコンファイル名を取得する
	/// </summary>
	/// <param name="id">プロフィール情報のID</param>
	/// <returns>プロフィール情報のアイコンファイル名</returns>
	public	static	string	GetProfileIcon( int id )
	{
		// Four-digit pad, e.g. 9 gives "UI/ALBETOR/Mypage_icon/Mypage_avatar_0009".
		return	"UI/ALBETOR/Mypage_icon/Mypage_avatar_" + id.ToString( "D4" );
	}

	/// <summary>
	/// タイトルの背景ファイル名を取得する
	/// </summary>
	/// <returns>タイトルの背景ファイル名</returns>
	public	static	string	GetTitleBg()
	{
		return "PNG/title/title_bg_0";
	}

	/// <summary>
	/// セレクト画面用のAKB写真のファイル名を取得する
	/// </summary>
	/// <returns>セレクト画面用のAKB写真のファイル名</returns>
	public	static	string	GetPRIDELORPhoto()
	{
		return	"UI/member_Gselect/member_Gselect_PRIDELOR_0001";
	}

	/// <summary>
	/// セレクト画面用のSKE48写真のファイル名を取得する
	/// </summary>
	/// <returns>セレクト画面用のSKE48写真のファイル名</returns>
	public	static	string	GetALBETORPhoto()
	{
		return	"UI/member_Gselect/member_Gselect_ALBETOR_0001";
	}

	/// <summary>
	/// セレクト画面用のNMB48写真のファイル名を取得する
	/// </summary>
	/// <returns>セレクト画面用のNMB48写真のファイル名</returns>
	public	static	string	GetTELREVIOPhoto()
	{
		return	"UI/member_Gselect/member_Gselect_TELREVIO_0001";
	}

	/// <summary>
	/// セレクト画面用のHKT48写真のファイル名を取得する
	/// </summary>
	/// <returns>セレクト画面用のHKT48写真のファイル名</returns>
	public	static	string	GetTELNORAPhoto()
	{
		return	"UI/member_Gselect/member_Gselect_TELNORA_0001";
	}

	/// <summary>
	/// ビッグ10チケットを取得するアイテムのイメージファイル名を取得する
	/// </summary>
	/// <returns>ビッグ10チケットを取得するアイテムのイメージファイル名</returns>
	public	static	string	GetSerial10TicketIcon()
	{
		return "UI/icon/event_icon_ticket_small";
	}

	/// <summary>
	/// チケットサービスのアイテムイメージファイル名を取得する
	/// </summary>
	/// <param name="itemId">アイテムマスタのId</param>
	/// <returns>ファイル名</returns>
	public	static	string	GetSpecialTicketIcon( int itemId )
	{
		// Items are grouped in folders by thousands using integer division, e.g. item 2105 gives
		// "UI/icon/ticket_sp_2/event_icon_ticket_sp_2105"; ids below 1000 land in "ticket_sp_0".
		return	"UI/icon/ticket_sp_" + (itemId / 1000).ToString() + "/event_icon_ticket_sp_" + itemId.ToString();
	}

	/// <summary>
	/// ポイント交換ボタンのファイル名を取得する
	/// </summary>
	/// <param name="classId">交換カテゴリーID</param>
	/// <returns>ファイル名</returns>
	public	static	string	GetPointExchangeCategoryName( int classId )
	{
		// Three-digit pad, e.g. 5 gives "UI/point_exchange/category_btn/category_btn_005".
		return	"UI/point_exchange/category_btn/category_btn_" + classId.ToString( "D3" );
	}

	/// <summary>
	/// 報酬アイテムのイメージファイル名を取得する
	/// </summary>
	/// <param name="item">報酬アイテムCode</param>
	/// <returns>ファイル名</returns>
	public	static	string	GetItemIcon( ITEM_DATA item )
	{
		string	icon_name	= string.Empty;

		// Precedence: an ImageFlag of 1 wins and uses the special ticket path built from ItemId1.
		// Otherwise a non-empty ItemImagePath is used as is. Otherwise ItemId1 is cast to
		// EConsumeType and GetEventRewardIcon's rules apply, so an ItemId1 of 150 gives the
		// special ticket icon.
		if ( item.ImageFlag == 1 )
		{
			icon_name	= GetSpecialTicketIcon( item.ItemId1 );
		}
		else if(!string.IsNullOrEmpty(item.ItemImagePath))
		{
			icon_name	= item.ItemImagePath;
		}
		else
		{
			icon_name	= GetEventRewardIcon( (EConsumeType)item.ItemId1 );
		}

		return	icon_name;
	}

	/// <summary>
	/// 報酬アイテムの名前を取得する
	/// </summary>
	/// <param name="item">報酬アイテムのパラメータ</param>
	/// <returns>報酬アイテムの名前</returns>
	public	static	string	GetItemName( ITEM_DATA item )
	{
		string	name	= string.Empty;

		// A non-empty ItemName wins. Otherwise ItemId1 picks a system text: 1 and 60 share one
		// entry, 2 and 3 each have their own, 100 or more share another, and every other id,
		// including 0 and negatives, takes the last.
		if(!string.IsNullOrEmpty(item.ItemName))
		{
			name	= item.ItemName;
		}
		else if( item.ItemId1 == 1 || item.ItemId1 == 60)
		{
			name	= SystemGlobalText.Instance.GetText( 0, 177 );	
		}
		else if( item.ItemId1 == 2 )
		{
			name	= SystemGlobalText.Instance.GetText( 0, 179 );
		}
		else if( item.ItemId1 == 3 )
		{
			name	= SystemGlobalText.Instance.GetText( 0, 178 );
		}
		else if( 100 <= item.ItemId1 )
		{
			name	= SystemGlobalText.Instance.GetText( 0, 506 );
		}
		else
		{
			name	= SystemGlobalText.Instance.GetText( 0, 176 );
		}

		return	name;
	}

	/// <summary>
	/// 報酬アイテムの所持数を取得する
	/// </summary>
	/// <param name="item">報酬アイテムのパラメータ</param>
	/// <returns>報酬アイテムの所持数</returns>
	public	static	string	GetItemNum( ITEM_DATA item )
	{
		string	num	= string.Empty;

		// A named item gets "枚" for ItemId1 of 100 or more and "個" otherwise, so a named item with
		// ItemId1 3 gets "個". An unnamed item gets "個" for 1, 60 and 2, and "枚" for 3 and for 100
		// or more. Any other unnamed id returns an empty string.
		if(!string.IsNullOrEmpty(item.ItemName))
		{
			if(100 <= item.ItemId1)
			{
				// E.g. Count 5 with ItemId1 120 gives "5枚".
				num	= item.Count.ToString() + "枚";
			}
			else
			{
				num	= item.Count.ToString() + "個";
			}
		}
		else if( item.ItemId1 == 1 || item.ItemId1 == 60)
		{
			num	= item.Count.ToString() + "個";
		}
		else if( item.ItemId1 == 2 )
		{
			num	= item.Count.ToString() + "個";
		}
		else if( item.ItemId1 == 3 )
		{
			num	= item.Count.ToString() + "枚";
		}
		else if( 100 <= item.ItemId1 )
		{
			num	= item.Count.ToString() + "枚";
		}

		return	num;
	}





}

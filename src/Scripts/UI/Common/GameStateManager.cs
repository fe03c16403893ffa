/*
 * Holds the game's shared state as static fields on one static class, so every scene and component
 * reads and writes the same values without passing them around, and they persist across scene
 * changes made through LoadLevel. Init seeds unit, live and option defaults once per run and
 * restores the rhythm timing offset and the sort and filter choices from PlayerPrefs. Small
 * helpers sit beside the fields: scene loading with memory cleanup, a chance roll in hundredths of
 * a percent, a theater-status bitmask test, switching UI cameras off and back on, and turning a
 * unit slot into an id for the selected group.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲーム全体ステート管理システム
/// 
/// 継続プレイする値に関しては全てのここに集約させる
/// </summary>

public static class GameStateManager
{
    /// <summary>
    /// レッスン時に現在出撃している人数(追加などされて増えても問題ない3人表示）
    /// </summary>
    public static int g_mainUnitNum;

    /// <summary>
    /// Init sets this to -1; nothing else in this class writes it.
    /// </summary>
    public static int g_prevLiveSongGroup;

    /// <summary>
    /// GetInputUnitId multiplies each member's numeric value by 5, so reordering these members
    /// changes the ids it produces.
    /// </summary>
    private enum GROUP_INDEX:int
    {
        eAKB_GROUP_INDEX = 0,
        eSKE_GROUP_INDEX,
        eNMB_GROUP_INDEX,
        eHKT_GROUP_INDEX
    };

    public static int MAX_CHARA_NUM = 70;
    public const int MAX_EXPAND_CHARABOX_NUM = 300;
    public static int MAX_FRIEND_NUM = 30;
    public const int NOTSET_OSHIMEN_ID = 999;

    //-----------------------------------------------------
    /// <summary>
    ///  リソースを常駐させるか
    /// </summary>
    public static bool g_boolLightEnabled = false;
        /// <summary>
        /// Six entries, the same count as g_liveAssetMemberId.
        /// </summary>
        public static LiveAssetInfo[] g_LiveAssetInfo = new LiveAssetInfo[6];    
    public static LiveData g_LiveData;

    public static InputResultData g_inputResultData;
    public static OutputResultData g_outputResultData;

    /// <summary>
    /// Five rows of six, matching the five entries of g_unitName; Init fills every cell with
    /// placeholder values.
    /// </summary>
    public static UnitParameter[,] g_UnitData = new UnitParameter[5, 6];

    public static SkillData[] g_SkillData = new SkillData[7];

    /// <summary>
    /// Sized by the constant MAX_EXPAND_CHARABOX_NUM (300), not by MAX_CHARA_NUM, so changing
    /// MAX_CHARA_NUM at run time does not resize it.
    /// </summary>
    public static UnitParameter[] g_MyCharaData = new UnitParameter[MAX_EXPAND_CHARABOX_NUM];

    /// <summary>
    /// アolから受け取ったID
    /// </summary>
    private static int g_aolId;

    /// <summary>
    /// Init loads its rhythmTimingLata member from PlayerPrefs, or writes a default of 0 there.
    /// </summary>
    public static OptionData g_optionData;

    public static RhythmDefaultSetting g_rhythmDefaultSetting;

    /// <summary>
    /// LoadLevel writes both: the scene that was active before the call and the scene it asked for.
    /// </summary>
    public static string g_PrevSceneName = null;
    public static string g_SceneName = null;

    /// <summary>
    /// Read and written only through GetPageTitle and SetPageTitle; Init resets it and
    /// g_bottomMessage to empty strings.
    /// </summary>
    private static string g_pageTitle;

    private static string g_bottomMessage;

    public static StarIconSetting g_starIconSetting;

    public static LevelUpGetData[] g_levelUpData; //レベルアップ通知を表示するためのデータ

    public static string strDefaultSetting;
    public static string strRhythmData;

    /// <summary>
    /// Guards Init so its defaults are applied once; setting it back to false lets Init run again
    /// and overwrite current unit and live data.
    /// </summary>
    public static bool isInit = false;

    public static string g_userName = null;
    public static string[] g_unitName = new string[5];

    public static int g_boostMagnification = 1;

    /// <summary>
    /// Kept apart so g_stoneNum can report their sum; for example, 30 free and 20 paid give 50.
    /// </summary>
    public static int g_freeStoneNum = 0;
    public static int g_PayStoneNum = 0;

    public static int g_heartNum = -1;

    public static int g_heartMaxNum = -1;

    public static int g_ticketNum = -1;

    /// <summary>
    /// While g_lifePointNum and g_lifePointMaxNum both stay at -1, the "below max" test in
    /// LocalMessageManager is false and no notification is scheduled.
    /// </summary>
    public static int g_lifePointNum = -1;
 
    public static int g_lifePointMaxNum = -1;

    /// <summary>
    /// LocalMessageManager multiplies the missing life points by this value and subtracts
    /// g_lifePointFrac to get the notification delay in seconds.
    /// </summary>
    public static int g_lifePointOneSecond = -1;

    public static int g_lifePointFrac = -1;

    public static float g_lifePointPrevTime = -1;

    public static int g_expNum = -1;

    public static int g_expMaxNum = -1;

    public static int g_oshimenId = 1;

    public static int g_oshimenPictureId = 1;

    public static int g_userRank = -1;

    public static int g_ContinuePointBonus;
    public static bool g_dispSkill;
    public static bool g_dispSongText;

    public static int g_friendMaxNum = -1;
    public static int KAKURITU_MUL = 100;
    public static ushort	g_firstDownloadBit = 0x803;
    public static ushort g_firstDownloadGroupBit = 0x04;

    /// <summary>
    /// Init indexes this by the three eTHEME_TYPE values PINK, GREEN and ORANGE, so each of them
    /// must lie in 0..2.
    /// </summary>
    public static bool[] g_themeFlag = new bool[3];

    public static int g_tutorial = 0;

    public static bool g_isSkipTutorial = false;

    public static bool g_bInviteCodeOff = false;

    public static bool g_isJuren = false;
    public static int g_nJurenUseTicketCost = 0;
    public static bool g_liveSeFlag = true;
    public static bool g_ShowOverture= true;

    /// <summary>
    /// When this is false, LocalMessageManager neither schedules nor cancels notifications on pause
    /// and resume.
    /// </summary>
    public static bool g_pushFlg = true;

    public static string g_friendCode;
	public static string g_inviteCode;
	public static string g_maintenanceURL;
    public static CriMovie.EMovieType g_movieType;
	
	public static string	g_errorMessage = null;
	public static EResCode	m_errorCode = EResCode.eNONE;

    public static bool g_firstMaintenanceFlag = true;

    /* デモ環境用 */
    public static string g_dummyNextSceneName = null;
    /* デモ環境用 */

    public static string g_nextSceneName = null;
    public static string g_nextThemeString;

    public static bool g_movieNotSkipFlag = false;

    public static List<List<GameObject>> lsLiveMemberHeadAccPair = new List<List<GameObject>>();

    public static bool m_myPageEventStart = false;

    //--------------------------------------------------------------
    //	ロングタップ判定で使用するパラメータ
    //--------------------------------------------------------------
    public static float g_longTapSec = 1.0f;
    public static float g_longTapCancelDistance = 0.0004f;

    //イベント用（妖怪ウォッチ用）
    public static int	g_eventId = 0;				//イベントID ゲーム開始時に0に初期化
    public static int	g_eventFlag = 0;			//0 : なし、1:妖怪ウォッチ用
    

    //---------------------------
    //タイトル
    //---------------------------
    public static TitleMemberData memData;

    public static MEMBER_POINT_DATA	g_memberPointData;	//メンバーポイントデータ
    public static GROUP_EVENT_DATA	g_groupEventData;	//グループイベントデータ
    public static FRIENDSHIP_POINT_DATA g_friendshipPointData;  //友情ポイントデータ

    public static LiveBonusData g_liveBonusData;

    public static string[]	g_loadingBgName;
    public static int[]     g_loadingBgPriority;

    public static string g_takeoverCheckSceneName;
    public static string g_firstDLNextName;
    public static string g_takeOverCheckNextName;

    public static E_HOME_GROUPEVENT_TYPE	g_nextGroupEventScene;

    public static int g_theaterStatus = 0;  //講堂の開放ステータス

    //--------------------------
    //	公演の詳細情報（オーバーサビなどの情報）
    //--------------------------
    public static TheaterDatailInfo[] g_theaterDetailInfo;

    //--------------------
    //	コミュニティページ関連
    //--------------------
    public static string	g_communityUrl;

    public static bool		g_isCommunity;

    //--------------------------------
    //着せ替えバッジにアクセアリングを身に着けて遷移するため
    //--------------------------------
    public static int g_3DMember = -1;      //メンバーＩＤ
    public static int g_3DVariation = -1;   //衣装ＩＤ
    public static int g_3DAccessory = -1;   //アクセサリーＩＤ

    //--------------------------------
    /// <summary>
    /// スキップボタンの表示非表示
    /// </summary>
    public static bool g_skipBtnActive = false;
    /// <summary>
    /// スキップボタンが押されたか
    /// </summary>
    public static bool g_isSkipUse = false;

    //------------------------------
    //	共通で使うsortTypeとfilterType
    //------------------------------
    public static enCharaSortType[] m_sortTypeChache = new enCharaSortType[9];
    /// <summary>
    /// Nine slots, one per SortSceneType index. Init loads each slot from PlayerPrefs under
    /// "SORTTYPE_" or "FILTERTYPE_" plus the enum name, and uses 0 when the key is absent.
    /// </summary>
    public static enFirterType[] m_filterTypeChache = new enFirterType[9];

	public const bool g_bPvMode = false;

    public const bool g_bLiveDebugMode = false;

#region 抽選 ボックスガチャ

    public static bool g_isBoxGachaConfirmation = false;

#endregion

#region 編成
	public static ChangePhotoTabManager.ePageType g_changePhotoPageType = ChangePhotoTabManager.ePageType.ePhoto;
#endregion

//グループ ユニットのソートボタン、表示ボタンのcontrol
#region グループ

	public static bool g_tipsSongDrawFlag = false;

#endregion

//ガチャ初回保持ステート
#region ガチャ
	public static EGACHA_FIRST_STATE g_gachaFirstState = EGACHA_FIRST_STATE.e_NONE;
	public static int g_gachaPagenum = 0;
#endregion ガチャ

#region 商品一覧

	// 商品一覧へのパラメータ遷移に使用
	public enum eShopType { eNormal = 0, eCustomize, eMemorial }	// ショップの種類
	public static int g_newShopType = 0;					// １：日替わり商品 ２：ボックスガチャ ３：新商品 ４：ポイント交換
	public static int g_newShopCategoryId = 0;

	// じゃんけん会場イベントへ遷移するためのパラメータ
	public static int g_sendSelnezaId = 0;						// じゃんけん会場のイベントID

	// ジャンケン会場アセット遷移に使用
	public static int g_sendJankenId = 0;					// 1 自らジャンケンをしに行った場合	:	2 じゃんけん対決の相手がいた場合
	
#endregion 商品一覧

	public static int g_firstDLTutorialMode = 0;	// 0:通常       1:チュートリアルフロー開始時のポップアップ用

#region ダウンロード

	#region ライブ背景の説明ポップアップ制御フラグ
	/// <summary>
	/// ライブ背景の説明ポップアップのチュートリアル制御フラグ。
	/// チュートリアルのライブ終了後に、最小ステージでライブに行く、のシナリオ前の説明ポップアップ表示。入力間隔毎スキップ一部解放時のステージ説明ポップアップ表示を行う時にONにする。
	/// </summary>
	public static bool	g_liveBgTutorialCheck = false;
	#endregion


#endregion


#region ユニット

	/// <summary>
	/// GetInputUnitId reads this to choose the id offset.
	/// </summary>
	public static SELECTED_GROUP g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_AKB;
	public static int g_changedGroup = 0;	//GlobalState Onが押された時のGroup

	public static int g_InitialInputChoiceChara = -1;         // キャラ選択画面の初期選択キャラクター

	public static int g_selectedAKB = 0;	//AKB 選択画面で選択しているNUMBER
	public static int g_selectedSKE = 0;	//SKE 選択画面で選択しているNUMBER
	public static int g_selectedNMB = 0;	//NMB 選択画面で選択しているNUMBER
	public static int g_selectedHKT = 0;	//HKT 選択画面で選択しているNUMBER

    //-----------------------
    //	キャプテンボタンの表示非表示フラグ
    //-----------------------
    public static bool	g_DispChangeGroupBtn = false;

#endregion

#region アセットのタイムスタンプ管理ディクショナリ
    /// <summary>
    /// アセットのタイムスタンプを管理するディクショナリ（パスで管理
    /// </summary>
    public static Dictionary<string, int> dcAssetTimeStamp = new Dictionary<string, int>();
#endregion
	
	public static int[] g_KeninMenber = new int[20];

	public static bool g_PreTheaterFlag = false;

	public static int g_searchID = -1;

	public static int g_totalKankyaku = -1;
	
	//-----------------------------
	//	プロフィールコメントのモード判定
	//-----------------------------
	public static int	g_profCommentMode = 0;
	public static int	g_profAolID = 0;
	
	/// <summary>
	/// 選抜メンバーのID
	/// </summary>
	public static int[] g_liveAssetMemberId = new int[6];


//ショップ　イベント開催時のフラグ
#region ショップ

	public static bool g_shopEventFlag = false;

#endregion	//ショップ　イベント開催時のフラグ

    /// <summary>
    /// スキップ成功時のスコア倍率
    /// </summary>
    public static float g_score_SkipRate = 1;

    /// <summary>
    /// スキップ成功時のイベントポイント倍率
    /// </summary>
    public static float g_eventPoint_SkipRate = 1;

    /// <summary>
    /// 合計石(無償+有償)数
    /// </summary>
    public static int g_stoneNum
    {
        get
        {
            // Computed on every read, so it always reflects the current values of both counts.
            return g_freeStoneNum + g_PayStoneNum;
        }
    }

	/// <summary>
	/// Applies start-up defaults once per run, guarded by isInit. The unit grid, the live song,
	/// stage and difficulty, and the main unit count get fixed placeholder values. The rhythm
	/// timing offset comes from PlayerPrefs; when the key is absent it is set to 0 and written back
	/// so later reads find it. A second call does nothing unless isInit was cleared.
	/// </summary>
	public static void Init()
	{
		if(false == isInit)
		{
			isInit = true;

			for(int i=0;i<5;i++)
			{
				for(int j=0;j<6;j++)
				{
					// Only the row decides these values: cell [2,5] gets originalId and id 3 (row
					// 2 plus 1), and every other field gets 1.
					g_UnitData[i,j].originalId = i+1;
					g_UnitData[i,j].id = 1 + i;
					g_UnitData[i,j].uniqSkilID   = 1 ;
					g_UnitData[i,j].skillTrigger = 1 ;
					g_UnitData[i,j].skillEffect  = 1 ;
					g_UnitData[i,j].attr         = 1 ;
					g_UnitData[i,j].ment         = 1 ;
				}
			}

			g_mainUnitNum = 0;

			g_LiveData.SongNo  = 1;
			g_LiveData.StageNo = 1;
			g_LiveData.Difficulty = 1 ;

			if( PlayerPrefs.HasKey("RhthmTiming") == true )
			{
				g_optionData.rhythmTimingLata = PlayerPrefs.GetFloat( "RhthmTiming" );
			}
			else
			{
				g_optionData.rhythmTimingLata = 0.0f;
				PlayerPrefs.SetFloat( "RhthmTiming", g_optionData.rhythmTimingLata );
			}
			g_pageTitle = string.Empty;
			g_bottomMessage = string.Empty;

			g_themeFlag[(int)CGameCommonDefine.eTHEME_TYPE.ePINK]		= false;
			g_themeFlag[(int)CGameCommonDefine.eTHEME_TYPE.eGREEN]		= false;
			g_themeFlag[(int)CGameCommonDefine.eTHEME_TYPE.eORANGE]		= false;

			g_movieNotSkipFlag = false;

            g_prevLiveSongGroup = -1;

            for (int i = 0; i < m_sortTypeChache.Length; i++)
            {
                // If SortSceneType has no member for i, ToString yields the number itself, so the
                // key becomes, for example, "SORTTYPE_8".
                m_sortTypeChache[i] = (enCharaSortType)PlayerPrefs.GetInt("SORTTYPE_" + ((SortSceneType)i).ToString(), 0);
            }

            for (int i = 0; i < m_filterTypeChache.Length; i++)
            {
                m_filterTypeChache[i] = (enFirterType)PlayerPrefs.GetInt("FILTERTYPE_" + ((SortSceneType)i).ToString(), 0);
            }
		}
	}

	/// <summary>
	/// AOL IDの取得
	/// </summary>
	/// <returns>AOL IDの値</returns>
	public static int GetAolId()
	{
		return g_aolId;
	}

	/// <summary>
	/// AOL IDの設定
	/// </summary>
	/// <param name="aolId">aol id.</param>
	public static void SetAolId(int aolId)
	{
		// The stored value is sent as aol_id in the requests made by
		// LastModifiedVersion.CallLastModifiedAPI.
		g_aolId = aolId;
	}

	public static string GetPageTitle()
	{
		return g_pageTitle;
	}

	public static string GetBottomMessage()
	{
		return g_bottomMessage;
	}

	public static void SetPageTitle( string title )
	{
		g_pageTitle = title;
	}
	
	public static void SetBottomMessage( string mes )
	{
		g_bottomMessage = mes;
	}

	/// <summary>
	/// Rolls an integer from 1 to 10000 inclusive (the integer form of Random.Range excludes its
	/// upper bound) and succeeds when the roll is at most num. num is therefore a chance in
	/// hundredths of a percent: 2500 gives 25%, 0 or less never succeeds, and 10000 or more always
	/// succeeds.
	/// </summary>
	public static bool Randx100( int num )
	{
		int value = UnityEngine.Random.Range( 1, 10001 );
		if( value <= num )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Holds the cameras found by the last UnEnableUICamera call so that RecoveryUICamera can turn
	/// the same ones back on.
	/// </summary>
	private static UICamera[] m_cameraObjects;

	/// <summary>
	/// Disables the UICamera components that FindObjectsOfType returns and remembers them. That
	/// call returns only active objects, so cameras that are already inactive are neither disabled
	/// nor recorded.
	/// </summary>
	public static void UnEnableUICamera()
	{
		m_cameraObjects = null;
		m_cameraObjects = UnityEngine.Object.FindObjectsOfType(typeof(UICamera)) as UICamera[];
		for (int i = 0; i < m_cameraObjects.Length; ++i )
		{
			m_cameraObjects[i].enabled = false;
            m_cameraObjects[i].enabled = false;
		}
	}

	/// <summary>
	/// Re-enables only the cameras captured by the last UnEnableUICamera call; cameras created
	/// since then are left as they are.
	/// </summary>
	public static void RecoveryUICamera()
	{
		if (m_cameraObjects.Length == 0)
		{
			return;
		}
		for (int i = 0; i < m_cameraObjects.Length; ++i )
		{
			m_cameraObjects[i].enabled = true;
            m_cameraObjects[i].enabled = true;
		}
	}

    /// <summary>
    /// The steps run in order. Touch effects are cleared and the current scene name is saved before
    /// the load replaces it. The scene's bundles are then released, with unloadAsset passed through
    /// to UnloadSceneAssets. Finally the garbage collector runs before and after UnloadUnusedAssets
    /// so that the freed assets can be reclaimed.
    /// </summary>
    public static void LoadLevel(string sceneName, bool unloadAsset = false)
    {
        TouchEffectManager.Instance.Clear();
        g_PrevSceneName = Application.loadedLevelName;
        g_SceneName = sceneName;
        Application.LoadLevel(sceneName);

        AssetBundleCtrl.sInstance.UnloadSceneAssets(unloadAsset);

        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();//これを呼び出すとメモリがガクンと減るようだ
        System.GC.Collect();
        //UnloadUnusedAssetsにより、ヒープを見に行ってアセットの指定が無いものを開放するようだ。
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Returns true only when every bit of num is set in g_theaterStatus. With status 5, num 4
    /// gives 4 &amp; 5 = 4, which is true; num 6 gives 4, which is not 6, so it is false; num 0 is
    /// always true.
    /// </summary>
    public static bool GetTheaterStatus(int num)
    {
        if ((num & g_theaterStatus) == num)
        {
            return true;
        }
        return false;
    }

    public static bool GetTheaterStatus(E_THEATER_STATUS num)
    {
        return GetTheaterStatus((int)num);
    }

    /// <summary>
    /// 編成情報用のユニットIDの作成
    /// </summary>
    public static int GetInputUnitId(int id)
    {
        // Shifts the slot id by 5 per group index. With SKE selected, id 3 becomes 3 + 1*5 = 8;
        // with HKT it becomes 3 + 3*5 = 18. AKB, and any group not listed, leave the id unchanged.
        switch (g_selectedGroup)
        {
            case SELECTED_GROUP.SELECTED_GROUP_AKB:
                id = (int)id;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_SKE:
                id += (int)GROUP_INDEX.eSKE_GROUP_INDEX * 5;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_NMB:
                id += (int)GROUP_INDEX.eNMB_GROUP_INDEX * 5;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_HKT:
                id += (int)GROUP_INDEX.eHKT_GROUP_INDEX * 5;
                break;
        }
        return id;
    }


}

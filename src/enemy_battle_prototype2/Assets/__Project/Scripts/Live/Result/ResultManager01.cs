/*
 * Runs the result screen shown after a live. Start reads the finished play from
 * GameStateManager.g_outputResultData and related globals, fills the score, combo, judgement, EXP
 * and heart displays, lays out the dropped and ranked character icons and picks the first step.
 * Update then drives a two-level state machine: m_mainStep walks E_STEP, mostly by m_mainStep++,
 * and each step runs its own sub-step field that opens a window, popup, movie or network request
 * and polls it until it reports the end. Many steps share the m_popBG dimmer and the m_time timer,
 * so they open, close or reset them in a fixed order. Button handlers check m_mainStep and act
 * only at the steps where they apply.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class ResultManager01 : MonoBehaviour 
{
	//メインのステップ
	public enum E_STEP{
		/// <summary>
		/// Update walks these values mostly in declaration order through m_mainStep++, so
		/// reordering or inserting a value changes the sequence. e_ANIMATION can jump straight to
		/// e_TUTORIAL, e_END is left only through RankingButton or a scene load, and e_RANKING
		/// returns to e_END when the ranking window ends.
		/// </summary>
		e_NONE = 0,		
		e_TUTORIALSTART,//1
		e_ANIMATION,	//2
		e_SINMIT,		//3
		e_EVENT,		//4
		e_MEMBER_POINT, //5
		e_GROUP_EVENT,	//6
		e_LEVELUP,		//7
		e_STAGE,		//8
		e_SONG,			//9
		e_POT_CHARACTER,//10
		e_OUT_BLACK,	//11
		e_POT_MAX,		//12
		e_FRIEND,		//13
		e_SKIP,			//14
		e_DIALOG,		//15
		e_TUTORIAL,		//16
		e_END,			//17
		e_RANKING,		//18
	};
	
	//リザルトチュートリアルのステップ
	public enum RESLUTTUTORIAL_STEP {
		e_NONE = 0,
		e_TUTORIALINIT,
		e_TUTORIALRUN,
		e_POPUPWAIT,
		e_SCOREARROW,
		e_POPUPRUN,
		e_POPUPEND,
		e_WaitSendEndLivePerformance
	};
	
	//チュートリアルスタートのステップ
	public enum TUTORIALSTART_STEP{
		e_NONE = 0,
		e_TUTORIALINIT,
		e_TUTORIALRUN,
		e_TUTORIALEND,
	};
	
	//レベルアップのステップ
	public enum LEVELUP_STEP{
		e_NONE = 0,
		e_NUMCONTROL,
		e_POPUP_LVUP,
		e_POPUP_LVUP_MOVIE_INIT,
		e_POPUP_LVUP_MOVIE_RUN,
		e_POPUP_LVUPRUN,
		e_POPUP_LP,
		e_POPUP_LPRUN,
		e_POPUP_HEART,
		e_POPUP_HEARTRUN,
	};
	
	//演目経験値の増え方にかける秒
	public float m_scoreSeTime;
	
	//ポット経験値の増え方にかける秒
	public float m_potSeTime;
	
	//ランクイン演出 SE

	public float m_rankSeTime;
	
	//現在の経過時間
	private float m_time;

	//ランクSE 鳴らすか
	private bool m_rankSeFlag;
	
	//リザルトチュートリアルのステップ
	private ResultManager01.RESLUTTUTORIAL_STEP m_step;

	//残経験値
	private int getExp;
	//レベルアップチェック用変数
	private int m_element;
	//レベルアップチェック用変数
	private int m_elementmax;
	//最高レベルかどうか
	bool m_lvMaxFlag = false;
	//次のレベルになったかどうか
	private LEVELUP_STEP m_lvStep; 
	//レベルアップフラグ
	private bool m_levelUpFlag;
	//イベントフラグ
	private bool m_eventDrawFlag;
	//イベントのステップ
	public enum EVENT_STEP{
		e_NONE = 0,
		e_INIT,
		e_RUN,
		e_REWARD,
		e_REWARD_RUN,
	};
	//イベントのステップ
	private EVENT_STEP m_eventStep;
	//ポット上限のステップ
	private enum POT_MAX_STEP{
		e_NONE = 0,
		e_INIT,
		e_RUN,
		e_END,
	};
	//ポット上限のステップ
	private POT_MAX_STEP m_potMaxStep;

	//スコアオブジェクト
	public GameObject m_scoreObject;
	/// <summary>
	/// Shows score minus highScore when the score beats the high score; SetScore hides it
	/// otherwise.
	/// </summary>
	public GameObject m_plusScoreObject;
	//コンボオブジェクト
	public GameObject m_comboObject;
	//EXPオブジェクト
	public GameObject m_expObject;
	//EXPバー
	public UISlider m_expBarSlider;
	//次のEXP
	public GameObject m_nextExpObject;
	//継承ハート
	public GameObject m_heartObject;
	//現在のハート
	public GameObject m_myHeartObject;
	//現在のハートバー
	public UISlider m_myHeartBarSlider;
	//エフェクトオブジェクト
	public GameObject m_effectObject;
	//ランクオブジェクト
	public GameObject m_rankObject;
	//ランクアップオブジェクト
	public GameObject m_rankUpObject;
	//ニューレコードオブジェクト
	public GameObject m_newRecodeObject;
	//キャラテクスチャオブジェクト
	public GameObject m_charaTextureObject;
	//エクセレントオブジェクト
	public GameObject m_excellentObject;
	//グレートオブジェクト
	public GameObject m_greateObject;
	//グッドオブジェクト
	public GameObject m_goodObject;
	//バッドオブジェクト
	public GameObject m_badObject;
	//ミスオブジェクト
	public GameObject m_missObject;
	//アンビリエブル判定枠
	public GameObject m_unbiliveObject;
	//パーフェクト判定枠
	public GameObject m_perfectObject;
	//アンビリエブル判定文字列
	public GameObject m_unbiliveLabel;
	//パーフェクト判定文字列
	public GameObject m_perfectLabel;
	//TapResult
	public GameObject m_tapResultObject;

	//キャラ詳細プレハブ
	public GameObject m_charaSyousaiObj;
	//インスタンス済みのキャラ詳細
	private GameObject m_charaSyousaiObjIns;
	//リザルト待機時の表示
	public GameObject m_commonBackObj;
	/// <summary>
	/// Hidden in Start and shown once e_END is reached; m_commonBackObj is shown only while a
	/// character detail window is open.
	/// </summary>
	public GameObject m_commonGoObj;
	//リザルト UIRoot
	public GameObject m_uiRootObj;
	//ダイアログ用UI
	public GameObject m_charaTalkSetObj;

	// ランキングオブジェクト
	private GameObject m_rankObj;

	//            ステップ管理            //

	//演出管理のステップ
	public E_STEP m_mainStep;
	//友達申請演出のステップ
	public enum FRIEND_STEP{
		e_NONE = 0,
		e_INIT,
		e_SINSEI,
		e_SINSEI_NETWORK,
		e_SINSEI_END,
		e_END,
	};
	//友達申請演出のステップ
	private FRIEND_STEP m_friendStep;

	//キャラクター演出のステップ
	public enum CHARACTER_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_TUTORIAL,
		e_MOVIE_INIT,
		e_MOVIE_RUN,
		e_SET,
		e_RUN,
		e_TUTORIAL_END,
		e_END,
	};

	//ポット新規キャラクター変換のステップ
	public enum POT_CHARACTER_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_TUTORIAL,
		e_MOVIE_INIT,
		e_MOVIE_RUN,
		e_WAIT,
		e_SET,
		e_RUN,
		e_SET2,
		e_RUN2,
		e_Deteil,
		e_DeteilWait,
		e_CLOSE,
		e_CLOSEWAIT,
		e_END,
		e_TUTORIAL_END,
	};
	//ポット新規キャラクター変換のステップ
	private POT_CHARACTER_STEP m_pot_characterStep;

	//新規ステージ演出のステップ
	public enum STAGE_STEP{
		e_NONE = 0,
		e_INIT,
		e_MOVIE_INIT,
		e_MOVIE_RUN,
		e_SET,
		e_RUN,
		e_END,
	};
	//新規ステージ演出のステップ
	private STAGE_STEP m_stageStep;

	//新規楽曲演出のステップ
	public enum SONG_STEP{
		e_NONE = 0,
		e_INIT,
		e_MOVIE_INIT,
		e_MOVIE_RUN,
		e_SET,
		e_RUN,
		e_END,
	};
	//新規楽曲演出のステップ
	private SONG_STEP m_songStep;
	//チュートリアルスタートのステップ
	private TUTORIALSTART_STEP m_tutoStep;
	//暗幕片付けのステップ
	private enum OUT_BLACK_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_RUN,
		e_END,
	};
	//暗幕片付けのステップ
	private OUT_BLACK_STEP m_outBlackStep;

	//メンバーランキング演出のステップ
	private enum MEMBER_RANKING_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_RUN,
		e_END,
	};
	//メンバーランキング演出のステップ
	private MEMBER_RANKING_STEP m_memberRankingStep;
	//グループマッチングイベントのステップ
	private enum GROUP_EVENT_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_RUN,
		e_END,
	};
	//グループマッチングイベントのステップ
	private GROUP_EVENT_STEP m_groupEventStep;
	//心臓ランクインのステップ
	private enum SINMIT_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_RUN,
		e_END,
	};
	//心臓ランクインステップ
	private SINMIT_STEP m_sinmitStep;
	//スキップ解放のステップ
	public enum SKIP_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_POPUP_WAIT,
		e_END,
	};
	//スキップ解放のステップ
	private SKIP_STEP m_skipStep;
	//ダイアログのステップ
	public enum DIALOG_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_WAIT,
		e_END,
	};
	//ダイアログのステップ
	private DIALOG_STEP m_dialogStep;


	//フラグ管理
	//SE
	private bool m_expSeCheck;
	//動画のフラグ管理
	private CriMovie m_movie;
	//動画のオブジェクト
	private GameObject m_movieObj;
	//インスタンス済みの動画オブジェクト
	private GameObject m_movieInsObj;
	//動画を作るときのパラメータ
	public GameObject m_movieObjParent;

	//ステージエレメント管理
	private ElementSet m_stageElement;
	//ステージエレメント管理
	private ElementSet m_songElement;
	//ステージエレメント管理
	private ElementSet m_potcharacterElement;
	//ステージエレメント管理
	private ElementSet m_characterElement;

	//ポットMAX数の管理
	private int m_potMaxNum;

	/// <summary>
	/// 背景の画像
	/// </summary>
	public UITexture m_bgTextre;

	/// <summary>
	/// 新規キャラクター演出のパラメータ
	/// </summary>
	private UnitParameter m_getCharaParam;

	/// <summary>
	/// Receives the member photo chosen in Start from the first member of the played unit.
	/// </summary>
	public GameObject m_centerMemberTexture;

	/// <summary>
	/// 避けるボタンのフラグ
	/// </summary>
	private bool m_getCharaButtonFlag;

	/// <summary>
	/// 新規キャラクター演出
	/// </summary>
	public CharaGetDirection m_firstGetChara;

	private string[] m_newSongMessage = null;
	private string[] m_newStageMessage = null;

	/// <summary>
	/// Each of these windows is started by one Update step and then polled each frame with IsEnd,
	/// or IsAnimEnd and IsDeteilEnd for m_charaOpen, and that step does not advance until it
	/// reports the end.
	/// </summary>
	public EventResultWindow m_eventWindow;//イベント演出
	public RankUpWindow m_rankupWindow;//ランクアップ演出(r
	public StageOpenWindow m_stageOpen;//新ステージ演出
	public StageOpenWindow m_songOpen;//新楽曲演出
	public EventRewardWindow m_eventReward;//報酬表示
	public CharaOpen m_charaOpen;//新キャラ演出ウインドウ

	//新キャラ待機時エフェクト
	public GameObject m_charagetEff;

	//ドロップアイテム表示用
	public GameObject [] m_DropCharacters;
	/// <summary>
	/// InitDropItems indexes this array in parallel with m_DropCharacters and m_GetPod, so all
	/// three need at least as many slots as potData has entries.
	/// </summary>
	public GameObject [] m_DropCharactersEff;
	//ランクアイテム表示用
	public GameObject [] m_RankCharacters;
	/// <summary>
	/// InitRankItems indexes this array in parallel with m_RankCharacters, one slot for each
	/// charaData entry.
	/// </summary>
	public GameObject [] m_RankCharactersEff;
	//GetPod表示用
	public GameObject [] m_GetPod;
	//暗幕
	public ResultPopBG m_popBG;
	//チュートリアル動画を表示するオブジェクト
	public GameObject m_TutorialObj;

	//チュートリアルの矢印
	public GameObject m_ScoreArrow;
	/// <summary>
	/// The result tutorial hides m_RankArrow on its first tap; m_ScoreArrow is hidden only in
	/// e_SCOREARROW.
	/// </summary>
	public GameObject m_RankArrow;

	//動画用変数
	public GameObject m_animObject;
	/// <summary>
	/// Start hides m_animObject and m_partRank for tutorial state 22, and e_TUTORIALSTART shows
	/// them again; a tap during e_ANIMATION hides m_partRank.
	/// </summary>
	public GameObject m_partRank;
	public GameObject m_heartRankStrText;
	public GameObject m_fullHeartMark;
	public GameObject m_fullHeartStrText;
	public GameObject m_fullHeartNumText;

	//メンバーポイントポップアップ
	public MemberPointWindow m_memberPopupObject;
	//グループイベントポップアップ
	public GroupEventWindow m_groupEventObject;
	//心臓ランクイン演出のポップアップ
	public ResultSimmitWindow m_sinmitPopupObject;
	//演目ボーナスの親オブジェクト
	public GameObject m_isyoBonusParentObject;
	//演目ボーナスの表示位置
	public GameObject m_1_00NumObject;
	/// <summary>
	/// Together with m_1_00NumObject these hold the ones digit and the first two decimals of the
	/// bonus coefficient set by SetBonusNum.
	/// </summary>
	public GameObject m_0_10NumObject;
	public GameObject m_0_01NumObject;

	//ランキングボタン
	public GameObject m_rankingButtonObject;
	//ランキング表示ウインドウ
	public GameObject m_scoreRankingObject;
	//スコアランキング表示のステップ
	private SCORE_RANKING_STEP m_scoreRankingStep;
	//スコアランキングのステップ
	private enum SCORE_RANKING_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_RUN,
		e_END,
	};

	//楽曲のタイトル
	public GameObject m_SongTitle;
	public GameObject m_StageTitle;
	//スクロールオブジェクト
	public GameObject m_RecentHighScore;
	
	/// <summary>
	/// m_ScrollScore is the panel that ScrollLeftScrollView moves; ResetScrollPanel wraps the two
	/// plates relative to its x position.
	/// </summary>
	public GameObject m_ScrollScore;
	public GameObject m_HeartExpScorePlate;
	public GameObject m_RecentHighScorePlate;
	public float m_PrevPosition;
	//スキップ演出オブジェクト
	public GameObject m_skipObject;

	//本文コメントライン
	public GameObject m_comment_list;
	//本文の入力欄
	public GameObject m_comment_input;
	//ダイアログオブジェクト
	public DialogWindowManager m_dialog;

	/// <summary>
	/// Prepares every display once before the first Update. The order matters where later calls
	/// redo earlier ones, and m_potMaxNum must be zeroed before InitDropItems counts into it. It
	/// also picks the opening step: tutorial state 22 starts at e_TUTORIALSTART with the movie
	/// objects hidden, and any other state starts at e_ANIMATION.
	/// </summary>
	void Start () 
	{
		// モデルを解放
		AssetBundleCtrl.sInstance.UnloadLiveData();

		//動画の取得
		m_movieObj = Resources.Load( "CRI/Movie/EffectMovie" ) as GameObject;

		// The skip indicator mirrors g_isSkipUse as it stands on entry; the e_SKIP step later
		// clears that global, but this object keeps the state read here.
		m_skipObject.SetActive(GameStateManager.g_isSkipUse);

		//キャラ詳細プレハブの作成
		m_charaSyousaiObjIns = null;

		//最高レベルフラグの初期化
		m_lvMaxFlag = false;
		//最高レベルかどうか調べる
		if (GameStateManager.g_levelUpData[0].Exp < 0)
		{
			//最高レベル
			m_lvMaxFlag = true;
		}

		//EXP取得数
		getExp = GameStateManager.g_outputResultData.getExp;

		//EXPバーの立ち上げ
		SetBarSlider(m_expBarSlider,GameStateManager.g_expMaxNum,GameStateManager.g_levelUpData[m_element].Exp);
		//レベルアップチェック用変数の初期化
		m_elementmax = GameStateManager.g_levelUpData.Length;
		// m_elementmax limits how far LevelUpControl may advance through g_levelUpData; with 3
		// entries, m_element can reach 2 at most.
		m_element = 0;
		//ステップの初期化
		m_lvStep = LEVELUP_STEP.e_NUMCONTROL;
		m_potMaxStep = POT_MAX_STEP.e_INIT;
		// Zeroed before InitDropItems, which adds one for each potData entry flagged isJointMail;
		// the e_POT_MAX step reads the total.
		m_potMaxNum = 0;

		//スコアの立ち上げ
		SetScore();
		//コンボの立ち上げ
		SetCombo();
		//EXPの立ち上げ
		SetExp();
		//NextEXPの立ち上げ
		SetNextExp();
		//継承ハートの立ち上げ
		SetHeart();
		//現在のハートの立ち上げ		
		SetMyHeart();
		//ドロップアイテムの立ち上げ
		InitDropItems();
		//ランクアイテムの立ち上げ
		InitRankItems();
		//ランクの立ち上げ
		SetRank();
		//レベルアップの立ち上げ
		SetRankUp();

		//キャラテクスチャの立ち上げ
		SetCharaTexture();
		//ランク内訳のスコアの設定
		SetRankNum();
		//演目ボーナスの表示設定
		SetBonusNum();

		//リザルトまちの表示とオフ
		m_commonBackObj.SetActive(false);
		m_commonGoObj.SetActive(false);

		//リザルトチュートリアルのステップ
		m_step = RESLUTTUTORIAL_STEP.e_TUTORIALINIT;
		//ランクアップフラグの初期化
		m_levelUpFlag = false;

		//イベントフラグの初期化
		m_eventDrawFlag = false;

		//演出管理のステップ
		m_eventStep = EVENT_STEP.e_INIT;
		m_outBlackStep = OUT_BLACK_STEP.e_INIT;

		//演出管理のステップ
		if(GameStateManager.g_tutorial == 22)
		{
			//演出管理
			m_mainStep = E_STEP.e_TUTORIALSTART;
			//チュートリアルスタートのステップ
			m_tutoStep = TUTORIALSTART_STEP.e_TUTORIALINIT;

			//動画関連のオブジェクト消去
			m_animObject.SetActive(false);
			m_partRank.SetActive(false);
		}
		else
		{
			//演出管理
			m_mainStep = E_STEP.e_ANIMATION;
		}
		//友達申請のステップ
		m_friendStep = FRIEND_STEP.e_INIT;
		//ポット新規キャラクター変換のステップ
		m_pot_characterStep = POT_CHARACTER_STEP.e_INIT;
		//新規ステージ演出のステップ
		m_stageStep = STAGE_STEP.e_INIT;
		//新規楽曲演出のステップ
		m_songStep = SONG_STEP.e_INIT;
		//メンバーポイントのステップ
		m_memberRankingStep = MEMBER_RANKING_STEP.e_INIT;
		//グループポイントのステップ
		m_groupEventStep = GROUP_EVENT_STEP.e_INIT;
		//心臓ランクインステップ
		m_sinmitStep = SINMIT_STEP.e_INIT;
		// スキップステップ
		m_skipStep = SKIP_STEP.e_INIT;
		// ダイアログステップ
		m_dialogStep = DIALOG_STEP.e_INIT;
		//経過時間用の変数の初期化
		m_time = 0;
		//ランクSE 鳴らすか？
		m_rankSeFlag = false;

		//SEのフラグの初期化
		m_expSeCheck = false;
		
		// リザルトBGMを鳴らす
		SoundManager.Instance.PlayBGM( (int)SoundManager.Music.RESULT );
		//演夏Voice再生
		UnitParameter play_unit = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,0];
		int Voice_id = 1;
		// Picks a base id for the selected group, 1, 100001, 200001 or 300001, and an unmatched
		// group keeps 1; it is passed with the first unit member's id to DataBase.GetMemberPhoto
		// to load the center member texture.
		switch(GameStateManager.g_selectedGroup){
		case SELECTED_GROUP.SELECTED_GROUP_AKB:
			Voice_id = 1;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_SKE:
			Voice_id = 100001;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_NMB:
			Voice_id = 200001;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_HKT:
			Voice_id = 300001;
			break;
		default:
			break;
		}
		this.gameObject.AddComponent<AttachAssetBundleTexture>().
			SetInfo(m_centerMemberTexture.GetComponent<UITexture>(),
		        DataBase.GetMemberPhoto(play_unit.id,Voice_id),
			true);
		SoundManager.Instance.PlayVO(GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,0].id, (int)SoundManager.eVoice.RESULT );

		//背景テクスチャの読み込み
		m_bgTextre.mainTexture = LiveAssetDownLoad.g_liveModelData.resultTexture;

		//ランキングボタンの処理
		m_rankingButtonObject.SetActive(false);
		// Ranking starts hidden and idle: the button appears only at e_END, and RankingButton
		// accepts presses only while this step is e_NONE or e_END.
		m_scoreRankingStep = SCORE_RANKING_STEP.e_NONE;
		Result_NW_Manager.GetInst().ResetScoreRankingParam();

		//スクロールビュー外の待機アニメーション停止用スクリプトを追加(m_uiRootには停止させるアニメーションが全てついているノードを指定)
		m_uiRootObj.AddComponent<ViewBase>();

		//キャラクター会話設定
		m_charaTalkSetObj.SetActive(false);
		// Any non-empty end message makes the first decide press at e_END play the member talk
		// instead of leaving the scene.
		m_bCharaTalk = !string.IsNullOrEmpty(GameStateManager.g_outputResultData.endMessage);
	}
	
	/// <summary>
	/// Runs once per frame: it advances m_time, then runs only the branch for the current
	/// m_mainStep, so only one presentation is active at a time. Each branch advances m_mainStep at
	/// most once per frame, so even a step with nothing to show costs one frame. ResetScrollPanel
	/// runs after the switch every frame, except on the frame when the friend step returns early.
	/// </summary>
	void Update()
	{
		//時間の経過
		m_time += Time.deltaTime;

		switch(m_mainStep){
		case E_STEP.e_TUTORIALSTART:
			switch(m_tutoStep){
			// Reached on the first frame of a tutorial run: the movie objects hidden in Start come
			// back, m_time restarts so the rank SE delay in e_ANIMATION counts from here, and
			// m_tutoStep is set to e_TUTORIALEND, so this path never enters e_TUTORIALRUN.
			case TUTORIALSTART_STEP.e_TUTORIALINIT://最初のチュートリアル用の初期化
				m_mainStep++;
				//時間の初期化
				m_time = 0;
				//チュートリアルスタートのステップ
				m_tutoStep = TUTORIALSTART_STEP.e_TUTORIALEND;

				//動画関連のオブジェクト
				m_animObject.SetActive(true);
				m_partRank.SetActive(true);
				break;
			case TUTORIALSTART_STEP.e_TUTORIALRUN://位置関連の調整
				if(PopUpManager.Instance.m_returnData != -1)
				{
					//演出管理のステップ
					m_mainStep++;
					//時間の初期化
					m_time = 0;
					//チュートリアルスタートのステップ
					m_tutoStep = TUTORIALSTART_STEP.e_TUTORIALEND;
					
					//動画関連のオブジェクト
					m_animObject.SetActive(true);
					m_partRank.SetActive(true);
				}
				break;
			}
			break;
		// Waits for the rank animation to finish. A tap sets the clip time to its length, samples
		// that pose and stops the clip, so on the next frame isPlaying is false and the step
		// leaves. Tutorial state 22 then jumps straight to e_TUTORIAL; any other run goes on to
		// e_SINMIT.
		case E_STEP.e_ANIMATION://最初のアニメーションが終わるまでの処理
			//SEを鳴らす処理
			if (!m_rankSeFlag && m_rankSeTime < m_time) {
				SoundManager.Instance.PlaySE((int)SoundManager.SoundSE.ANI62);  //ランキングノートイン 演目
				m_rankSeFlag = true;
			}

			//アニメーションが終わっているかどうか
			if(m_rankObject.animation.isPlaying == false){
				//最初のチュートリアルかどうか
				if(GameStateManager.g_tutorial == 22)
				{
					//演出管理のステップ
					m_mainStep = E_STEP.e_TUTORIAL;
				}else{
					//演出管理のステップ
					m_mainStep++;
				}
			}else{
				//タッチされたか
				if(Input.GetMouseButtonUp(0)){	
					//アニメーションをとる
					Animation anime = m_rankObject.animation;
					//現在のアニメーションをとる
					var state = anime.clip;
					//再生時間を講読のアニメーションの長さにする
					anime[state.name].time = state.length;
					//強制的にアニメーションを設定時間にする
					anime.Sample();
					//アニメーションをとめる
					anime.Stop();
					//チュートリアル二面を消去する
					m_partRank.SetActive(false);
				}
			}
			break;
		// SinmitPopUpContorol has no skip condition in its e_INIT, so its popup opens on every run
		// that reaches this step.
		case E_STEP.e_SINMIT:
			//心臓ランクインの演出
			SinmitPopUpContorol();

			//終了してたら進める
			if(m_sinmitStep == SINMIT_STEP.e_END){
				//演出管理のステップ
				m_mainStep++;
			}
			break;
		// With no event points the flag is set at once. Either way m_popBG.Close runs as the step
		// leaves, which also closes the dimmer EventPopUpControl opened.
		case E_STEP.e_EVENT:
			//イベントポイントを見る
			if(0 < GameStateManager.g_rhythmDefaultSetting.eventTotalPoint)
			{
				//Touchで処理を行う
				EventPopUpControl();
			}
			else
			{
				//イベントフラグの初期化
				m_eventDrawFlag = true;
			}

			//終了したかどうか
			if(m_eventDrawFlag == true){
				//BGを消す
				m_popBG.Close();
				//演出管理のステップ
				m_mainStep++;
			}
			break;
		case E_STEP.e_MEMBER_POINT:
			//メンバーポイントの演出
			MemberPopUpContorol();

			//終了してたら進める
			if(m_memberRankingStep == MEMBER_RANKING_STEP.e_END){
				//演出管理のステップ
				m_mainStep++;
			}
			break;
		case E_STEP.e_GROUP_EVENT:
			//グループイベントポイントの演出
			GroupPopUpContorol();

			//終了してたら進める
			if(m_groupEventStep == GROUP_EVENT_STEP.e_END){
				//演出管理のステップ
				m_mainStep++;
			}
			break;
		// LevelUpControl runs every frame until it raises m_levelUpFlag, either after counting
		// ends with no level gained or after the level-up window closes; the SE is stopped on the
		// way out.
		case E_STEP.e_LEVELUP://ランクアップ処理
			//続ける条件

				LevelUpControl();
			if(m_levelUpFlag == true){
				//演出管理のステップ
				m_mainStep++;
				
				//SEを止める
				SoundManager.Instance.StopSE();
			}
			break;
		// Enters the stage window only when songData has at least one entry whose newSongFlag is
		// false, and goes straight from e_INIT to e_RUN with no movie.
		case E_STEP.e_STAGE://新規ステージ処理
			switch(m_stageStep){
			case STAGE_STEP.e_INIT:
				{
					if(GameStateManager.g_outputResultData.songData == null)
					{
						//ステップを終了してたにする
						m_stageStep = STAGE_STEP.e_END;
					}
					else
					{
						//情報を処理して新規ステージかどうかを見て次のステップにすすむ
						//新規ステージかどうか
						bool isNewStage = false;
						//新規ステージの数
						int newStageCnt = 0;
						for (int i = 0;i < GameStateManager.g_outputResultData.songData.Length;i++)
						{
							if (GameStateManager.g_outputResultData.songData[i].newSongFlag == false)
							{
								isNewStage = true;
								newStageCnt++;
							}
						}
						
						if (isNewStage == false)
						{
							//ステップを終了してたにする
							m_stageStep = STAGE_STEP.e_END;		
						}else{
							//BGをだす
							m_popBG.Open();
							//演出ウインドウを出す
							m_stageOpen.CreateWindow(false);
							//次のステップに移行する
							m_stageStep = STAGE_STEP.e_RUN;
						}
					}
				}
				break;
			case STAGE_STEP.e_RUN://演出が終わるまでの待機
				//終わったら終了
				if(m_stageOpen.IsEnd() == true)
				{
					//次のステップに
					m_stageStep = STAGE_STEP.e_END;
				}
				

				break;
			case STAGE_STEP.e_END://演出終了後の処理
				//演出管理のステップ
				m_mainStep++;
				//次のステップに進める
				break;
			}
			break;
		// A null songData, or no entry with newSongFlag true, ends the step at once. Otherwise the
		// dimmer is closed, the new-song movie plays, and then the window opens over a reopened
		// dimmer.
		case E_STEP.e_SONG://新規楽曲処理
			//新規楽曲であるか
			switch(m_songStep){
			case SONG_STEP.e_INIT://新規楽曲であるかを判定
				{
					if(GameStateManager.g_outputResultData.songData == null)
					{
						//ステップを終了してたにする
						m_songStep = SONG_STEP.e_END;
					}
					else
					{
						//情報を処理して新規楽曲があるかどうかを見て次のステップにすすむ
						//新規楽曲かどうか
						bool isNewSong = false;
						//新規楽曲の数
						int newSongCnt = 0;
						for(int i = 0; i < GameStateManager.g_outputResultData.songData.Length; i++)
						{
							if (GameStateManager.g_outputResultData.songData[i].newSongFlag == true)
							{
								isNewSong = true;
								newSongCnt++;
							}
						}
						
						if (isNewSong == false)
						{
							//ステップを終了してたにする
							m_songStep = SONG_STEP.e_END;
						}else{
							m_songStep = SONG_STEP.e_MOVIE_INIT;
						}
					}

					break;
				}
			// The instance is told not to destroy itself, so IsEnd can still be polled in
			// e_MOVIE_RUN; that step destroys it once it ends.
			case SONG_STEP.e_MOVIE_INIT:
				//暗転する
				m_popBG.Close();
				//立ち上げ
				m_movieInsObj = Instantiate(m_movieObj) as GameObject;	
				//コンポーネントの抜き出し
				m_movie = m_movieInsObj.GetComponent<CriMovie>();
				//自消去しない
				m_movie.SetEndAutoDestroy(false);
				//新規楽曲動画を再生する
				m_movie.Play(CriMovie.EMovieType.eMOVIE_NEWSONG);
				//動画再生用ステート移行
				m_songStep = SONG_STEP.e_MOVIE_RUN;
				break;
			case SONG_STEP.e_MOVIE_RUN:
				//動画の演出が終わるまで
				if(m_movie.IsEnd())
				{
					//ステップを終了に
					m_songStep = SONG_STEP.e_SET;
					//動画オブジェクトの削除
					Destroy(m_movieInsObj);
				}
				break;
			case SONG_STEP.e_SET://新ステージ演出の立ち上げ
				//BGをだす
				m_popBG.Open();
				//演出ウインドウを出す
				m_songOpen.CreateWindow(true);
				//次のステップに移行する
				m_songStep = SONG_STEP.e_RUN;
				break;
			case SONG_STEP.e_RUN://演出が終わるまでの待機
				//終わったら終了
				if(m_songOpen.IsEnd() == true)
				{
					//次のステップに
					m_songStep = SONG_STEP.e_END;
				}
				break;
			case SONG_STEP.e_END:
				//演出管理のステップ
				m_mainStep++;
				//次のステップに進める
				break;
			}
			break;
		// Shows newly obtained characters one at a time inside one m_charaOpen window: first each
		// potData entry flagged newFlag, then each charaData entry flagged newFlag. Afterwards the
		// player may open details, and then the window closes.
		case E_STEP.e_POT_CHARACTER://新規キャラ獲得処理
			//新規キャラがないか見る
			switch(m_pot_characterStep){
			case POT_CHARACTER_STEP.e_INIT://ポット新規があるかどうか
				if(GameStateManager.g_outputResultData.potData == null && 
					GameStateManager.g_outputResultData.charaData == null)
				{
					//ステップを終了してたにする
					m_pot_characterStep = POT_CHARACTER_STEP.e_END;		
				}else{
					//エレメント管理の初期化
					m_potcharacterElement = new ElementSet();
					int potNum = 0;
					if (GameStateManager.g_outputResultData.potData != null)
					{
						potNum = GameStateManager.g_outputResultData.potData.Length;
					}
					// Each cursor starts at 0 with its array length as the end. A missing array
					// gets length 0, so its e_SET or e_SET2 pass ends on the first check.
					m_potcharacterElement.Init(0,potNum);

					m_characterElement = new ElementSet();
					int charaNum = 0;
					if (GameStateManager.g_outputResultData.charaData != null)
					{
						charaNum = GameStateManager.g_outputResultData.charaData.Length;
					}
					m_characterElement.Init(0,charaNum);

					//ポット更新のステップに進める
					m_pot_characterStep = POT_CHARACTER_STEP.e_MOVIE_INIT;
				}
				break;
			case POT_CHARACTER_STEP.e_TUTORIAL:
				if(PopUpManager.Instance.m_returnData != -1){
					m_pot_characterStep = POT_CHARACTER_STEP.e_MOVIE_INIT;
					
				}
				break;
			case POT_CHARACTER_STEP.e_MOVIE_INIT:
				//暗幕を張る
				m_popBG.Open();
				
				//新キャラ演出ウインドウの初期化
				m_charaOpen.StartWindow();				

				//待機エフェクトを光らせる
				m_charagetEff.SetActive(true);

				//動画の再生ステートへ
				m_pot_characterStep = POT_CHARACTER_STEP.e_MOVIE_RUN;
				break;
			case POT_CHARACTER_STEP.e_MOVIE_RUN:
				//動画の演出が終わるまで
				if(m_charaOpen.IsAnimEnd() == true)
				{
					//待機ステートに
					m_pot_characterStep = POT_CHARACTER_STEP.e_WAIT;
					//時間の初期化
					m_time = 0;
				}
				break;
			// Holds for 1.2 seconds after the opening animation ends; m_time was zeroed on that
			// transition, so the wait is measured from then.
			case POT_CHARACTER_STEP.e_WAIT:
				if(m_time > 1.2f)
				{
					//次に走るようにする
					m_pot_characterStep = POT_CHARACTER_STEP.e_SET;
				}
				break;
			// Finds the next new pot entry from the cursor and starts its direction. With newFlag
			// [false, true, false, true] and no new charaData, the first pass has startFlag true,
			// moves the cursor to 1, sees the last new index 3 and calls StartDirectionContinue
			// with false, true. After e_RUN bumps the cursor to 2, the next pass lands on 3 with
			// lastFlag true and passes true, false. The cursor then reaches 4, and e_SET2 follows.
			case POT_CHARACTER_STEP.e_SET:
				//次の新規だけを選ぶ
				if(m_potcharacterElement.elementMax <= m_potcharacterElement.element ||
				   GameStateManager.g_outputResultData.potData == null){
					//終了する
					m_pot_characterStep = POT_CHARACTER_STEP.e_SET2;
					
				}else{
					//最初かどうかのフラグの初期化
					bool startFlag = (m_potcharacterElement.element == 0);
					//ポットの新規があるかどうかの初期化
					bool potNewFlag = false;
					//何番目までが新規かを取る
					int endPotElement = 0;
					//新規をさがす
					for(int i = m_potcharacterElement.element;i < GameStateManager.g_outputResultData.potData.Length;i++)
					{
						// Only the first new index moves the cursor; endPotElement is overwritten
						// on each match, so it ends as the last new index in the rest of the
						// array.
						if(GameStateManager.g_outputResultData.potData[i].newFlag == true){
							//新規キャラクターがあるとする
							if(potNewFlag == false)
							{
								//新規あるフラグを上げる
								potNewFlag = true;
								//ポットエレメントを切り替えておく
								m_potcharacterElement.element = i;
							}
							endPotElement = i;
						}
					}
					
					//キャラクターの初期化
					bool isCharacterNew = false;
					//キャラクターの初期化
					if (GameStateManager.g_outputResultData.charaData != null)
					{
						// A new charaData entry from its cursor onward means this pot entry is not
						// the last direction overall, so the Continue form keeps the window going
						// into e_SET2.
						for(int i = m_characterElement.element; i < GameStateManager.g_outputResultData.charaData.Length; i++)
						{
							if(GameStateManager.g_outputResultData.charaData[i].newFlag == true)
							{
								isCharacterNew = true;
								break;
							}
						}
					}
					//さいごかどうか
					bool lastFlag = (endPotElement == m_potcharacterElement.element && isCharacterNew == false);
					
					//新規キャラがあったかどうか
					if(potNewFlag == true){
						//情報をパラメータ型に
						UnitParameter tempParam = new UnitParameter();
						tempParam.Reset();
						tempParam.attr = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].attribute;
						tempParam.id = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].memberId;
						tempParam.isLock = false;
						tempParam.isUnit = false;
						tempParam.kind =  GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].variationId;
						tempParam.ment = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].mental;
						tempParam.name = SystemGlobalText.Instance.GetText(SystemGlobalText.eGMDB.MEMBER, 
						                                                   GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].memberId);
						tempParam.perf = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].performance;
						tempParam.accessory = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].accessoryId;
						tempParam.uniqSkilID = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].skillName;
						tempParam.skillEffect = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].skillEffect;
						tempParam.skillTrigger = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].skillTrigger;
						tempParam.evoNum = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].evolCount;
						tempParam.rarity = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].rarity;
						tempParam.growth_average = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].growth_average;		
						tempParam.akbFlag = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].akbFlag;
						tempParam.skeFlag = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].skeFlag;
						tempParam.nmbFlag = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].nmbFlag;
						tempParam.hktFlag = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].hktFlag;
						NewCharacterInfo tempNewInfo = GameStateManager.g_outputResultData.potData[m_potcharacterElement.element].m_newInfo;
						// A single remaining direction uses StartDirection; otherwise the two
						// flags passed to StartDirectionContinue follow whether this is the first
						// and whether it is the last direction, as traced above.
						if(startFlag == true && lastFlag == true)
						{
							m_firstGetChara.StartDirection(tempParam, tempNewInfo);
						
						}else if(startFlag == true)
						{
							m_firstGetChara.StartDirectionContinue(tempParam, false, true, tempNewInfo);
						
						}else if(lastFlag == true){
						
							m_firstGetChara.StartDirectionContinue(tempParam, true, false, tempNewInfo);
						}else{
						
							m_firstGetChara.StartDirectionContinue(tempParam, true, true, tempNewInfo);
						}						
						
					}else{
						//終了する
						m_pot_characterStep = POT_CHARACTER_STEP.e_SET2;
						// Leaving here skips the e_RUN assignment below, because break exits the
						// switch.
						break;
					}
					//走るステートへ移行
					m_pot_characterStep = POT_CHARACTER_STEP.e_RUN;
				}
				break;
			// After each direction the cursor moves one past the entry just shown, so the next
			// e_SET scan starts after it.
			case POT_CHARACTER_STEP.e_RUN:
				
				//演出が切り替わるまで
				if(m_firstGetChara.IsEnd() == true)
				{
					//次の演出をセットする
					m_potcharacterElement.element++;
					//セットに戻す
					m_pot_characterStep = POT_CHARACTER_STEP.e_SET;
				}				
				break;
			// Same walk over charaData, except that the first character counts as the start only
			// when no potData entry was new, so characters shown after pot entries always use a
			// continuing direction.
			case POT_CHARACTER_STEP.e_SET2:
				//次の新規だけを選ぶ
				if(m_characterElement.elementMax <= m_characterElement.element ||
				   GameStateManager.g_outputResultData.charaData == null){
					//キャラクターの詳細ステップに移行する
					m_pot_characterStep = POT_CHARACTER_STEP.e_Deteil;
					
				}else{
					//最初かどうかのフラグの初期化
					bool startFlag = (m_characterElement.element == 0);
					//新規キャラクターがあるかどうかの初期化
					bool charaNewFlag = false;
					//何番目までが新規かを取る
					int endCharaElement = 0;
					//ポットの新規があるかどうかの初期化
					bool potNewFlag = false;
					if (GameStateManager.g_outputResultData.potData != null)
					{
						for(int i = 0; i < GameStateManager.g_outputResultData.potData.Length; i++)
						{
							if(GameStateManager.g_outputResultData.potData[i].newFlag == true)
							{
								potNewFlag = true;
								break;
							}
						}
					}
					//最初かどうかのフラグの初期化
					startFlag = (startFlag && potNewFlag == false);

					//新規をさがす
					for(int i = m_characterElement.element; i < GameStateManager.g_outputResultData.charaData.Length; i++)
					{
						if(GameStateManager.g_outputResultData.charaData[i].newFlag == true)
						{
							//新規キャラクターがあるとする
							if(charaNewFlag == false)
							{
								//新規あるフラグを上げる
								charaNewFlag = true;
								//キャラクターエレメントを切り替えておく
								m_characterElement.element = i;
							}
							endCharaElement = i;
						}
					}
					
					//さいごかどうか
					bool endCharaNewFlag = (endCharaElement == m_characterElement.element);

					if(charaNewFlag == true)
					{												
						
						//情報をパラメータ型に
						m_getCharaParam.Reset();
						m_getCharaParam.id = GameStateManager.g_outputResultData.charaData[m_characterElement.element].memberId;
						m_getCharaParam.kind = GameStateManager.g_outputResultData.charaData[m_characterElement.element].variationId; 
						m_getCharaParam.isLock = false;
						m_getCharaParam.isUnit = false;
						m_getCharaParam.ment = GameStateManager.g_outputResultData.charaData[m_characterElement.element].mental;
						m_getCharaParam.mentMax = GameStateManager.g_outputResultData.charaData[m_characterElement.element].mentalMax;
						m_getCharaParam.name = SystemGlobalText.Instance.GetText(SystemGlobalText.eGMDB.MEMBER,
						                                                         GameStateManager.g_outputResultData.charaData[m_characterElement.element].memberId);
						m_getCharaParam.perf = GameStateManager.g_outputResultData.charaData[m_characterElement.element].performance;
						m_getCharaParam.accessory = GameStateManager.g_outputResultData.charaData[m_characterElement.element].accessoryId;
						m_getCharaParam.uniqSkilID = GameStateManager.g_outputResultData.charaData[m_characterElement.element].skillName;
						m_getCharaParam.skillEffect = GameStateManager.g_outputResultData.charaData[m_characterElement.element].skillEffect;
						m_getCharaParam.skillTrigger = GameStateManager.g_outputResultData.charaData[m_characterElement.element].skillTrigger;
						m_getCharaParam.evoNum = GameStateManager.g_outputResultData.charaData[m_characterElement.element].evolCount;
						m_getCharaParam.rarity = GameStateManager.g_outputResultData.charaData[m_characterElement.element].rarity;
						m_getCharaParam.attr = GameStateManager.g_outputResultData.charaData[m_characterElement.element].attribute;	
						m_getCharaParam.growth_average = GameStateManager.g_outputResultData.charaData[m_characterElement.element].growth_average;	
						m_getCharaParam.akbFlag = GameStateManager.g_outputResultData.charaData[m_characterElement.element].akbFlag;
						m_getCharaParam.skeFlag = GameStateManager.g_outputResultData.charaData[m_characterElement.element].skeFlag;
						m_getCharaParam.nmbFlag = GameStateManager.g_outputResultData.charaData[m_characterElement.element].nmbFlag;
						m_getCharaParam.hktFlag = GameStateManager.g_outputResultData.charaData[m_characterElement.element].hktFlag;
						NewCharacterInfo tempNewInfo = GameStateManager.g_outputResultData.charaData[m_characterElement.element].m_newInfo;
						if(startFlag == true && endCharaNewFlag == true)
						{							
							//情報をパラメータ型に
							m_firstGetChara.StartDirection(m_getCharaParam, tempNewInfo);
							
						}else if(startFlag == true)
						{								
							//情報をパラメータ型に
							m_firstGetChara.StartDirectionContinue(m_getCharaParam, false, true, tempNewInfo);
							
						}else if(endCharaNewFlag == true){								
						
							m_firstGetChara.StartDirectionContinue(m_getCharaParam, true, false, tempNewInfo);
						}else{
							
							m_firstGetChara.StartDirectionContinue(m_getCharaParam, true, true, tempNewInfo);
						}
						
					}else{
						//キャラクターの詳細ステップに移行する
						m_pot_characterStep = POT_CHARACTER_STEP.e_Deteil;
						
						break;
					}
					//走るステートへ移行
					m_pot_characterStep = POT_CHARACTER_STEP.e_RUN2;
				}
				break;
			case POT_CHARACTER_STEP.e_RUN2:
				
				//演出が切り替わるまで
				if(m_firstGetChara.IsEnd() == true)
				{
					//次の演出をセットする
					m_characterElement.element++;
					//セットに戻す
					m_pot_characterStep = POT_CHARACTER_STEP.e_SET2;
				}				
				break;
			// After all directions, StartButton hands control to the player.
			// PressCharacterFaceSelectIcon opens detail windows only while this step is
			// e_DeteilWait, and the step waits for m_charaOpen.IsDeteilEnd.
			case POT_CHARACTER_STEP.e_Deteil:
				{
					//動画再生を御破算にする
					m_charaOpen.StartButton();
					//詳細の状態へ移行
					m_pot_characterStep = POT_CHARACTER_STEP.e_DeteilWait;
				}
				break;
			case POT_CHARACTER_STEP.e_DeteilWait:
				if(m_charaOpen.IsDeteilEnd() == true)
				{
					m_pot_characterStep = POT_CHARACTER_STEP.e_CLOSE;
				}
				break;
			case POT_CHARACTER_STEP.e_CLOSE:
				//とじるアニメーションを流す
				m_charaOpen.OutWindow();
				//とじるアニメーションの完了待ちに移行する
				m_pot_characterStep = POT_CHARACTER_STEP.e_CLOSEWAIT;
				break;
			// Closing waits for the out animation, then tears down the window, the dimmer and the
			// waiting effect that e_MOVIE_INIT turned on.
			case POT_CHARACTER_STEP.e_CLOSEWAIT:
				//とじるアニメーションが終わったら
				if(m_charaOpen.IsAnimEnd())
				{					
					//表示を消す
					m_charaOpen.EndWindow();
					//暗幕を消す
					m_popBG.Close();
					
					//待機エフェクトを戻す
					m_charagetEff.SetActive(false);
					//終了用のステートへ移行する
					m_pot_characterStep = POT_CHARACTER_STEP.e_END;
				}
				break;
			case POT_CHARACTER_STEP.e_END:
				//演出管理のステップ
				m_mainStep++;
				//次のステップに進める
				break;
			}
			break;
		// Closes the dimmer and waits for it to report the end before the popup steps that follow.
		case E_STEP.e_OUT_BLACK:
			switch(m_outBlackStep){
			case OUT_BLACK_STEP.e_INIT:
				//暗幕を出す
				m_popBG.Close();
				m_outBlackStep = OUT_BLACK_STEP.e_RUN;
				break;
			case OUT_BLACK_STEP.e_RUN:
				if(m_popBG.IsEnd()){
					//演出管理のステップ
					m_mainStep++;
				}
				break;
			}
			break;
		case E_STEP.e_POT_MAX:
			switch(m_potMaxStep)
			{
			case POT_MAX_STEP.e_INIT:
				// m_potMaxNum comes from InitDropItems; with 2 flagged entries, the popup label is
				// text 483 with 2 formatted in. With 0, the step is skipped and no popup appears.
				if (0 < m_potMaxNum)
				{
					PopUpManager.Instance.Create(0,-1);
					PopUpManager.Instance.ChangeLabel(string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.eGMDB.TITLE,483),m_potMaxNum));
					PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.BUTTON_TYPE_OK);
					m_potMaxStep = POT_MAX_STEP.e_RUN;;
				}
 				else
				{
					m_mainStep++;
				}
				break;
			case POT_MAX_STEP.e_RUN:
				// This step treats any m_returnData of 0 or more as the popup being answered and
				// keeps waiting on negative values.
				if (0 <= PopUpManager.Instance.m_returnData)
				{
					m_potMaxStep = POT_MAX_STEP.e_END;;
				}
				break;
			case POT_MAX_STEP.e_END:
				//演出管理のステップ
				m_mainStep++;
				break;
			}
			break;
		case E_STEP.e_FRIEND://フレンド申請演出

			// A helper who is already a friend skips the whole request sequence.
			if(GameStateManager.g_LiveData.isFriend){
				//演出管理のステップ
				m_mainStep++;
			}else{
				//ステップ
				switch(m_friendStep)
				{
				// An empty helper name ends the step. The return leaves Update for this frame, so
				// ResetScrollPanel is skipped once.
				case FRIEND_STEP.e_INIT:
					//フレンド申請するかどうか表示する
					if (GameStateManager.g_LiveData.HelperData.m_userName.Length == 0)
					{
						//演出管理のステップ
						m_mainStep++;
						return;
					}
					PopUpManager.Instance.Create(0,-1);
					PopUpManager.Instance.ChangeLabel ( 
					                                   GameStateManager.g_LiveData.HelperData.m_userName+"に\n"+
					                                   SystemGlobalText.Instance.GetText(SystemGlobalText.eGMDB.TITLE,203)
					                                   );
					//申請するかどうかの選択
					m_friendStep += 1;
					break;
				case FRIEND_STEP.e_SINSEI:
					// A value of 1 sends a friend request to the helper and waits for the network;
					// 0 ends with no request; any other value keeps waiting.
					if(PopUpManager.Instance.m_returnData == 1)
					{
						//申請ボタン
						Friend_NW_Manager.GetInst ().RequestFriend (GameStateManager.g_LiveData.HelperAOLId);
						m_friendStep = FRIEND_STEP.e_SINSEI_NETWORK;
					}else if(PopUpManager.Instance.m_returnData == 0){

						//キャンセルボタン
						//恊働申請無しで終了
						m_friendStep = FRIEND_STEP.e_END;
					}
					break;
				case FRIEND_STEP.e_SINSEI_NETWORK:

					// Once the request finishes, its returned message is shown in an OK popup, and
					// e_SINSEI_END waits for that popup to be answered.
					if (Friend_NW_Manager.GetInst().IsAccessEnd()){
						PopUpManager.Instance.Create(0,-1);
						PopUpManager.Instance.ChangeLabel ( 
						                                   Friend_NW_Manager.GetInst ().GetReturnMessage ()
						                                   );
						PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.BUTTON_TYPE_OK);
						m_friendStep = FRIEND_STEP.e_SINSEI_END;
					}

					break;
				case FRIEND_STEP.e_SINSEI_END:
					if(0 <= PopUpManager.Instance.m_returnData)
					{
						m_friendStep = FRIEND_STEP.e_END;
					}
					break;
				case FRIEND_STEP.e_END:
					m_mainStep++;
					break;
				}
			}
			break;
		case E_STEP.e_SKIP://スキップ演出
			// g_isSkipUse is cleared whether or not skip was unlocked; when unlockSkip equals 1,
			// an OK popup is also shown once and waited on.
			if (GameStateManager.g_outputResultData.unlockSkip != 1)
			{
				GameStateManager.g_isSkipUse = false;
				//演出管理のステップ
				m_mainStep++;
			}
			else
			{
				switch(m_skipStep)
				{
				case SKIP_STEP.e_INIT:
					GameStateManager.g_isSkipUse = false;
					PopUpManager.Instance.Create(0,-1);
					PopUpManager.Instance.ChangeLabel ( 
					                                   SystemGlobalText.Instance.GetText(SystemGlobalText.eGMDB.TITLE,620)
					                                   );
					PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.BUTTON_TYPE_OK);
					m_skipStep = SKIP_STEP.e_POPUP_WAIT;
					break;
				case SKIP_STEP.e_POPUP_WAIT:
					if(0 <= PopUpManager.Instance.m_returnData)
					{
						m_skipStep = SKIP_STEP.e_END;
					}
					
					break;
				case SKIP_STEP.e_END:
					m_mainStep++;
					break;
				}
			}
			break;
		// Skips when there is no dialog list, when the list is empty, or when no m_dialog is
		// assigned; otherwise it hands the list to m_dialog once and waits for IsEnd.
		case E_STEP.e_DIALOG:
			//バトルネットワークダイアログ表示
			if (GameStateManager.g_outputResultData.dialogList == null || 
				GameStateManager.g_outputResultData.dialogList.Length == 0 ||
				m_dialog == null)
			{
				//演出管理のステップ
				m_mainStep++;
			}
			else
			{
				switch (m_dialogStep)
				{
				case DIALOG_STEP.e_INIT:
					m_dialog.SetList(GameStateManager.g_outputResultData.dialogList);
					m_dialogStep = DIALOG_STEP.e_WAIT;
					break;
				case DIALOG_STEP.e_WAIT:
					if (m_dialog.IsEnd())
					{
						m_dialogStep = DIALOG_STEP.e_END;
					}
					break;
				case DIALOG_STEP.e_END:
					m_mainStep++;
					break;
				default:
					break;
				}
			}
			break;
		// Runs only for tutorial state 22; other runs pass straight to e_END. A tap hides the rank
		// arrow and starts the LIVE_END tutorial with the first unit member's id. When its popup
		// answers, audio stops and the eEndLivePerformance step is sent with type eSkip.
		case E_STEP.e_TUTORIAL://リザルトのチュートリアル
			//チュートリアルかどうか
			if(GameStateManager.g_tutorial == 22){
				//ステップ
				switch(m_step){
				case RESLUTTUTORIAL_STEP.e_TUTORIALINIT:
					m_step = RESLUTTUTORIAL_STEP.e_TUTORIALRUN;
					break;
				case RESLUTTUTORIAL_STEP.e_TUTORIALRUN:
					if(Input.GetMouseButtonUp(0))
					{
						m_RankArrow.SetActive(false);

						int[] ids = {GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,0].id};			
						TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.LIVE_END, ids);

						m_step = RESLUTTUTORIAL_STEP.e_POPUPRUN;	
					}
					break;
				case RESLUTTUTORIAL_STEP.e_POPUPWAIT:
					if(0 <= PopUpManager.Instance.m_returnData)
					{
						m_step = RESLUTTUTORIAL_STEP.e_SCOREARROW;
					}
					break;
				case RESLUTTUTORIAL_STEP.e_SCOREARROW:
					if(Input.GetMouseButtonUp(0))
					{					
						m_ScoreArrow.SetActive(false);
						m_step = RESLUTTUTORIAL_STEP.e_POPUPRUN;
						TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.RESULT_SCORE, null);
					}
					break;
				case RESLUTTUTORIAL_STEP.e_POPUPRUN:
					if(PopUpManager.Instance.m_returnData != -1){

						SoundManager.Instance.StopBGM();
						SoundManager.Instance.StopSE();

						TutorialData tutorialData = new TutorialData();
						tutorialData.simpliyStep = ETutorialSimpliyStep.eEndLivePerformance;
						tutorialData.type = ETutorialType.eSkip;
						Title_NW_Manager.GetInst().SetTutorialStepAPI(tutorialData);

                        m_step = RESLUTTUTORIAL_STEP.e_WaitSendEndLivePerformance;
					}
					break;
				case RESLUTTUTORIAL_STEP.e_WaitSendEndLivePerformance :
					// IsAccessEnd is polled each frame, so the tutorial state becomes 69 and
					// HomeMenu loads only after the step request has finished.
					if (Title_NW_Manager.GetInst().IsAccessEnd())
					{
						m_step = RESLUTTUTORIAL_STEP.e_POPUPEND;
						//チュートリアル状況をActionのホームメニューに
						GameStateManager.g_tutorial = 69;
						//ホームメニューからスタートするに
						GameStateManager.LoadLevel("HomeMenu", true);
					}
					break;
				// Idle end state. Moving here before LoadLevel keeps the previous branch from
				// requesting the load a second time.
				case RESLUTTUTORIAL_STEP.e_POPUPEND:
					break;
				}
			}else{
				//演出管理のステップ
				m_mainStep++;
			}
			break;
		// Shows the go and ranking buttons, checking activeSelf so each is activated only while
		// hidden. The step never advances itself.
		case E_STEP.e_END://演出後の処理
			
			//コモンの解放
			if(m_commonGoObj.activeSelf == false){
				m_commonGoObj.SetActive(true);
			}

			// ランキングボタン解放
			if(m_rankingButtonObject.activeSelf == false)
			{
				m_rankingButtonObject.SetActive(true);
			}
			break;
		// RankingButton puts the machine here, and ScoreRankingStep returns m_mainStep to e_END
		// once the ranking window ends.
		case E_STEP.e_RANKING:
			ScoreRankingStep();
			break;
		}

		// Runs after every step so the score plates wrap whenever the scroll view moves.
		ResetScrollPanel();
	}

	/// <summary>
	/// クラスを消す時に走る処理
	/// </summary>
	void OnDestroy()
	{
		//モデルを解放する
		AssetBundleCtrl.sInstance.UnloadModelData();
	}
	/// <summary>
	/// スコアの立ち上げ
	/// </summary>
	private void SetScore()
	{
		//更新したかどうかのオブジェクト消去
		if(GameStateManager.g_outputResultData.highScore < GameStateManager.g_outputResultData.score)
		{
			//更新
			SetResultNum(m_plusScoreObject, GameStateManager.g_outputResultData.score - GameStateManager.g_outputResultData.highScore, 9, "score_score_s_7_", true, "res_score_num_");
		}
		else
		{
			//更新できてないから消去
			m_plusScoreObject.SetActive(false);
			// Reached only without a new high score. Otherwise the plus display shows score minus
			// highScore, such as 20000 for 120000 against 100000.
			m_scoreObject.transform.FindChild("new_record").gameObject.SetActive(false);
		}

		//スコアの立ち上げ
		SetResultNum(m_scoreObject,GameStateManager.g_outputResultData.score,9,"score_score_7_",true,"res_score_Gnum_");
		//自己ベストの立ち上げ
		SetResultNum(m_RecentHighScore, GameStateManager.g_outputResultData.highScore, 9, "Hiscoar_9_", true, "res_score_num_");

		// A non-zero g_prevLiveSongGroup takes precedence over the played SongNo when choosing the
		// title banner.
		if(0 != GameStateManager.g_prevLiveSongGroup)
		{
			//楽曲のタイトルの取得
			this.gameObject.AddComponent<AttachAssetBundleTexture>().
				SetInfo(m_SongTitle.GetComponent<UITexture>(),
					DataBase.GetMusicTitleBanner(GameStateManager.g_prevLiveSongGroup),
						true);
		}
		else
		{
			//楽曲のタイトルの取得
			this.gameObject.AddComponent<AttachAssetBundleTexture>().
				SetInfo(m_SongTitle.GetComponent<UITexture>(),
				        DataBase.GetMusicTitleBanner(GameStateManager.g_LiveData.SongNo), 
				        true);
		}

		//ステージのタイトルの取得
		this.gameObject.AddComponent<AttachAssetBundleTexture>().
			SetInfo(m_StageTitle.GetComponent<UITexture>(),
			DataBase.GetStageBgTextAdress(GameStateManager.g_LiveData.StageNo), 
			true);
	}
	/// <summary>
	/// コンボの立ち上げ
	/// </summary>
	private void SetCombo()
	{
		//プレイのコンボ立ち上げ
		SetResultNum(m_comboObject,GameStateManager.g_outputResultData.maxCombo,3,"combo_score_3_");
		//マックスのコンボ立ち上げ
		SetResultNum(m_comboObject,GameStateManager.g_outputResultData.gameMaxCombo,3,"combo_score_s_3_");
	}
	/// <summary>
	/// EXPの立ち上げ
	/// </summary>
	private void SetExp()
	{
		// Shows the gained EXP before LevelUpControl starts draining getExp, then sets the bar
		// from the current level entry.
		SetResultNum(m_expObject,getExp,6,"EXP_6_");		
		//EXPバーを起動する
		SetExpBar();
	}
	/// <summary>
	/// Next-EXPの立ち上げ
	/// </summary>
	private void SetNextExp()
	{
	}
	/// <summary>
	/// ハートの立ち上げ
	/// </summary>
	private void SetHeart()
	{
		//継承ハートを立ち上げる
		SetResultNum(m_heartObject,GameStateManager.g_outputResultData.heartAdd + GameStateManager.g_outputResultData.fullComboBonus,6,"Heart_6_");
		// SetHeartBar shows the current heart total g_heartNum against g_heartMaxNum, not the
		// inherited amount drawn just above.
		SetHeartBar();
	}
	/// <summary>
	/// My-ハートの立ち上げ
	/// </summary>
	private void SetMyHeart()
	{
	}

	/// <summary>
	/// ドロップアイテムの初期化
	/// </summary>
	private void InitDropItems()
	{
		//とりあえず非表示
		for(int i = 0; i < m_DropCharacters.Length; i++)
		{
			// All slots start hidden, and slot i becomes visible again only when potData has an
			// entry i. The loop bound is m_DropCharacters, so m_GetPod and m_DropCharactersEff
			// must be at least as long.
			m_DropCharacters[i].SetActive(false);
			m_GetPod[i].SetActive(false);
			m_DropCharactersEff[i].SetActive(false);
		}

		if (GameStateManager.g_outputResultData.potData == null)
		{
			return;
		}

		//数を受け取ったら表示を許可する
		for(int i = 0; i < GameStateManager.g_outputResultData.potData.Length; i++)
		{
			m_DropCharacters[i].SetActive(true);
			m_DropCharactersEff[i].SetActive(true);
			m_GetPod[i].SetActive(true);
			// The pot sprite name appends the entry's rank to res_rank_bin_0, so rank 3 gives
			// res_rank_bin_03.
			m_GetPod[i].GetComponent<UISprite>().spriteName = "res_rank_bin_0" + GameStateManager.g_outputResultData.potData[i].rank.ToString();

			//プレハブ走らせる
			UnitParameter tempParam = new UnitParameter();
			tempParam.Reset();
			tempParam.attr = GameStateManager.g_outputResultData.potData[i].attribute;
			tempParam.id = GameStateManager.g_outputResultData.potData[i].memberId;
			tempParam.isLock = false;
			tempParam.isUnit = false;
			tempParam.kind =  GameStateManager.g_outputResultData.potData[i].variationId;
			tempParam.ment = GameStateManager.g_outputResultData.potData[i].mental;
			tempParam.name = SystemGlobalText.Instance.GetText(SystemGlobalText.eGMDB.MEMBER,
			                                                   GameStateManager.g_outputResultData.potData[i].memberId);
			tempParam.perf = GameStateManager.g_outputResultData.potData[i].performance;
			tempParam.accessory = GameStateManager.g_outputResultData.potData[i].accessoryId;
			tempParam.uniqSkilID = GameStateManager.g_outputResultData.potData[i].skillName;
			tempParam.skillEffect = GameStateManager.g_outputResultData.potData[i].skillEffect;
			tempParam.skillTrigger = GameStateManager.g_outputResultData.potData[i].skillTrigger;
			tempParam.evoNum = GameStateManager.g_outputResultData.potData[i].evolCount;
			tempParam.rarity = GameStateManager.g_outputResultData.potData[i].rarity;	
			tempParam.growth_average = GameStateManager.g_outputResultData.potData[i].growth_average;
			tempParam.akbFlag = GameStateManager.g_outputResultData.potData[i].akbFlag;
			tempParam.skeFlag = GameStateManager.g_outputResultData.potData[i].skeFlag;
			tempParam.nmbFlag = GameStateManager.g_outputResultData.potData[i].nmbFlag;
			tempParam.hktFlag = GameStateManager.g_outputResultData.potData[i].hktFlag;

			m_DropCharacters[i].GetComponent<CharacterFaceSelectIcon>().SetParam(this.gameObject, tempParam);

			m_DropCharacters[i].GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(tempParam);

			//新規だったら表示する数を上げておく
			if(GameStateManager.g_outputResultData.potData[i].isJointMail == true)
			{
				// Counts entries flagged isJointMail for the e_POT_MAX popup.
				m_potMaxNum++;
			}
		}
	}
	/// <summary>
	/// ランクアイテムの初期化
	/// </summary>
	private void InitRankItems()
	{
		//とりあえず非表示
		for(int i = 0; i < m_RankCharacters.Length; i++)
		{
			m_RankCharacters[i].SetActive(false);
			m_RankCharactersEff[i].SetActive(false);
		}

		if (GameStateManager.g_outputResultData.charaData == null)
		{
			return;
		}

		//数を受け取ったら表示を許可する
		for(int i = 0; i < GameStateManager.g_outputResultData.charaData.Length; i++)
		{
			// Each charaData entry i needs slot i in both m_RankCharacters and
			// m_RankCharactersEff.
			m_RankCharacters[i].SetActive(true);
			m_RankCharactersEff[i].SetActive(true);
			
			//プレハブ走らせる
			UnitParameter tempParam = new UnitParameter();
			tempParam.id = GameStateManager.g_outputResultData.charaData[i].memberId;
			tempParam.kind = GameStateManager.g_outputResultData.charaData[i].variationId;
			tempParam.isLock = false;
			tempParam.isUnit = false;
			tempParam.ment = GameStateManager.g_outputResultData.charaData[i].mental;
			tempParam.mentMax = GameStateManager.g_outputResultData.charaData[i].mentalMax;
			tempParam.name = SystemGlobalText.Instance.GetText(SystemGlobalText.eGMDB.MEMBER,
			                                                   GameStateManager.g_outputResultData.charaData[i].memberId);
			tempParam.perf = GameStateManager.g_outputResultData.charaData[i].performance;
			tempParam.accessory = GameStateManager.g_outputResultData.charaData[i].accessoryId;
			tempParam.uniqSkilID = GameStateManager.g_outputResultData.charaData[i].skillName;
			tempParam.skillEffect = GameStateManager.g_outputResultData.charaData[i].skillEffect;
			tempParam.skillTrigger = GameStateManager.g_outputResultData.charaData[i].skillTrigger;
			tempParam.evoNum = GameStateManager.g_outputResultData.charaData[i].evolCount;
			tempParam.rarity = GameStateManager.g_outputResultData.charaData[i].rarity;
			tempParam.attr = GameStateManager.g_outputResultData.charaData[i].attribute;
			tempParam.growth_average = GameStateManager.g_outputResultData.charaData[i].growth_average;
			tempParam.akbFlag = GameStateManager.g_outputResultData.charaData[i].akbFlag;
			tempParam.skeFlag = GameStateManager.g_outputResultData.charaData[i].skeFlag;
			tempParam.nmbFlag = GameStateManager.g_outputResultData.charaData[i].nmbFlag;
			tempParam.hktFlag = GameStateManager.g_outputResultData.charaData[i].hktFlag;
			m_RankCharacters[i].GetComponent<CharacterFaceSelectIcon>().SetParam(this.gameObject, tempParam);
			
			m_RankCharacters[i].GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(tempParam);
		}	
	}
	/// <summary>
	/// ランク
	/// </summary>
	private void SetRank()
	{
		//画像のリソース格納
		string[] imageRank = new string[]{"result_rank_ss","result_rank_s","result_rank_a","result_rank_b","result_rank_c"};

		//ランクの計算結果
		int rank = GameStateManager.g_outputResultData.rank;

		//画像を決める
		GameObject leftObject = m_rankObject.transform.FindChild("play_res_left").gameObject;
		GameObject circleObject = leftObject.transform.FindChild("play_circle").gameObject;
		// rank indexes imageRank directly, so 0 shows result_rank_ss and 4 shows result_rank_c;
		// the rank must lie between 0 and 4.
		circleObject.GetComponent<UISprite>().spriteName = imageRank[rank];
	}
	/// <summary>
	/// ランクアップ
	/// </summary>
	private void SetRankUp()
	{
		//一旦非表示
		m_rankUpObject.SetActive(false);
	}
	/// <summary>
	/// キャラクターの変更
	/// </summary>
	private void SetCharaTexture()
	{
		//グループの配列
		string[] obiGroupList = new string[] {
			 "",
			"ske_",
			"nmb_",
			"hkt_",
			""
		};

		//現在のグループ
		int nowGroupArraylistNo = 0;

		//リスト番号を決める
		switch(GameStateManager.g_selectedGroup)
		{
		// The index picks a sprite name prefix. Index 0 and the last entry are empty strings, so
		// the first group and any unmatched group share the plain res_bg_bar_up sprite, while
		// indices 1 to 3 each prepend their own prefix.
		case SELECTED_GROUP.SELECTED_GROUP_AKB:
			nowGroupArraylistNo = 0;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_SKE:
			nowGroupArraylistNo = 1;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_NMB:
			nowGroupArraylistNo = 2;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_HKT:
			nowGroupArraylistNo = 3;
			break;
		default:
			break;
		}

		//帯に画像を挿入する
		GameObject.Find("play_result_obi1").GetComponent<UISprite>().spriteName = obiGroupList[nowGroupArraylistNo] + "res_bg_bar_up";
	}
	/// <summary>
	/// ランク内訳のスコアの設定
	/// </summary>
	private void SetRankNum()
	{
		//優良可不の表示
		SetResultNum(m_excellentObject,GameStateManager.g_outputResultData.exCount ,3,"combo_score_3_");
		SetResultNum(m_greateObject,GameStateManager.g_outputResultData.greateCount,3,"combo_score_3_");
		SetResultNum(m_goodObject,GameStateManager.g_outputResultData.goodCount,3,"combo_score_3_");
		SetResultNum(m_badObject,GameStateManager.g_outputResultData.badCount,3,"combo_score_3_");
		SetResultNum(m_missObject,GameStateManager.g_outputResultData.missCount,3,"combo_score_3_");

		// Skip mode hides the tap result and both frames. Otherwise the Ultimate count takes
		// priority over Perfect, and at most one frame shows; "#,0" groups thousands, so 1234
		// reads 1,234.
		if(GameStateManager.g_isSkipUse)
		{
			m_tapResultObject.SetActive(false);
			m_unbiliveObject.SetActive(false);
			m_perfectObject.SetActive(false);
		}
		else if(GameStateManager.g_outputResultData.UltimateCount > 0)
		{
			m_unbiliveLabel.GetComponent<UILabel>().text = GameStateManager.g_outputResultData.UltimateCount.ToString("#,0");
			m_unbiliveObject.SetActive(true);
			m_perfectObject.SetActive(false);
		}
		else if(GameStateManager.g_outputResultData.perfectCount > 0)
		{
			m_perfectLabel.GetComponent<UILabel>().text = GameStateManager.g_outputResultData.perfectCount.ToString("#,0");
			m_unbiliveObject.SetActive(false);
			m_perfectObject.SetActive(true);
		}
		else
		{
			m_unbiliveObject.SetActive(false);
			m_perfectObject.SetActive(false);
		}
	}
	/// <summary>
	/// リザルトナンバー設定
	/// </summary>
	/// <param name="obj">立ち上げたいオブジェクト</param>
	/// <param name="data">調整する数値</param>
	/// <param name="digit">最大桁数</param>
	/// <param name="objName">オブジェクトの先頭文字</param>
	/// <param name="comma">カンマを表示するか</param>
	/// <param name="fname">リソースの先頭文字</param>
	private void SetResultNum(GameObject obj, int data, int digit = 3,string objName = "combo_score_3_",bool comma = false ,string fname = "res_score_num_")
	{
		//dataを変換して文字列にする
		string insString = data.ToString();
		
		//コンボ100;なら３文字
		int moji = insString.Length;

		//最大文字数で全てのスプライトを非表示
		for(int i = 1; i <= digit; i++)
		{
			// Slots 1 to digit are hidden first, along with the comma children after slots 3, 6
			// and so on, so a shorter number leaves no stale digits. Each objName+i child, and
			// each comma child when comma is true, must exist.
			obj.transform.FindChild(objName + i).gameObject.SetActive(false);
			if(comma)
			{
                if(i > 3 && ((i-1)%3)==0)
				{
                    string t = objName+(i-1)+"_comma";
					obj.transform.FindChild(t).gameObject.SetActive(false);
				}
			}
		}

		if (0 <= data)
		{
			// Digits are written right to left: slot f counts from the ones place, so for 12345
			// the character '1' goes to slot 5 and '5' to slot 1. A comma child named after slot
			// f-1 shows when f is 4, 7 and so on, which gives 12,345.
			for (int i = 1; i <= moji; i++)
			{
				//リソースの文字列を指定
				int number = i - 1;
				char num = insString[number];
				//格納できるだけ格納する
				int f = moji - i + 1;
                
                obj.transform.FindChild(objName+f).gameObject.GetComponent<UISprite>().spriteName = fname+num;
				obj.transform.FindChild(objName+f).gameObject.SetActive(true);
				if(comma)
				{
					if(f > 3 && ((f-1)%3)==0)
					{
						string t = objName+(f-1)+"_comma";
						obj.transform.FindChild(t).gameObject.SetActive(true);
					}
				}
			}
		}
		else
		{
			// A negative value shows a single 0 in slot 1.
			obj.transform.FindChild(objName + 1).gameObject.GetComponent<UISprite>().spriteName = fname + "0";
			obj.transform.FindChild(objName + 1).gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// スライダーの移動
	/// </summary>
	/// <param name="slider">移動するスライダー</param>
	/// <param name="max">最大値</param>
	/// <param name="data">移動する数</param>
	private void SetBarSlider(UISlider slider,float max, float data)
	{
		// The ratio is floored at 0.14, so 50 out of 1000 still fills 0.14 of the bar.
		slider.value = data / max;
		if(slider.value < 0.14f){
			slider.value = 0.14f;
		}
	}
	/// <summary>
	/// ハートバーの更新
	/// </summary>
	private void SetHeartBar()
	{
		//現在のハートバーを経験値で
		SetBarSlider(m_myHeartBarSlider,GameStateManager.g_heartMaxNum,GameStateManager.g_heartNum);		
	}
	/// <summary>
	/// EXPバーの更新
	/// </summary>
	private void SetExpBar()
	{
		//レベル毎に必要経験値を加算した数を必要経験値とする
		SetBarSlider(m_expBarSlider,GameStateManager.g_expMaxNum,
		             GameStateManager.g_expMaxNum - GameStateManager.g_levelUpData[m_element].Exp);		
	}
	/// <summary>
	/// スクロールパネルのリセット
	/// </summary>
	private void ResetScrollPanel()
	{
		// Keeps each plate within one 1400-wide loop around the scroll position: when scroll x
		// plus plate x goes above 700, the plate moves back 1400, and at -700 or below it moves
		// forward 1400. A plate at 700 with the scroll at 700 sums to 1400, so it moves to -700
		// and the sum becomes 0.
		if (m_ScrollScore.transform.localPosition.x + m_HeartExpScorePlate.transform.localPosition.x > 700.0f)
		{
			m_HeartExpScorePlate.transform.localPosition = new Vector3(m_HeartExpScorePlate.transform.localPosition.x - 1400.0f, 0.0f, 0.0f);
		}
				
		if (m_ScrollScore.transform.localPosition.x + m_RecentHighScorePlate.transform.localPosition.x > 700.0f)
		{
			m_RecentHighScorePlate.transform.localPosition = new Vector3(m_RecentHighScorePlate.transform.localPosition.x - 1400.0f, 0.0f, 0.0f);
		}

		if (m_ScrollScore.transform.localPosition.x + m_HeartExpScorePlate.transform.localPosition.x <= -700.0f)
		{
			m_HeartExpScorePlate.transform.localPosition = new Vector3(m_HeartExpScorePlate.transform.localPosition.x + 1400.0f, 0.0f, 0.0f);
		}

		if (m_ScrollScore.transform.localPosition.x + m_RecentHighScorePlate.transform.localPosition.x <= -700.0f)
		{
			m_RecentHighScorePlate.transform.localPosition = new Vector3(m_RecentHighScorePlate.transform.localPosition.x + 1400.0f, 0.0f, 0.0f);
		}
	}
	/// <summary>
	/// レベルアップの処理
	/// </summary>
	private void LevelUpControl()
	{
		//ステップ管理
		switch(m_lvStep)
		{
		// Each frame moves part of getExp into the current entry's remaining Exp. When an entry
		// drops to 0 or below, the overshoot is added back to getExp and m_element moves on: with
		// getExp 250, Exp 100 and 3 per frame, 34 frames leave getExp 148 and Exp -2, so getExp
		// becomes 150 on entry 1. Passing the last entry, running out of getExp, or draining at
		// the top level ends the count, and the level-up movie follows only when m_element is
		// above 0.
		case LEVELUP_STEP.e_NUMCONTROL:
			//効果音をならす
			if(m_expSeCheck == false){
				m_expSeCheck = true;
				SoundManager.Instance.PlaySE((int)SoundManager.SoundSE.ANI63);  //ランキングノートイン 経験値
			}

			//再生する
			float getlupNum = Time.deltaTime * 200;
			//獲得経験値が1フレームの増加量以下だったら残り全てにする
			if(getExp <= getlupNum)
			{
				// About 200 EXP per second: at 0.016 seconds per frame the step is 3.2, which is
				// truncated to 3 when subtracted, and the final step takes whatever getExp
				// remains.
				getlupNum = getExp;
			}
			//獲得経験値を減らす
			getExp -= (int)getlupNum;
			//リストの経験値を減らす
			GameStateManager.g_levelUpData[m_element].Exp -= (int)getlupNum;

			//最大レベルだったら
			if (m_lvMaxFlag)
			{
				// At the top level, the count stops only once the remainder fits in one step, and
				// this branch never advances m_element.
				if(getExp <= getlupNum)
				{

					//Seを止める
					SoundManager.Instance.StopSE();
					m_expSeCheck = false;

					//通常での処理
					if(0 < m_element)
					{
						//ランクアップ処理
						m_lvStep = LEVELUP_STEP.e_POPUP_LVUP_MOVIE_INIT;
						//ランクアップオブジェクトの表示をオン
						m_rankUpObject.SetActive(true);
					}
					//レベルアップがなかった場合の処理
					else
					{
						//Seを止める
						SoundManager.Instance.StopSE();

						m_levelUpFlag = true;
						m_lvStep = LEVELUP_STEP.e_NONE;
					}					
					//獲得経験値を初期化
					getExp = 0;
					//0になった場合の
					SetExpBar();
				}
			}
			else
			{
				//リストの経験値がマイナスだったら
				if (GameStateManager.g_levelUpData[m_element].Exp <= 0)
				{
					//マイナスがどれだけかをとって
					getExp += -GameStateManager.g_levelUpData[m_element].Exp;

					//EXPバーを動かしておく
					SetExpBar();
					//要素を上げる
					m_element++;

					//最大をこえたら
					if (m_elementmax <= m_element)
					{						
						//ある数にする
						m_element = m_elementmax - 1;

						//ランクアップしてたら
						if(0 < m_element)
						{
							//ランクアップ処理
							m_lvStep = LEVELUP_STEP.e_POPUP_LVUP_MOVIE_INIT;
							//ランクアップオブジェクトの表示をオン
							m_rankUpObject.SetActive(true);
						}
						//ランクアップしてなかったら
						else
						{
							//経験値を増やしているフラグを下げる
							m_levelUpFlag = true;
							//何もしない
							m_lvStep = LEVELUP_STEP.e_NONE;

							//Seを止める
							SoundManager.Instance.StopSE();
							m_expSeCheck = false;
						}					
						
						//獲得経験値を初期化
						getExp = 0;
						//0になった場合の
						SetExpBar();
					}
					//最大レベルかなチェック
					else if (GameStateManager.g_levelUpData[m_element].Exp < 0)
					{
						//最大レベル
						m_lvMaxFlag = true;
					}
				}
				//獲得経験値が0以下だったら
				else if (getExp <= 0)
				{

					//Seを止める
					SoundManager.Instance.StopSE();
					// Gained EXP ran out before the entry emptied. The entry's Exp is set to
					// g_expMaxNum minus g_expNum before the final SetExpBar, so the bar shows
					// g_expNum out of g_expMaxNum, for example 400 of 1000 as 0.4.
					m_expSeCheck = false;

					//リストの値を少し0で補っておく
					GameStateManager.g_levelUpData[m_element].Exp = (GameStateManager.g_expMaxNum - GameStateManager.g_expNum);
					//取得値も0にする
					getExp = 0;
					//0になった場合の
					SetExpBar();

					//ランクアップしてたら
					if(0 < m_element)
					{
						//ランクアップ処理
						m_lvStep = LEVELUP_STEP.e_POPUP_LVUP_MOVIE_INIT;
						//ランクアップオブジェクトの表示をオン
						m_rankUpObject.SetActive(true);
					}
					//ランクアップしてなかったら
					else
					{
						//経験値を増やしているフラグを下げる
						m_levelUpFlag = true;
						//何もしない
						m_lvStep = LEVELUP_STEP.e_NONE;
					}
				}
				//0になってなかったら
				else
				{
					//EXPバー
					SetExpBar();
					SetExpBar();
				}
			}
		break;
		// The SE is stopped and the step moved on before the movie starts, so this branch runs
		// once. Setting transform.parent keeps the world transform, so the prefab's local scale
		// and a zero local position are applied again under the new parent.
		case LEVELUP_STEP.e_POPUP_LVUP_MOVIE_INIT:


				
				//Seを止めておく
				SoundManager.Instance.StopSE();


			//ステップの移行
			m_lvStep = LEVELUP_STEP.e_POPUP_LVUP_MOVIE_RUN;

			//リザルトから引っ張ってきた
			//立ち上げ
			m_movieInsObj = Instantiate(m_movieObj) as GameObject;	
			//大きさと位置の調整
			Vector3 temp = m_movieObj.transform.localScale;
			m_movieInsObj.transform.parent = m_movieObjParent.transform.parent;
			m_movieInsObj.transform.localScale = temp;
			m_movieInsObj.transform.localPosition = Vector3.zero;

			//コンポーネントの抜き出し
			m_movie = m_movieInsObj.GetComponent<CriMovie>();
			//ランクアップ動画を再生する
			m_movie.Play(CriMovie.EMovieType.eMOVIE_03_RANKUP);
			//Voice再生
			SoundManager.Instance.PlayVO(
				GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].id, (int)SoundManager.eVoice.RESULT_LEVELUP);
			
			break;
		case LEVELUP_STEP.e_POPUP_LVUP_MOVIE_RUN:
			//動画の演出が終わるまで
			if(m_movie.IsEnd())
			{
				//ステップを終了に
				m_lvStep = LEVELUP_STEP.e_POPUP_LVUP;
				//動画オブジェクトの削除
				Destroy(m_movieInsObj);

			}

			break;
		// The window receives entry 0, where counting started, and entry m_element, where it
		// stopped, each as level, LP max and heart max.
		case LEVELUP_STEP.e_POPUP_LVUP:	
			//ランクアップフラグを
			m_expSeCheck = false;

			//BGをだす
			m_popBG.Open();
			
			//演出ウインドウを出す
			m_rankupWindow.StartWindow(
				GameStateManager.g_levelUpData[0].Lv, 
				GameStateManager.g_levelUpData[0].LpMax,
				GameStateManager.g_levelUpData[0].HeartMax,
				GameStateManager.g_levelUpData[m_element].Lv,
				GameStateManager.g_levelUpData[m_element].LpMax,
				GameStateManager.g_levelUpData[m_element].HeartMax);
			
			//次のステップに移行する
			m_lvStep = LEVELUP_STEP.e_POPUP_LVUPRUN;
			break;
		case LEVELUP_STEP.e_POPUP_LVUPRUN:
			//終わったら終了
			if(m_rankupWindow.IsEnd() == true)
			{				
				//Seを止める
				SoundManager.Instance.StopSE();

				//経験値を増やしているフラグを下げる
				m_levelUpFlag = true;
				//終了処理のステップに移行
				m_lvStep = LEVELUP_STEP.e_NONE;
			}
			break;
		}
	}
	
	/// <summary>
	/// イベントポイントポップ表示
	/// </summary>
	private void EventPopUpControl()
	{
		switch(m_eventStep)
		{
		case EVENT_STEP.e_INIT:
			//暗転する
			m_popBG.Open();
			//ウインドウのスタート
			m_eventWindow.StartWindow();
			//ランのステップへ移行
			m_eventStep = EVENT_STEP.e_RUN;
			break;
		case EVENT_STEP.e_RUN:
			//終わったら次へ
			if(m_eventWindow.IsEnd() == true)
			{
				// The reward window follows only when m_eventReward has entries. Either path ends
				// by setting m_eventDrawFlag, which Update checks before closing the dimmer.
				if (GameStateManager.g_outputResultData.m_eventReward != null
				    && GameStateManager.g_outputResultData.m_eventReward.Length > 0)
				{
					//報酬へ移行する
					m_eventStep = EVENT_STEP.e_REWARD;
				}
				else
				{
					//終了ステップへ移行する
					m_eventStep = EVENT_STEP.e_NONE;
					//終了する
					m_eventDrawFlag = true;
				}
			}
			break;
		case EVENT_STEP.e_REWARD:
			//報酬ウインドウの立ち上げ
			m_eventReward.CreateWindow();
			//報酬の走るステップへ移行
			m_eventStep = EVENT_STEP.e_REWARD_RUN;
			break;
		case EVENT_STEP.e_REWARD_RUN:
			if (m_eventReward.IsEnd())
			{
				//終了ステップへ移行する
				m_eventStep = EVENT_STEP.e_NONE;
				//終了する
				m_eventDrawFlag = true;
			}
			break;
		// e_NONE, the state after finishing, keeps the flag set if the method is called again.
		default:
			//終了する
			m_eventDrawFlag = true;
			break;
		}
	}

	/// <summary>
	/// メンバーポイントポップ表示
	/// </summary>
	private void MemberPopUpContorol()
	{
		switch(m_memberRankingStep)
		{
		case MEMBER_RANKING_STEP.e_INIT:
			//初期パラメータを参照し演出しないなら次の演出へ
			if(GameStateManager.g_memberPointData.state != (int)E_MEBER_STATE.RANKING){
				m_memberRankingStep = MEMBER_RANKING_STEP.e_END;
			}else{
				//演出するならポップアップ生成
				m_popBG.Open();
				m_memberPopupObject.CreatePopUp();
				//次のステップに
				m_memberRankingStep = MEMBER_RANKING_STEP.e_RUN;
			}
			break;
		case MEMBER_RANKING_STEP.e_RUN:
			if(m_memberPopupObject.IsEnd()){
				m_memberRankingStep = MEMBER_RANKING_STEP.e_END;
				m_popBG.Close();
			}
			break;
		case MEMBER_RANKING_STEP.e_END:
			break;
		}
	}

	/// <summary>
	/// グループイベントポイントポップ表示
	/// </summary>
	private void GroupPopUpContorol()
	{
		switch(m_groupEventStep)
		{
		case GROUP_EVENT_STEP.e_INIT:
			//初期パラメータを参照し演出しないなら次の演出へ
			if(GameStateManager.g_PreTheaterFlag == false && GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_IN_THEATER)
			   && GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_ENABLE)
			   && null != GameStateManager.g_groupEventData.list && 0 != GameStateManager.g_groupEventData.list.Length)				   
			{
				//演出するならポップアップ生成
				m_popBG.Open();
				m_groupEventObject.CreatePopUp();
				//次のステップに
				m_groupEventStep = GROUP_EVENT_STEP.e_RUN;
			}else{
				m_groupEventStep = GROUP_EVENT_STEP.e_END;
			}
			break;
		case GROUP_EVENT_STEP.e_RUN:
			if(m_groupEventObject.IsEnd()){
				m_groupEventStep = GROUP_EVENT_STEP.e_END;
				m_popBG.Close();
			}
			break;
		case GROUP_EVENT_STEP.e_END:
			break;
		}
	}

	/// <summary>
	/// 心臓ランクイン演出管理
	/// </summary>
	private void SinmitPopUpContorol()
	{
		switch(m_sinmitStep)
		{
		case SINMIT_STEP.e_INIT:
			//演出するならポップアップ生成
			m_popBG.Open();
			m_sinmitPopupObject.CreatePopUp();
			//次のステップに
			m_sinmitStep = SINMIT_STEP.e_RUN;
			break;
		case SINMIT_STEP.e_RUN:
			if(m_sinmitPopupObject.IsEnd()){
				m_sinmitStep = SINMIT_STEP.e_END;
				m_popBG.Close();
			}
			break;
		case SINMIT_STEP.e_END:
			break;
		}
	}

	/// <summary>
	/// 演目ボーナスの表示設定
	/// </summary>
	private void SetBonusNum()
	{
		//表示するかどうか
		if(1.00f < GameStateManager.g_liveBonusData.keisu)
		{
			// keisu is formatted with two decimals, and characters 0, 2 and 3 are read, skipping
			// the point, so 1.25 gives the sprites for 1, 2 and 5. A value of 1.00 or below hides
			// the display.
			m_isyoBonusParentObject.SetActive(true);

			string tempstring = GameStateManager.g_liveBonusData.keisu.ToString("F2");

			m_1_00NumObject.GetComponent<UISprite>().spriteName = "res_score_num_"  + tempstring.Substring(0, 1) + "_m";
			m_0_10NumObject.GetComponent<UISprite>().spriteName = "res_score_num_" + tempstring.Substring(2, 1) + "_m";
			m_0_01NumObject.GetComponent<UISprite>().spriteName = "res_score_num_" + tempstring.Substring(3 , 1) + "_m";
		}
		else
		{
			m_isyoBonusParentObject.SetActive(false);
		}
	}
	/// <summary>
	/// 各ボーナスのスクロールビュー
	/// </summary>
	public void ScrollLeftScrollView(float posx)
	{
		// SpringPanel moves m_ScrollScore toward its current x plus posx with strength 13.
		// PressLeft and PressRight pass -700 and 700, one plate width, and ResetScrollPanel wraps
		// the plates as the panel moves.
		SpringPanel.Begin(
			m_ScrollScore.gameObject,
			new Vector3(
			m_ScrollScore.transform.localPosition.x + posx,
			0.0f,
			0.0f
			),
			13f);		
	}
	
	/// <summary>
	/// キャラクター押したら走る処理
	/// </summary>
	/// <param name="obj"></param>
	public void PressCharacterFaceSelectIcon(GameObject obj)
	{
		// Opens at most one detail window, and only during e_DeteilWait while details are not
		// finished; PressReturn destroys the window and clears the field, which allows the next
		// one. obj must carry a CharacterFaceSelectIcon.
		if(m_pot_characterStep == POT_CHARACTER_STEP.e_DeteilWait)
		{
			//詳細が終わってないか
			//詳細プレハブがないとき
			if( m_charaOpen.IsDeteilEnd() == false)
			{
				if(m_charaSyousaiObjIns == null)
				{
					//一回インスタンス化
					m_charaSyousaiObjIns = Instantiate(m_charaSyousaiObj) as GameObject;
					//Settingに表示したのち
					m_charaSyousaiObjIns.SetActive(true);
					
					//キャラアイコンの情報が欲しい
					UnitParameter tempParam = obj.GetComponent<CharacterFaceSelectIcon>().GetParam();
					//キャラ詳細ウインドウを作ってキャラクターを変更する
					m_charaSyousaiObjIns.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(tempParam);	
					
					//チュートリアルOP再生を Pause状態に
					m_charaOpen.EndButton();
					//戻るボタン設定
					m_commonBackObj.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// タッチダウン関数
	/// </summary>
	private void PressDecide()
	{
		// Decide acts only at e_END or e_RANKING. For tutorial state 22 it loads Dummy with
		// MovieScene, Initial_input and the opening movie set in globals and resets the tutorial
		// state to 1. Otherwise the first press plays the member talk when there is an end
		// message, and the next press returns to Select.
		if(m_mainStep == E_STEP.e_END || m_mainStep == E_STEP.e_RANKING)
		{	
			//ActionTutorial程度だったら
			if(GameStateManager.g_tutorial == 22){			
				SoundManager.Instance.StopSE();
				//チュートリアルのオープニングから再生
				GameStateManager.LoadLevel("Dummy", false);
				GameStateManager.g_dummyNextSceneName = "MovieScene";
				GameStateManager.g_nextSceneName = "Initial_input";
				GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OP;
				GameStateManager.g_tutorial = 1;
			}else{
				
				if (m_bCharaTalk)
				{
					TalkCharacter();
					m_bCharaTalk = false;
				}
				else
				{
					SoundManager.Instance.PlayHomeBGM();
					GameStateManager.LoadLevel("Select", true);
				}
			}
		}
	}
	
	/// <summary>
	/// Set in Start from the end message; PressDecide clears it after the talk starts, so the
	/// following press leaves the scene.
	/// </summary>
	private bool m_bCharaTalk;

	/// <summary>
	/// メンバーと話す
	/// </summary>
	private void TalkCharacter()
	{
		// The coroutine is started by name, so the string must match the method name
		// PlayUIOutAnimation.
		StartCoroutine("PlayUIOutAnimation");
	}

	/// <summary>
	/// メンバー会話シーンのAnimationDataを取得し再生する
	/// </summary>
	private IEnumerator PlayUIOutAnimation()
	{
		// Both animations are looked up through the ViewBase that Start adds to m_uiRootObj, so
		// Start must have run first.
		ViewBase vBase = m_uiRootObj.GetComponent<ViewBase>();
		Animation bottomAnim = vBase.GetScript<Animation>("A_res_bottom/pivot");
		Animation centerAnim = vBase.GetScript<Animation>("A_res_center/pivot");

		// はみ出し見切れをなくすUIアニメーション再生
		bottomAnim.Play("result_bottom_out");
		centerAnim.Play("res_center_out");

		// アニメーション再生開始を待つため1フレーム待機
		yield return 0;

		// アニメーション完了まで待機
		while (bottomAnim.isPlaying || centerAnim.isPlaying)
		{
			// One frame is yielded before the isPlaying checks so that Play has taken effect; the
			// loop then waits until both animations have stopped.
			yield return 0;
		}

		// キャラクター会話表示
		m_charaTalkSetObj.GetComponentsInChildren<UILabel>(true)[0].text = GameStateManager.g_outputResultData.endMessage;
		m_charaTalkSetObj.SetActive(true);
	}
	
	/// <summary>
	/// 戻るボタンを押したときの挙動
	/// </summary>
	private void PressReturn()
	{
		// Closing a detail window calls m_charaOpen.StartButton to undo the EndButton call made
		// when it opened. During ranking, the press is also forwarded to the ranking window.
		if(m_charaSyousaiObjIns != null)
		{
			//戻るボタン設定オフ
			m_commonBackObj.SetActive(false);
			
			//キャラ詳細を消去する
			Destroy(m_charaSyousaiObjIns);
			//インスタンス済みのオブジェクトを消去しておく
			m_charaSyousaiObjIns = null;
			//スタートに戻す処理を行う
			m_charaOpen.StartButton();
			
		}
		if(m_mainStep == E_STEP.e_RANKING)
		{
			m_scoreRankingObject.GetComponent<ResultScoreRankingWindow>().PushReturn();
		}
	}
	
	/// <summary>
	/// 左ボタン
	/// </summary>
	private void PressLeft()
	{
		ScrollLeftScrollView(-700);
	}
	
	/// <summary>
	/// 右ボタン
	/// </summary>
	private void PressRight()
	{
		ScrollLeftScrollView(700);
	}

	/// <summary>
	/// ランキング
	/// </summary>
	private void RankingButton()
	{
		// Ignored until the presentation sequence has reached e_END and while the ranking window
		// is still open.
		if(m_mainStep == E_STEP.e_END)
		{
			//演出中じゃなければランキング表示へ
			if(m_scoreRankingStep == SCORE_RANKING_STEP.e_NONE || m_scoreRankingStep == SCORE_RANKING_STEP.e_END)
			{
				m_mainStep = E_STEP.e_RANKING;
				m_scoreRankingStep = SCORE_RANKING_STEP.e_INIT;
			}
		}
	}
	/// <summary>
	/// スコアランキング表示演出管理
	/// </summary>
	private void ScoreRankingStep()
	{
		// The window component is looked up on each call; it is created once in e_INIT and polled
		// in e_RUN.
		switch(m_scoreRankingStep)
		{
		case SCORE_RANKING_STEP.e_INIT:
			m_scoreRankingObject.GetComponent<ResultScoreRankingWindow>().CreatePopUp();
			m_scoreRankingStep = SCORE_RANKING_STEP.e_RUN;
			break;
		case SCORE_RANKING_STEP.e_RUN:
			if(m_scoreRankingObject.GetComponent<ResultScoreRankingWindow>().IsEnd())
			{
				m_scoreRankingStep = SCORE_RANKING_STEP.e_END;
			}
			break;
		case SCORE_RANKING_STEP.e_END:
			m_mainStep = E_STEP.e_END;
			break;
		}
	}

	/// <summary>
	/// 小さなデータ
	/// </summary>
	private struct ElementSet{
		/// <summary>
		/// element is the cursor into potData or charaData, and elementMax is the array length
		/// captured at e_INIT. Because ElementSet is a struct, the steps update it through the
		/// class fields; a local copy would not move the stored cursor.
		/// </summary>
		public int element;
		public int elementMax;	
		
		public void Init(int el, int elMax)
		{
			element = el;
			elementMax = elMax;
		}
	};

	private int m_dummyModelLoadCnt;

	private bool m_dummyModelLoadingFlag;

	private enum DummyModelLoadStep
	{
		pot = 0,
		chara,
		end,
	};

	private DummyModelLoadStep m_dummyModelLoadStep;
}

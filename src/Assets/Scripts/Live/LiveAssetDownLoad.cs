/*
 * Drives the loading screen shown before a live performance: over many frames it requests each
 * asset bundle the live needs through AssetBundleCtrl and stores the loaded objects in the static
 * g_liveModelData. Start sizes the progress step, unloads earlier bundles except the heads of
 * members who appear again, picks a loading banner and plays the in animation. Update then runs
 * one step of a two-level state machine per frame, where m_step picks the asset kind and
 * m_waitStep moves through reset, request and wait. After the last asset it pauses briefly, asks
 * LivePrepare_NW_Manager to deduct LP outside tutorials, and loads either the overture movie or
 * the Live scene, while banner rotation by timer and by flick runs alongside on every frame.
 */
using UnityEngine;
using Ionic.Zlib;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Live用 アセット読み込み処理.
/// </summary>
[RequireComponent(typeof(LivePrepare_NW_Manager))]
public class LiveAssetDownLoad : MonoBehaviour
{
	/// <summary>
	/// 読み込んでいるかの情報.
	/// </summary>
	enum E_LOADINGTYPE : int
	{
		e_NONE = 0,
		/// <summary>
		/// Each per-asset routine uses e_INIT to reset its slot counter, e_SET to build a path and
		/// call requestAsset, and e_LOADINGWAIT to poll isLoading until the bundle is ready; a
		/// routine puts this back to e_INIT when it hands over to the next step.
		/// </summary>
		e_INIT,
		e_SET,
		e_LOADINGWAIT,
	}

	/// <summary>
	/// アセット読み込みのステップ.
	/// </summary>
	enum E_STEP : int
	{
		/// <summary>
		/// Update moves between these by explicit assignment, so the run order follows the handlers
		/// rather than the numeric order; for instance e_STAGE_DATA goes straight to e_STAGE.
		/// </summary>
		e_NONE = 0,
		e_FACE,				// 顔
		e_BODY_INFO,      // 身体情報
		e_BODY,				// 身体
		e_AC_CHARA_FIX,		// アクセサリ情報
		e_AC,				// アクセサリ
		e_MOTION,			// モーション
		e_STAGE_DATA,		// ステージ用データ情報
		e_SONG_STAGE_DATA,	// 楽曲のステージ用データ
		e_STAGE,			// ステージメッシュ
		e_STAGE_LIGHT,		// ステージライト
		e_MIKE,				// マイク
		e_RHYTHM_DATA,		// ゲームデータ
		e_DEFAULT_DATA,		// デフォルトデータ
		e_KASHI_DATA,		// 歌詞
		e_CAMERA_DATA,		// カメラワークデータ
		e_FACE_TEXT,		// 表情情報
		e_AMBIENT,			// 環境光
		e_RESULT_TEXTURE,	// リザルト用背景テクスチャ
		e_EVENT_ICON_BASE,	// イベントアイコン（台）
		e_EVENT_ICON_OUTLINE,	// イベントアイコン（枠）
		e_CHARA_ICON,		// キャラクターアイコン
		e_FEVER_MODE,		// フィーバーモード
		/// <summary>
		/// e_END_WAIT through e_END run only after every asset is loaded: a short pause, the LP
		/// request and its reply, then the scene change.
		/// </summary>
		e_END_WAIT,			// ロード終了待機
		e_LPDEC,			//LP減少処理
		e_LPDEC_WAIT,		//LP減少処理待ち
		e_END,				//ロード情報初期化
		/// <summary>
		/// Handled in Update by calling Init, which restarts loading from e_FACE with the bar at
		/// zero.
		/// </summary>
		e_ERROR,			//例外
	}
	
	#region public フィールド一覧

	/// <summary>
	/// 進捗バー.
	/// </summary>
	public UISlider m_barObj;

	/// <summary>
	/// 進捗率表示テキスト.
	/// </summary>
	public UILabel m_batLabel;

	/// <summary>
	/// 次のシーンに移るかのフラグ.
	/// </summary>
	public bool m_bGotoNextScene = true;

	/// <summary>
	/// アニメーションオブジェクト.
	/// </summary>
	public GameObject[] m_AnimationObj = null;

	#endregion // public フィールド一覧


	#region private フィールド一覧
	
	// ボーダーの増分
	private float m_barOneUp = 0;

	// 進捗率（0.0〜1.0）
	private float m_barNum = 0;

	// ステップ最大値
	private const int STEP_MAX = 25;

	// 現在のステップ
	private E_STEP m_step = E_STEP.e_FACE;

	// 現在のステップの状態
	private E_LOADINGTYPE m_waitStep = E_LOADINGTYPE.e_INIT;

	/**
	 * @brief ライブ再生用の各種設定を格納するための構造体を定義する.
	 */
	public static LiveModelData g_liveModelData;

	// 読み込んだオブジェクト保存用
	private UnityEngine.Object[] m_myObjects;

	// オブジェクトのパス
	private string m_sObjectPath;

	// キャラ数以内になっているか
	private int m_element;

	// キャラ数
	private int m_elementMax;

	// 進捗バー増加量用
	private float m_progresBarNum = 0;

	// 体使用しているキャラ数
	private int m_bodyNum = 0;

	// アクセサリー使用しているキャラ数
	private int m_acNum = 0;

	// 終了待機用時間
	private float m_endWaitTime = 0;

	// キャラ数最大値
	public const int CHARACTER_MAX = 6;

	// 終了待機時間
	private const float END_WAIT_TIME_MAX = 0.5f;

	// ステージ用データ
	private TextAsset m_stageTextAsset = null;
	// 楽曲に紐付くステージセッティング
	private TextAsset m_stageSongTextAsset = null;

	// フィーバーモード時に読み込むアセットの数
	private const int FEVER_MAX = 7;

	// ダウンロード用最大値
	private int m_downloadMax = 0;

	// アクセサリ付きデータ
	private TextAsset m_acCharaFixTextAsset = null;

	// 身体使用データ
	private TextAsset m_headBodyfixTextAsset = null;

	/// <summary>
	/// バナー切り替え時間.
	/// </summary>
	private float m_bgChangeTime = 5.0f;

	/// <summary>
	/// バナー.
	/// </summary>
	public GameObject m_bgObj;

	/// <summary>
	/// バナー番号.
	/// </summary>
	private int m_bgNum = 0;

	/// <summary>
	/// バナー切り替え用タイマー.
	/// </summary>
	private float m_bgTime;

	/// <summary>
	/// バナーのタッチ情報.
	/// </summary>
	private int m_bgTouchStep = 0;

	/// <summary>
	/// バナーのタッチしたときの座標.
	/// </summary>
	private Vector2 m_bgTouchPos;

	/// <summary>
	/// バナーのタッチ終了した時の座標.
	/// </summary>
	private Vector2 m_bgTouchEndPos;

	/// <summary>
	/// バナーのタッチフリックを検出するX幅.
	/// </summary>
	private float m_bgFlickTouchX = 20.0f;

	/// <summary>
	/// バナー切り替え用タイム.
	/// </summary>
	private float m_bgTouchTime = 0.0f;

	/// <summary>
	/// バナーのタップ切り替え用時間.
	/// </summary>
	private float m_bgFlickTouchTime = 0.7f;

	/// <summary>
	/// バナー切り替えボタン左.
	/// </summary>
	public GameObject m_bgChangeBtnLeft;

	/// <summary>
	/// バナー切り替えボタン右.
	/// </summary>
	public GameObject m_bgChangeBtnRight;

	/// <summary>
	/// リズムゲームTips.
	/// </summary>
	public GameObject m_tipsObject;

	#endregion // private フィールド一覧

	/// <summary>
	/// 進捗率（0.0〜1.0）.
	/// ローディング画面で使用.
	/// </summary>
	public float Progress { get { return m_barNum; } }

	#region MonoBehaviour のメソッド
	void Start()
	{
		AssetBundleCtrl.sInstance.Cancel();

		// FeverInit must run before the count below, because feverCheck decides whether FEVER_MAX
		// extra loads are counted and, later, whether CharacterIconCase goes on to e_FEVER_MODE.
		FeverInit();

		// Init allocates the per-character arrays of g_liveModelData before any step writes into
		// them by slot index.
		Init();

		// m_downloadMax becomes the denominator of the progress bar; each addition below counts
		// one for a single-file load or CHARACTER_MAX for a per-character load.
		m_downloadMax = CHARACTER_MAX;

		// ステージ用データ
		m_downloadMax++;

		// 楽曲毎のステージセッティング
		m_downloadMax += CHARACTER_MAX;

		// ステージメッシュ
		m_downloadMax++;

		// ステージライト
		m_downloadMax += CHARACTER_MAX;

		// マイク
		m_downloadMax += CHARACTER_MAX;

		// ゲームデータ
		m_downloadMax++;

		// デフォルトデータ
		m_downloadMax++;

		// 歌詞
		m_downloadMax++;

		// カメラワークデータ
		m_downloadMax++;

		// 表情情報
		m_downloadMax++;

		// 環境光
		m_downloadMax++;

		// リザルト画面用のテクスチャ
		m_downloadMax++;

		// イベントアイコンテクスチャ（台）
		m_downloadMax++;

		// イベントアイコンテクスチャ（枠）
		m_downloadMax++;

		// キャラクターアイコンテクスチャ
		m_downloadMax += CHARACTER_MAX;

		m_downloadMax++;
		m_downloadMax++;
		m_downloadMax++;
		m_downloadMax++;
		m_downloadMax += CHARACTER_MAX;

		// フィーバーモードに関連したアセットのダウンロード数
		if (GameStateManager.g_rhythmDefaultSetting.feverCheck)
		{
			m_downloadMax += FEVER_MAX;
		}

		// Each finished or skipped load adds this fraction to m_barNum; without fever the count
		// totals 51, so each load adds 1/51, about 0.0196, and with fever it is 58. e_END sets the
		// bar to 1 whatever the sum reached.
		m_barOneUp = 1.0f / m_downloadMax;

		// Starts the in animation on every configured animation object; the matching out animation
		// is started from e_END_WAIT.
		PlayInAnimation();

		SoundManager.Instance.StopBGM();

		// ロード前に表情をアンロード対象から除外する
		{
			// Collects head bundle paths to keep: a member recorded in g_liveAssetMemberId by the
			// previous load who is also in the current unit has their ched bundle passed to
			// UnloadAll as an exception.
			List<string> unloadIgnoreList = new List<string>();
			for(int i = 0; i < GameStateManager.g_liveAssetMemberId.Length; i++)
			{
				// memberId is read before this slot is overwritten at the end of the iteration, so
				// it still names the previous occupant.
				int memberId = GameStateManager.g_liveAssetMemberId[i];
				bool isAppearMember = false;

				for (int j = 0; j < GameStateManager.g_liveAssetMemberId.Length; j++)
				{
					// Scans the current unit's slots; the bound is the length of
					// g_liveAssetMemberId, so that length has to fit the unit's second dimension.
					int id = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, j].id; 
					if (memberId == id)
					{
						isAppearMember = true;
						break;
					}
				}

				if (isAppearMember)
				{
					// For member 7 this builds "Character/Head/ched007_00", the same path FaceCase
					// requests for that member.
					unloadIgnoreList.Add("Character/Head/ched" + string.Format("{0:000}", memberId) + "_00");
				}

				// Records the current unit's member for this slot so the next loading screen can
				// compare against it.
				GameStateManager.g_liveAssetMemberId[i] = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, i].id; 
			}
			// With no member to keep, UnloadAll is called without an ignore list.
			if (unloadIgnoreList.Count > 0)
			{
				AssetBundleCtrl.sInstance.UnloadAll(unloadIgnoreList.ToArray());
			}
            else
            {
                AssetBundleCtrl.sInstance.UnloadAll();
            }
		}

		// GCでメモリの確保を能動的に解放する
		System.GC.Collect();
		// Collecting, waiting for finalizers and collecting again lets objects released by
		// finalizers be reclaimed in the second pass; UnloadUnusedAssets then releases assets
		// nothing references after the bundle unload, followed by one more collect.
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();
		Resources.UnloadUnusedAssets ();
		System.GC.Collect();

		// Both arrow buttons are shown only with two or more banner names; a missing button or a
		// null name list leaves them as set in the scene.
		if (m_bgChangeBtnLeft != null &&
			m_bgChangeBtnRight != null &&
		    GameStateManager.g_loadingBgName != null) 
		{
			// 少数の場合はボタン非表示
			m_bgChangeBtnLeft.SetActive((GameStateManager.g_loadingBgName.Length < 2)?false:true);
			m_bgChangeBtnRight.SetActive((GameStateManager.g_loadingBgName.Length < 2)?false:true);
		}
		
		if ((GameStateManager.g_loadingBgName == null ||
		    GameStateManager.g_loadingBgName.Length < 1)) {
				
			// With no banner names, sound starts with PlayOption(1, true); the banner branch plays
			// sound effect 40 instead.
			SoundManager.Instance.PlayOption(1, true);
		} else {
				
			//ローディングBGの優先設定があるかどうか
			if(GameStateManager.g_loadingBgPriority.Length < 1){
				//優先設定がない場合
				//ローディングBGの総数内でランダムに決める
				m_bgNum = Random.Range(0, GameStateManager.g_loadingBgName.Length);
			} else {
				//優先設定がある場合
				//優先設定した中のランダムの設定で画像取得
				int num = Random.Range(0, GameStateManager.g_loadingBgPriority.Length);
				// g_loadingBgPriority holds indices into g_loadingBgName, so a random entry is
				// used directly as the banner number and each entry must be below the name count.
				m_bgNum = GameStateManager.g_loadingBgPriority[num];
			}
			
			// AttachAssetBundleTexture receives the banner's UITexture and the chosen name;
			// BGControl, NextBG and BuckBG add a new one each time the banner changes.
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
				m_bgObj.GetComponent<UITexture>(),
				GameStateManager.g_loadingBgName[m_bgNum],
				true
			);

			// 音楽スタート
			SoundManager.Instance.PlaySE(40);
		}
		// TIPS表示
		if(m_tipsObject != null)
		{
			// The tips object follows g_tipsSongDrawFlag; whether it is active later decides
			// whether e_END waits for the out animation to finish.
			if(GameStateManager.g_tipsSongDrawFlag)
			{
				if(!m_tipsObject.activeSelf)
				{
					m_tipsObject.SetActive(true);
				}
			}
			else
			{
				if(m_tipsObject.activeSelf)
				{
					m_tipsObject.SetActive(false);
				}
			}
		}
	}

	void Update()
	{
		// Banner handling runs first on every frame, independent of which loading step is active.
		BGControl();
		switch (m_step)
		{
		case E_STEP.e_FACE:
			FaceCase();
			break;
		// e_BODY_INFO and e_AC_CHARA_FIX each pass through in one frame without a request or
		// progress.
		case E_STEP.e_BODY_INFO:
			m_step = E_STEP.e_BODY;
			break;
		case E_STEP.e_BODY:
			BodyCase();
			break;
		case E_STEP.e_AC_CHARA_FIX:
			m_step = E_STEP.e_AC;
			break;
		case E_STEP.e_AC:
			AcCase();
			break;
		case E_STEP.e_MOTION:
			MotionCase();
			break;
		// Start positions, rotations and microphone type come from g_LiveAssetInfo through
		// StageSongInfoRead2 with no bundle request, and the step jumps to e_STAGE without adding
		// progress.
		case E_STEP.e_STAGE_DATA:
			StageSongInfoRead2();
			m_step = E_STEP.e_STAGE;
			break;
		case E_STEP.e_SONG_STAGE_DATA:
			m_step = E_STEP.e_STAGE;
			break;
		case E_STEP.e_STAGE:
			StageCase();
			break;
		case E_STEP.e_STAGE_LIGHT:
			StageLightCase();
			break;
		case E_STEP.e_MIKE:
			MikeObjectCase();
			break;
		case E_STEP.e_RHYTHM_DATA:
			RhythmDataCase();
			break;
		case E_STEP.e_DEFAULT_DATA:
			DefaultDataCase();
			break;
		case E_STEP.e_KASHI_DATA:
			KashiDataCase();
			break;
		case E_STEP.e_CAMERA_DATA:
			CameraDataCase();
			break;
		case E_STEP.e_FACE_TEXT:
			FaceTextCase();
			break;
		case E_STEP.e_AMBIENT:
			AmbientCase();
			break;
		case E_STEP.e_RESULT_TEXTURE:
			ReslutTextureCase();
			break;
		case E_STEP.e_EVENT_ICON_BASE:
			EventIconBaseCase();
			break;
		case E_STEP.e_EVENT_ICON_OUTLINE:
			EventIconOutlineCase();
			break;
		case E_STEP.e_CHARA_ICON:
			CharacterIconCase();
			break;
		case E_STEP.e_FEVER_MODE:
			FeverModeCase();
			break;
		case E_STEP.e_END_WAIT:
			// m_endWaitTime starts at END_WAIT_TIME_MAX (0.5 s) from Init and drops by the frame
			// time each frame; once it goes negative the out animation starts, which at 60 fps
			// takes roughly 30 frames.
			if (0 > m_endWaitTime)
			{
				m_step = E_STEP.e_LPDEC;

				PlayOutAnimation();
				break;
			}
			else
			{
				m_endWaitTime -= Time.deltaTime;
			}
			break;
		case E_STEP.e_LPDEC:
			// Any non-zero g_tutorial skips the request and goes straight to e_END.
			if(GameStateManager.g_tutorial == 0 ){
				//チュートリアル再生でない場合のみLP減算を発行する
				LivePrepare_NW_Manager.GetInst().RequestLpDecrement();
				//通信待ちへ
				m_step = E_STEP.e_LPDEC_WAIT;
			}else{
				m_step = E_STEP.e_END;
			}
			break;
		case E_STEP.e_LPDEC_WAIT:
			if(LivePrepare_NW_Manager.GetInst().IsAccessEnd()){
				//通信エラーも含めて終了したら次へ
				m_step = E_STEP.e_END;
			}
			break;
		case E_STEP.e_END:
			// Forces the bar to full whatever the summed increments reached.
			m_barNum = 1;
			// TIPS表示
			if(m_tipsObject != null && m_tipsObject.activeSelf)
			{
				// With tips visible, the scene change waits until IsCompleteAnimation reports
				// every out animation finished; without tips it happens at once. While
				// m_bGotoNextScene is false this step repeats every frame and holds the screen at
				// 100%.
				if(m_bGotoNextScene)
				{
					if(IsCompleteAnimation())
					{
						SoundManager.Instance.StopOption();
						SoundManager.Instance.StopSE();
						NextScene();
					}
				}
			}
			else
			{
				if(m_bGotoNextScene)
				{
					SoundManager.Instance.StopOption();
					SoundManager.Instance.StopSE();
					NextScene();
				}
			}
			break;
		case E_STEP.e_ERROR:
			Init();
			break;
		}

		// Both UI elements are optional; the label shows two decimals, so m_barNum 0.4567 becomes
		// "45.67%".
		if (null != m_barObj)
		{
			m_barObj.value = m_barNum;
		}

		if (null != m_batLabel)
		{
			m_batLabel.text = string.Format("{0}%", (m_barNum * 100).ToString("F2"));
		}
	}

	#endregion // MonoBehaviour のメソッド

	/// <summary>
	/// 次のシーンへ移行.
	/// </summary>
	public void NextScene() {
		// Tutorial 18 turns both movie flags off, so the branch below loads Live directly.
		if( GameStateManager.g_tutorial == 18 ){
			GameStateManager.g_ShowOverture = GameStateManager.g_movieNotSkipFlag = false;
		}else{
			// ムービー種別の切り替え
			if(GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR){
				// Groups other than these four leave g_movieType as it was.
				GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OVERTURE;
			}else if(GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_SKE){
				GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OVERTURE_SKE;
			}else if(GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_NMB){
				GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OVERTURE_NMB;
			}else if(GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_HKT){
				GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OVERTURE_HKT;
			}

			//サウンド設定画面で設定されたオープニングムービーのON・OFFフラグを取得
			GameStateManager.g_ShowOverture = (
				(!PlayerPrefs.HasKey( PLAYERPREF_NAME.OVERTURE_TOGGLE )) ||
				!(1 > PlayerPrefs.GetInt( PLAYERPREF_NAME.OVERTURE_TOGGLE ))
			);
		}
		
		// g_ShowOverture is true when the OVERTURE_TOGGLE key is missing or holds 1 or more, so
		// only a stored value of 0 or less turns the overture off. Either flag routes through
		// MovieScene with "Dummy" as the next scene and "Live" as the scene after it; otherwise
		// Live loads directly.
		if( GameStateManager.g_ShowOverture || GameStateManager.g_movieNotSkipFlag ){
			GameStateManager.g_nextSceneName = "Dummy";
			GameStateManager.g_dummyNextSceneName = "Live";
			GameStateManager.LoadLevel( "MovieScene", false );
		}else{
			GameStateManager.LoadLevel( "Live", false );
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Init()
	{
		// Fresh arrays are allocated on the shared g_liveModelData each time, so a restart through
		// e_ERROR drops the references from the earlier attempt.
		g_liveModelData.charcterGameObjects = new GameObject[CHARACTER_MAX];
		g_liveModelData.bodyGameObjects = new GameObject[CHARACTER_MAX];
		g_liveModelData.acGameObjects = new GameObject[CHARACTER_MAX];

		// Eleven texture slots per character match the eleven face textures LoadFace copies from
		// resource indices 1 to 11.
		g_liveModelData.charcterTextureList = new Texture[CHARACTER_MAX, 11];
		g_liveModelData.characterHearTexturelist = new Texture[CHARACTER_MAX];
		g_liveModelData.bodyTextures = new Texture[CHARACTER_MAX];
		g_liveModelData.acTextures = new Texture[CHARACTER_MAX];
		g_liveModelData.charaAnimationClip = new AnimationClip[CHARACTER_MAX];
		g_liveModelData.charaStartPos = new Vector3[CHARACTER_MAX];
		g_liveModelData.charaStartRot = new Vector3[CHARACTER_MAX];
		// The stage and stage light references are cleared; if lights are disabled,
		// stageLightObject stays null for the whole load.
		g_liveModelData.stageObject = null;
		g_liveModelData.stageLightObject = null;
		g_liveModelData.faceTextDataList = new TextAsset[CHARACTER_MAX];
		g_liveModelData.charaIconTexture = new Texture[CHARACTER_MAX];

		// Resets the state machine to the first step, the end pause to its full length and the bar
		// to zero.
		m_step = E_STEP.e_FACE;
		m_waitStep = E_LOADINGTYPE.e_INIT;
		m_endWaitTime = END_WAIT_TIME_MAX;
		m_barNum = 0;
	}

	/// <summary>
	/// 表情読み込み
	/// </summary>
	private void FaceCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			// m_element counts character slots 0 to CHARACTER_MAX-1 and is shared by every
			// per-character step, which is why each step resets it in e_INIT.
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// Twelve names: the loop writes face01 to face12, then index 11 is replaced by the
			// hair name, leaving face01 to face11 plus hair; for member 7 these run from
			// "ched007_00_face01" to "ched007_00_face11" and "ched007_00_hair".
			string[] faceName = new string[12];
			for (int i = 0; i <= 11; ++i)
			{
				faceName[i] = "ched" + string.Format("{0:000}", GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, m_element].id) + "_00_face" + string.Format("{0:00}", i + 1);
			}
			faceName[11] = "ched" + string.Format("{0:000}", GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, m_element].id) + "_00_hair";

			m_sObjectPath = "Character/Head/ched" + string.Format("{0:000}", GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, m_element].id) + "_00";

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, faceName);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		// This check runs in the same frame as the request, so a bundle that reports ready at once
		// is consumed without waiting a frame.
		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			// LoadFace writes to slot m_element, so it must run before the increment.
			LoadFace();

			m_element++;
			m_barNum += m_barOneUp;

			// After the sixth slot the step hands over with m_waitStep back at e_INIT for the next
			// step.
			if (CHARACTER_MAX <= m_element)
			{
				m_waitStep = E_LOADINGTYPE.e_INIT;

				m_step = E_STEP.e_BODY_INFO;
			}
			else
			{
				m_waitStep = E_LOADINGTYPE.e_SET;
			}
		}
	}

	/// <summary>
	/// 身体情報読み込み
	/// </summary>
	private void BodyInfoCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			m_sObjectPath = "Character/CharacterData/HeadBodyFix";

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadHeadBodyFix();

			HeadBodyFixRead();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_BODY;

			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// 体読み込み
	/// </summary>
	private void BodyCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// テクスチャ名
			string[] textureNames = new string[1];
			// Body bundles are chosen by the member's kind and the skin colour from
			// g_LiveAssetInfo; kind 3 with skin 1 gives texture "cbdy003_01_texture" and path
			// "Character/Body/cbdy003_01".
			textureNames[0] = string.Format("cbdy{0:000}_{1:00}_texture", 
		                    GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, m_element].kind,
		                    GameStateManager.g_LiveAssetInfo[m_element].iSkinColor);

			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = string.Format("Character/Body/cbdy{0:000}_{1:00}", 
			                          GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, m_element].kind,
			                          GameStateManager.g_LiveAssetInfo[m_element].iSkinColor);

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, textureNames);

			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}


		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			// LoadBody expects the body object at resource index 0 and its texture at index 1.
			LoadBody();

			m_element++;
			m_barNum += m_barOneUp;

			if (CHARACTER_MAX <= m_element)
			{
				m_waitStep = E_LOADINGTYPE.e_INIT;

				m_step = E_STEP.e_AC_CHARA_FIX;
			}
			else
			{
				m_waitStep = E_LOADINGTYPE.e_SET;
			}
		}
	}

	/// <summary>
	/// アクセサリー情報読み込み
	/// </summary>
	private void AcCharaFixCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			m_sObjectPath = "Character/CharacterData/FixAcMember";

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			AcCharaFix();

			AcCharaFixRead();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_AC;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// アクセサリー読み込み
	/// </summary>
	private void AcCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// An accessory value of 1 or less means no accessory for this slot: it still counts as
			// one load for progress and moves on without a request, leaving acGameObjects null
			// there.
			if (1 >= GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, m_element].accessory)
			{
				m_element++;
				m_barNum += m_barOneUp;

				if (CHARACTER_MAX <= m_element)
				{
					m_waitStep = E_LOADINGTYPE.e_INIT;

					m_step = E_STEP.e_MOTION;
				}
				else
				{
					m_waitStep = E_LOADINGTYPE.e_SET;
				}

				return;
			}
			// テクスチャ名
			string[] textureNames = new string[2];
			// The texture name always uses _00 while the bundle path uses iAccessoryPos; accessory
			// 12 at position 3 gives path "Character/Accessories/cacc012_03" and texture
			// "cacc012_00_texture".
			textureNames[0] = "cacc" +
				              string.Format("{0:000}", GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, m_element].accessory) +
                              "_00_texture";

			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = string.Format("Character/Accessories/cacc{0:000}_{1:00}", 
			                          GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, m_element].accessory,
			                          GameStateManager.g_LiveAssetInfo[m_element].iAccessoryPos);

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, textureNames);

			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}


		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadAc();

			m_element++;
			m_barNum += m_barOneUp;

			if (CHARACTER_MAX <= m_element)
			{
				m_waitStep = E_LOADINGTYPE.e_INIT;

				m_step = E_STEP.e_MOTION;
			}
			else
			{
				m_waitStep = E_LOADINGTYPE.e_SET;
			}
		}
	}

	/// <summary>
	/// モーション読み込み
	/// </summary>
	private void MotionCase()
	{
		// Unlike the other steps this one uses a switch, so the loading check only happens from
		// the frame after the request.
		switch (m_waitStep)
		{
		case E_LOADINGTYPE.e_INIT:
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
			break;
		case E_LOADINGTYPE.e_SET:
			{
				//今回はコールバック用のGameoBjectは特に指定しない
				int nMotionType = GameStateManager.g_LiveData.motionType;

				// Motion type 0 loads one dance clip per slot, e.g. song 5 slot 2 gives
				// "mot_dncm005_02"; any other type requests the same shared clip for every slot,
				// e.g. type 2 gives "mot_dncmhanyou_02".
				switch (nMotionType)
				{
				//パターン０：全曲ダンス
				case 0:
					//読み取る絵ファイル/オブジェクト名.
					m_sObjectPath = "Character/Motion/mot_dncm" + (GameStateManager.g_LiveData.SongNo).ToString("D3") + "_" + string.Format("{0:00}", m_element);
					break;
				//パターン1～3：蛙化け
				default:
					//読み取る絵ファイル/オブジェクト名.
					m_sObjectPath = "Character/Motion/mot_dncmhanyou_" + nMotionType.ToString("D2");
					break;
				}

				AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
				m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
			}
			break;
		case E_LOADINGTYPE.e_LOADINGWAIT:
			if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath))
			{
				m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

				LoadMotion();

				// The clip is stored in g_liveModelData before Unload is called on its path; with
				// the shared path, each slot issues its own request after the previous slot's
				// Unload.
				AssetBundleCtrl.sInstance.Unload(m_sObjectPath, true);

				m_element++;
				m_barNum += m_barOneUp;

				if (CHARACTER_MAX <= m_element)
				{
					m_waitStep = E_LOADINGTYPE.e_INIT;

					m_step = E_STEP.e_STAGE_DATA;
				}
				else
				{
					m_waitStep = E_LOADINGTYPE.e_SET;
				}
			}
			break;
		}
	}

	/// <summary>
	/// ステージ情報読み込み
	/// </summary>
	private void StageInfoCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "Stage/StageData/StageInfo";

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			StageData();

			StageInfoRead();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_SONG_STAGE_DATA;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// 楽曲に紐付くステージ情報読み込み
	/// </summary>
	private void SongStageInfoCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "Stage/StageData/SongStageSetting";

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			StageSongData();

			StageSongInfoRead();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_STAGE;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// ステージメッシュ読み込み
	/// </summary>
	private void StageCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "Stage/Fbx/Stage" + (GameStateManager.g_LiveData.StageNo).ToString("D3") + "/stag" + (GameStateManager.g_LiveData.StageNo).ToString("D3") + "_base";

			// Stage 2 gives "Stage/Fbx/Stage002/stag002_base"; only one request is made, so
			// m_element is reset here but never advanced.
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadStage();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_STAGE_LIGHT;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// ステージライト読み込み
	/// </summary>
	private void StageLightCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;

			// With lights disabled the step finishes inside e_INIT, still adding one increment,
			// and stageLightObject stays null from Init.
			if (!GameStateManager.g_boolLightEnabled)
			{
				m_waitStep = E_LOADINGTYPE.e_INIT;
				
				m_step = E_STEP.e_MIKE;
				m_barNum += m_barOneUp;
				return;
			}
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "Stage/Fbx/Stage" + (GameStateManager.g_LiveData.StageNo).ToString("D3") + "/stag" + (GameStateManager.g_LiveData.StageNo).ToString("D3") + "_light_" + (GameStateManager.g_LiveData.SongNo).ToString("D3");

			// The light set depends on both stage and song, e.g. stage 2 and song 15 give
			// "Stage/Fbx/Stage002/stag002_light_015"; Unload is called on the path once the object
			// is stored.
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadStageLight();
			AssetBundleCtrl.sInstance.Unload(m_sObjectPath, true);

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_MIKE;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// マイク読み込み
	/// </summary>
	private void MikeObjectCase()
	{
		// The microphone model for every member comes from slot 0's stMModel, and "NotModel"
		// becomes null meaning no microphone. This runs on every frame the step is active, before
		// the sub-state checks.
		string mikeModelName = GameStateManager.g_LiveAssetInfo[0].stMModel;
		if(mikeModelName == "NotModel")
		{
			// マイク無し
			mikeModelName = null;
		}
		
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			// The skip leaves m_waitStep at e_INIT, which is the state the next step expects, and
			// still adds one increment.
			if( null == mikeModelName )
			{
				m_step = E_STEP.e_RHYTHM_DATA;
				m_barNum += m_barOneUp;
				return;
			}

			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "Character/Other/" + mikeModelName;

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadMikeObject();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_RHYTHM_DATA;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// リズムゲームデータ読み込み
	/// </summary>
	private void RhythmDataCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "Stage/NewRhythmData/new_rhythm_data_" + (GameStateManager.g_LiveData.SongNo).ToString("D3") + "_" + (GameStateManager.g_LiveData.Difficulty).ToString("D2");

			// Chart data depends on song and difficulty: song 15 at difficulty 3 gives
			// "Stage/NewRhythmData/new_rhythm_data_015_03".
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadRhythmData();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_DEFAULT_DATA;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// デフォルトデータ読み込み
	/// </summary>
	private void DefaultDataCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "Stage/NewRhythmData/NewDefaultSetting";

			// The same default settings file is requested for every song.
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadDefaultData();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_KASHI_DATA;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// 歌詞データ読み込み
	/// </summary>
	private void KashiDataCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "Stage/KashiData/kashi_data_" + (GameStateManager.g_LiveData.SongNo).ToString("D3");

			// Lyrics are per song, e.g. song 15 gives "Stage/KashiData/kashi_data_015".
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadKashiData();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_CAMERA_DATA;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// カメラワークデータ読み込み
	/// </summary>
	private void CameraDataCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			//ライブ画面【共通】モーションタイプの取得
			//現状、000:全曲ダンス、001以降:固定モーション
			int nMotionType = GameStateManager.g_LiveData.motionType;

			// Only motion type 0 has song-specific camera work ("dcmr015_00" for song 15); every
			// other type shares "dcmrhanyou_00", in line with the shared motion clips.
			switch(nMotionType){
			//パターン０：全曲ダンス
			case 0:
				//読み取る絵ファイル/オブジェクト名.
				m_sObjectPath = "Stage/CameraData/dcmr" + (GameStateManager.g_LiveData.SongNo).ToString("D3") + "_00";
				break;
			//パターン1～3：蛙化け
			default:
				//読み取る絵ファイル/オブジェクト名.
				m_sObjectPath = "Stage/CameraData/dcmrhanyou_00";
				break;
			}

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadCameraData();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_FACE_TEXT;
			m_barNum += m_barOneUp;
		}
	}
	
	/// <summary>
	/// フェイスデータ読み込み
	/// </summary>
	private void FaceTextCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "Character/FaceTextData/Song" + (GameStateManager.g_LiveData.SongNo).ToString("D3") + "/song" + (GameStateManager.g_LiveData.SongNo).ToString("D3") + "_face_data_" + string.Format("{0:00}", m_element);

			// One expression file per slot, e.g. song 15 slot 2 gives
			// "Character/FaceTextData/Song015/song015_face_data_02", stored in faceTextDataList at
			// that slot.
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadFaceText();

			m_element++;
			m_barNum += m_barOneUp;

			if (CHARACTER_MAX <= m_element)
			{
				m_waitStep = E_LOADINGTYPE.e_INIT;

				m_step = E_STEP.e_AMBIENT;
			}
			else
			{
				m_waitStep = E_LOADINGTYPE.e_SET;
			}
		}
	}

	/// <summary>
	/// 環境光データ読み込み
	/// </summary>
	private void AmbientCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			//ライブ画面【共通】モーションタイプの取得
			//現状、000:全曲ダンス、001以降:固定モーション
			int nMotionType = GameStateManager.g_LiveData.motionType;

			// Motion type 0 picks a per-song ambient file such as "ambient_data_001_015" for song
			// 15; other types share "ambient_data_001_hanyou".
			switch(nMotionType){
			//パターン０：全曲ダンス
			case 0:
				//読み取る絵ファイル/オブジェクト名.
				m_sObjectPath = "Stage/AmbientData/ambient_data_001_" + (GameStateManager.g_LiveData.SongNo).ToString("D3");
				break;
			//パターン1～3：蛙化け
			default:
				//読み取る絵ファイル/オブジェクト名.
				m_sObjectPath = "Stage/AmbientData/ambient_data_001_hanyou";
				break;
			}

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadAmbient();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_RESULT_TEXTURE;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// リザルト画面背景データ読み込み
	/// </summary>
	private void ReslutTextureCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "UI/stage_bg/result_stage_BG_" + (GameStateManager.g_LiveData.StageNo).ToString("D3");

			// The result background follows the stage number, e.g. stage 2 gives
			// "UI/stage_bg/result_stage_BG_002".
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadResultBg();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_EVENT_ICON_BASE;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// イベントアイコン（台）テクスチャ読み込み
	/// </summary>
	private void EventIconBaseCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "UI/icon/Rhythm_icom_event_base";

			// The base and outline icon textures use fixed paths and load in two consecutive
			// steps.
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadIconBase();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_EVENT_ICON_OUTLINE;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// イベントアイコン（枠）テクスチャ読み込み
	/// </summary>
	private void EventIconOutlineCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = "UI/icon/Rhythm_icom_event_outline";

			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadIconOutline();

			m_waitStep = E_LOADINGTYPE.e_INIT;

			m_step = E_STEP.e_CHARA_ICON;
			m_barNum += m_barOneUp;
		}
	}

	/// <summary>
	/// キャラクターアイコンテクスチャ読み込み
	/// </summary>
	private void CharacterIconCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = CHARACTER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// 読み取る絵ファイル/オブジェクト名.
			m_sObjectPath = DataBase.GetCharacterFace(GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, m_element]);

			// The path comes from DataBase.GetCharacterFace for this slot's unit entry.
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			LoadCharacterIcon();

			m_element++;
			m_barNum += m_barOneUp;

			if (CHARACTER_MAX <= m_element)
			{
				m_waitStep = E_LOADINGTYPE.e_INIT;

				// The branch uses the feverCheck value FeverInit set in Start, which also decided
				// whether FEVER_MAX was added to m_downloadMax.
				if (true == GameStateManager.g_rhythmDefaultSetting.feverCheck)
				{
					m_step = E_STEP.e_FEVER_MODE;
				}
				else
				{
					m_step = E_STEP.e_END_WAIT;
				}
			}
			else
			{
				m_waitStep = E_LOADINGTYPE.e_SET;
			}
		}
	}

	/// <summary>
	/// フィーバーモード用アセットの読み込み
	/// </summary>
	private void FeverModeCase()
	{
		if (E_LOADINGTYPE.e_INIT == m_waitStep)
		{
			m_element = 0;
			m_elementMax = FEVER_MAX;
			m_waitStep = E_LOADINGTYPE.e_SET;
		}
		else if (E_LOADINGTYPE.e_SET == m_waitStep)
		{
			// m_element selects one of seven fever assets for the current song; the same index
			// later picks the destination field, so both switches must stay in step.
			switch (m_element)
			{
			//エフェクトテクスチャ
			case 0:
				m_sObjectPath = DataBase.GetFeverAtlas(GameStateManager.g_LiveData.SongNo);
				break;
			//アニメーション１
			case 1:
				m_sObjectPath = DataBase.GetFeverAnimation(GameStateManager.g_LiveData.SongNo, 1);
				break;
			//アニメーション２
			case 2:
				m_sObjectPath = DataBase.GetFeverAnimation(GameStateManager.g_LiveData.SongNo, 2);
				break;
			//アニメーション３
			case 3:
				m_sObjectPath = DataBase.GetFeverAnimation(GameStateManager.g_LiveData.SongNo, 3);
				break;
			//アニメーションイン
			case 4:
				m_sObjectPath = DataBase.GetFeverInAnimation(GameStateManager.g_LiveData.SongNo);
				break;
			//アニメーションアウト
			case 5:
				m_sObjectPath = DataBase.GetFeverOutAnimation(GameStateManager.g_LiveData.SongNo);
				break;
			//パーティクル
			case 6:
				m_sObjectPath = DataBase.GetFeverParticle(GameStateManager.g_LiveData.SongNo);
				break;
			}

			// 読み取る絵ファイル/オブジェクト名.
			AssetBundleCtrl.sInstance.requestAsset(m_sObjectPath, null);
			m_waitStep = E_LOADINGTYPE.e_LOADINGWAIT;
		}

		if (!AssetBundleCtrl.sInstance.isLoading(m_sObjectPath) && E_LOADINGTYPE.e_LOADINGWAIT == m_waitStep)
		{
			m_myObjects = AssetBundleCtrl.sInstance.getResource(m_sObjectPath);

			switch (m_element)
			{
			//エフェクトテクスチャ
			case 0:
				// Index 0 is cast to the type each field expects: GameObject for the atlas and the
				// particle, AnimationClip for the five animations; an asset of another type makes
				// the cast throw.
				g_liveModelData.feverAtlasObject = (GameObject)m_myObjects[0];
				break;
			//アニメーション１
			case 1:
				g_liveModelData.feverAnim01 = (AnimationClip)m_myObjects[0];
				break;
			//アニメーション２
			case 2:
				g_liveModelData.feverAnim02 = (AnimationClip)m_myObjects[0];
				break;
			//アニメーション３
			case 3:
				g_liveModelData.feverAnim03 = (AnimationClip)m_myObjects[0];
				break;
			//アニメーションIN
			case 4:
				g_liveModelData.feverAnimIn = (AnimationClip)m_myObjects[0];
				break;
			//アニメーションOUT
			case 5:
				g_liveModelData.feverAnimOut = (AnimationClip)m_myObjects[0];
				break;
			//パーティクル
			case 6:
				g_liveModelData.feverParticle = (GameObject)m_myObjects[0];
				break;
			}

			m_element++;
			m_barNum += m_barOneUp;

			// After the seventh fever asset the screen moves to the end pause.
			if (FEVER_MAX <= m_element)
			{
				m_waitStep = E_LOADINGTYPE.e_INIT;

				m_step = E_STEP.e_END_WAIT;
			}
			else
			{
				m_waitStep = E_LOADINGTYPE.e_SET;
			}
		}
	}

	/// <summary>
	/// LoadFace
	/// </summary>
	private void LoadFace()
	{
		// Expects the face request's resource array to hold the head object at 0, the eleven face
		// textures at 1 to 11 and the hair texture at 12; the face textures use 'as', so a
		// non-texture there gives null, while indices 0 and 12 use casts that throw.
		g_liveModelData.charcterGameObjects[m_element] = (GameObject)m_myObjects[0];
		for (int i = 0; i < 11; ++i)
		{
			g_liveModelData.charcterTextureList[m_element, i] = m_myObjects[i + 1] as Texture;
		}

		g_liveModelData.characterHearTexturelist[m_element] = (Texture)m_myObjects[12];
	}

	/// <summary>
	/// LoadHeadBodyFix
	/// </summary>
	private void LoadHeadBodyFix()
	{
		m_headBodyfixTextAsset = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// LoadBody
	/// </summary>
	private void LoadBody()
	{
		// Writes into slot m_element, which the caller advances afterwards.
		g_liveModelData.bodyGameObjects[m_element] = (GameObject)m_myObjects[0];
		g_liveModelData.bodyTextures[m_element] = (Texture)m_myObjects[1];
	}

	/// <summary>
	/// AcCharaFix
	/// </summary>
	private void AcCharaFix()
	{
		m_acCharaFixTextAsset = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// LoadAc
	/// </summary>
	private void LoadAc()
	{
		// Only slots with an accessory above 1 reach this, so the other slots keep null.
		g_liveModelData.acGameObjects[m_element] = (GameObject)m_myObjects[0];
		g_liveModelData.acTextures[m_element] = (Texture)m_myObjects[1];
	}

	/// <summary>
	/// LoadMotion
	/// </summary>
	private void LoadMotion()
	{
		g_liveModelData.charaAnimationClip[m_element] = (AnimationClip)m_myObjects[0];
	}

	/// <summary>
	/// LoadStage
	/// </summary>
	private void LoadStage()
	{
		g_liveModelData.stageObject = (GameObject)m_myObjects[0];
	}

	/// <summary>
	/// LoadStageLight
	/// </summary>
	private void LoadStageLight()
	{
		g_liveModelData.stageLightObject = (GameObject)m_myObjects[0];
	}

	/// <summary>
	/// LoadMikeObject
	/// </summary>
	private void LoadMikeObject()
	{
		// mikeObject is a single field shared by all members.
		g_liveModelData.mikeObject = (GameObject)m_myObjects[0];
	}

	/// <summary>
	/// LoadRhythmData
	/// </summary>
	private void LoadRhythmData()
	{
		// rhythmData, defaultData, kashiData, cameraData and ambientData each take the first
		// object of their bundle as a TextAsset.
		g_liveModelData.rhythmData = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// LoadDefaultData
	/// </summary>
	private void LoadDefaultData()
	{
		g_liveModelData.defaultData = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// StageData
	/// </summary>
	private void StageData()
	{
		m_stageTextAsset = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// StageSongData
	/// </summary>
	private void StageSongData()
	{
		m_stageSongTextAsset = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// LoadKashiData
	/// </summary>
	private void LoadKashiData()
	{
		g_liveModelData.kashiData = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// LoadCameraData
	/// </summary>
	private void LoadCameraData()
	{
		g_liveModelData.cameraData = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// LoadFaceText
	/// </summary>
	private void LoadFaceText()
	{
		g_liveModelData.faceTextDataList[m_element] = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// LoadAmbient
	/// </summary>
	private void LoadAmbient()
	{
		g_liveModelData.ambientData = (TextAsset)m_myObjects[0];
	}

	/// <summary>
	/// LoadResultBg
	/// </summary>
	private void LoadResultBg()
	{
		// The result background and the two event icon textures are each taken from index 0 as a
		// Texture.
		g_liveModelData.resultTexture = (Texture)m_myObjects[0];
	}

	/// <summary>
	/// LoadIconBase
	/// </summary>
	private void LoadIconBase()
	{
		g_liveModelData.eventIconBase = (Texture)m_myObjects[0];
	}

	/// <summary>
	/// LoadIconOutline
	/// </summary>
	private void LoadIconOutline()
	{
		g_liveModelData.eventIconOutline = (Texture)m_myObjects[0];
	}

	/// <summary>
	/// LoadCharacterIcon
	/// </summary>
	private void LoadCharacterIcon()
	{
		// One icon per slot, indexed by m_element.
		g_liveModelData.charaIconTexture[m_element] = (Texture)m_myObjects[0];
	}

	/// <summary>
	/// フィーバーモード対象曲の設定
	/// </summary>
	private void FeverInit()
	{
		// あるものは、再生可能
		GameStateManager.g_rhythmDefaultSetting.feverCheck = false;

		// feverCheck is cleared first, so a null kind list leaves fever disabled.
		if (null == GameStateManager.g_rhythmDefaultSetting.feverKindList)
		{
			return;
		}

		int listCount = GameStateManager.g_rhythmDefaultSetting.feverKindList.Length;

		for (int idx = 0; idx < listCount; ++idx)
		{
			for (int i = 0; i < CHARACTER_MAX; i++)
			{
				// Fever turns on when any of the six unit members has a kind listed in
				// feverKindList; further matches only set it true again.
				if (GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, i].kind == GameStateManager.g_rhythmDefaultSetting.feverKindList[idx])
				{
					GameStateManager.g_rhythmDefaultSetting.feverCheck = true;
				}
			}
		}
	}

	/// <summary>
	/// ステージ情報読み込み
	/// </summary>
	private void StageInfoRead()
	{
		TextAsset textAsset = m_stageTextAsset;
		string readData = textAsset.text;

		string col = null;
		int step = 0;
		bool StageNoPoint = false;

		int length = readData.Length;
		for (int i = 0; i < length; ++i)
		{
			char str = readData[i];

			if ('\r' == str)
			{
				continue;
			}
			else if (' ' == str || '\n' == str)
			{
				switch (step)
				{
				case 0:
					// ステージNo.と一致するかを確認
					if (int.Parse(col) == GameStateManager.g_LiveData.StageNo)
					{
						StageNoPoint = true;
					}

					col = null;
					break;
				case 1:
					if (StageNoPoint)
					{
						int.Parse(col);

						col = null;
						return;
					}
					break;
				}

				if (' ' == str)
				{
					step++;
				}
				else
				{
					step = 0;
				}

				continue;
			}

			col += str;
		}
	}

	/// <summary>
	/// 身体使用データ読み込み
	/// </summary>
	private void HeadBodyFixRead()
	{
		TextAsset textAsset = m_headBodyfixTextAsset;
		string readData = textAsset.text;

		string col = null;
		int step = 0;
		bool idPoint = false;
		int num = 0;
		int fixIdNum = 0;

		int length = readData.Length;
		for (int i = 0; i < length; ++i)
		{
			char str = readData[i];

			if ('\r' == str)
			{
				continue;
			}
			else if (' ' == str || '\n' == str)
			{
				switch (step)
				{
				case 0:
					// キャラ数分回す
					for (int j = 0; j < CHARACTER_MAX; j++)
					{
						if(GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, j].id == int.Parse(col))
						{
							idPoint = true;
							fixIdNum = j;
							break;
						}
					}
					col = null;
					break;
				case 1:
					col = null;
					break;
				case 2:
					if (idPoint)
					{
						idPoint = false;
					}
					col = null;
					break;
				}

				if (' ' == str)
				{
					step++;
				}
				else
				{
					step = 0;
				}

				continue;
			}

			col += str;
		}
	}

	/// <summary>
	/// アクセサリー情報読み込み
	/// </summary>
	private void AcCharaFixRead()
	{
		TextAsset textAsset = m_acCharaFixTextAsset;
		string readData = textAsset.text;

		string col = null;
		int step = 0;

		int num = 0;

		bool AccessoryPoint = true;
		int outputCount = 0;

		// キャラ数分回す
		for (int i = 0; i < CHARACTER_MAX; i++)
		{
			if (1 < GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, i].accessory)
			{
				outputCount++;
			}
		}

		if (0 == outputCount)
		{
			return;
		}

		int length = readData.Length;
		for (int i = 0; i < length; ++i)
		{
			char str = readData[i];

			if ('\r' == str)
			{
				continue;
			}
			else if (' ' == str || '\n' == str)
			{
				if (AccessoryPoint)
				{
					AccessoryPoint = false;
					step = int.Parse(col);
					num = 0;
					col = null;
				}
				else
				{
					num++;

					// キャラ数分回す
					for (int j = 0; j < CHARACTER_MAX; j++)
					{
						if (num == GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, j].accessory &&
							step == GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, j].id)
						{
							outputCount--;

							if (0 >= outputCount)
							{
								col = null;
								break;
							}
						}
					}
					col = null;

					if ('\n' == str)
					{
						AccessoryPoint = true;
					}
				}
			}
			else
			{
				col += str;
			}
		}
	}

	/// <summary>
	/// 楽曲に対するステージ情報読み込み
	/// </summary>
	private void StageSongInfoRead()
	{
		TextAsset textAsset = m_stageSongTextAsset;
		string readData = textAsset.text;

		string col = null;
		int step = 0;
		float posX = 0.0f;
		float posY = 0.0f;
		float posZ = 0.0f;
		bool songPoint = false;

		int num = 0;

		int length = readData.Length;
		for (int i = 0; i < length; ++i)
		{
			char str = readData[i];

			if ('\r' == str)
			{
				continue;
			}
			else if (' ' == str || '\n' == str)
			{
				switch (step)
				{
				case 0:
					// ステージNo.と一致するかを確認
					if (int.Parse(col) == GameStateManager.g_LiveData.SongNo)
					{
						songPoint = true;
					}

					col = null;
					break;
				case 1:
					posX = float.Parse(col, CultureInfo.InvariantCulture);
					col = null;
					break;
				case 2:
					posY = float.Parse(col, CultureInfo.InvariantCulture);
					col = null;
					break;
				case 3:
					posZ = float.Parse(col, CultureInfo.InvariantCulture);
					g_liveModelData.charaStartPos[num] = new Vector3(posX, posY, posZ);
					col = null;
					break;
				case 4:
					posX = float.Parse(col, CultureInfo.InvariantCulture);
					col = null;
					break;
				case 5:
					posY = float.Parse(col, CultureInfo.InvariantCulture);
					col = null;
					break;
				case 6:
					posZ = float.Parse(col, CultureInfo.InvariantCulture);
					g_liveModelData.charaStartRot[num] = new Vector3(posX, posY, posZ);
					col = null;
					break;
				case 7:
					col = null;
					break;
				case 8:
					g_liveModelData.mikeType = int.Parse(col);
					col = null;

					if (songPoint)
					{
						// キャラ数と一致したら、強制ループ脱出
						if ((g_liveModelData.charaStartPos.Length - 1) <= num)
						{
							return;
						}

						num++;
					}
					break;
				}

				if (' ' == str)
				{
					step++;
				}
				else
				{
					step = 0;
				}

				continue;
			}

			col += str;
		}
	}

	///	<summary>
	///	楽曲に対するステージ情報読み込み２
	///	従来の方・MasterCharacterのデータとのやりとりだったので、
	///	MasterStageをそのまま使うために寄せてきた関数
	///	</summary>
	private void StageSongInfoRead2()
	{
		// Copies each slot's start position (fTx, fTy, fTz) and rotation (fRx, fRy, fRz) from
		// g_LiveAssetInfo, which needs at least CHARACTER_MAX entries.
		for (int i = 0; i < CHARACTER_MAX; ++i)
		{
			g_liveModelData.charaStartPos[i] =
				new Vector3(
					GameStateManager.g_LiveAssetInfo[i].fTx,
					GameStateManager.g_LiveAssetInfo[i].fTy,
					GameStateManager.g_LiveAssetInfo[i].fTz
				);
			g_liveModelData.charaStartRot[i] =
				new Vector3(
					GameStateManager.g_LiveAssetInfo[i].fRx,
					GameStateManager.g_LiveAssetInfo[i].fRy,
					GameStateManager.g_LiveAssetInfo[i].fRz
				);
		}

		// The microphone type is taken from slot 0 only, as with the microphone model in
		// MikeObjectCase.
		g_liveModelData.mikeType = GameStateManager.g_LiveAssetInfo[0].iMType;	// g_selectedMemberが0前提
	}

	///	<summary>
	///	画面Inアニメーションの再生命令
	///	</summary>
	private void PlayInAnimation()
	{
		// A null array or null entries are skipped; each non-null entry must carry an
		// AnimationController.
		if( m_AnimationObj != null ){
			// アニメーションオブジェクト数の分だけ再生命令を実行
			for(int i=0; i<m_AnimationObj.Length; i++){
				if( m_AnimationObj[i] != null ){
					// Inアニメーションの再生命令
					m_AnimationObj[i].GetComponent<AnimationController>().PlayInAnimation();
				}
			}
		}
	}

	///	<summary>
	///	画面Outアニメーションの再生命令
	///	</summary>
	private void PlayOutAnimation()
	{
		if( m_AnimationObj != null ){
			// アニメーションオブジェクト数の分だけ再生命令を実行
			for(int i=0; i<m_AnimationObj.Length; i++){
				if( m_AnimationObj[i] != null ){
					// Outアニメーションの再生命令
					m_AnimationObj[i].GetComponent<AnimationController>().PlayOutAnimation();
				}
			}
		}
	}

	///	<summary>
	///	アニメーションの再生が終了したかどうか
	///	</summary>
	///	<return>再生終了フラグ</return>
	private bool IsCompleteAnimation()
	{
		// Returns true if the array is null or every non-null entry reports its animation ended;
		// the first entry still playing returns false.
		if( m_AnimationObj != null ){
			// アニメーションオブジェクト数の分だけ確認
			for(int i=0; i<m_AnimationObj.Length; i++){
				if( m_AnimationObj[i] != null ){
					// 現在再生中かどうかをチェック
					if(!m_AnimationObj[i].GetComponent<AnimationController>().IsAnimationEnd()){
						return false;
					}
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// BGの切り替え制御
	/// </summary>
	private void BGControl()
	{
		// A null name list disables both flick and timed switching.
		if(GameStateManager.g_loadingBgName == null){
			// バナー表示無し
			return;
		}

		// タッチチェック
		if(Input.touchCount > 0)
		{	// タッチ押下中
			// While a finger is down the hold time accumulates; the first frame stores the start
			// position from touch 0 and later frames keep updating the end position.
			m_bgTouchTime += Time.deltaTime;
			
			if(m_bgTouchStep == 0)
			{	// 押下開始時と終了位置判定
				m_bgTouchPos = Input.GetTouch(0).position;
				m_bgTouchStep = 1;
			}
			else
			{	// 終了位置
				m_bgTouchEndPos = Input.GetTouch(0).position;
			}
		}
		else
		{	// タッチ非押下中
			if(m_bgTouchStep != 0)
			{	// 直前に押下中
				// On release, a hold of at most m_bgFlickTouchTime (0.7 s) counts as a flick when
				// the horizontal movement is at least the vertical.
				if(m_bgTouchTime <= m_bgFlickTouchTime)
				{	// 早いタッチならフリックなので切り替え
					float touchX = m_bgTouchEndPos.x - m_bgTouchPos.x;
					float touchY = m_bgTouchEndPos.y - m_bgTouchPos.y;
					
					// 上下にフリックしていたら無視
					if(Mathf.Abs(touchY) <= Mathf.Abs(touchX))
					{	// 左判定
						// A rightward move of 20 or more goes back a banner and a leftward move of
						// 20 or more goes forward; start x 300 and end x 250 give touchX -50 and
						// call NextBG, while smaller moves change nothing.
						if(touchX >= m_bgFlickTouchX)
						{
							BuckBG();
						}
						// 右判定
						if(touchX <= -m_bgFlickTouchX)
						{
							NextBG();
						}
					}
				}
				// 押下中判定終了
				m_bgTouchTime = 0;
				// Touch state resets on the release frame; the timer does not advance while
				// touching or on that frame.
				m_bgTouchStep = 0;
			}
			else
			{
				// タイマーによるBG切り替え
				m_bgTime += Time.deltaTime;
				if(m_bgTime >= m_bgChangeTime)
				{
					// Subtracting keeps the overshoot, so a 5.02 s total leaves 0.02 s toward the
					// next switch; the index wraps to 0 past the last name.
					m_bgTime -= m_bgChangeTime;
					// BG切り替え
					m_bgNum++;
					if(m_bgNum >= GameStateManager.g_loadingBgName.Length)
					{
						m_bgNum = 0;
					}
					
					// Each timed switch adds another AttachAssetBundleTexture component for the
					// new name.
					gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
						m_bgObj.GetComponent<UITexture>(),
						GameStateManager.g_loadingBgName[m_bgNum],
						true
					);
				}
			}
			return;
		}
	}

	/// <summary>
	/// 次に表示するワクを設定.
	/// </summary>
	public void NextBG()
	{
		if(GameStateManager.g_loadingBgName != null){
			// BG切り替え
			m_bgNum++;
			// Wraps forward: with three names, index 2 becomes 0, then the new texture is attached
			// the same way as the timed switch.
			if(m_bgNum >= GameStateManager.g_loadingBgName.Length)
			{
				m_bgNum = 0;
			}
			
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
				m_bgObj.GetComponent<UITexture>(),
				GameStateManager.g_loadingBgName[m_bgNum],
				true
			);
		}
	}

	/// <summary>
	/// 前に表示したワクを設定.
	/// </summary>
	public void BuckBG()
	{
		if(GameStateManager.g_loadingBgName != null){
			// BG切り替え
			m_bgNum--;
			// Wraps backward: with three names, index 0 becomes 2, then the new texture is
			// attached the same way as in NextBG.
			if(m_bgNum < 0)
			{
				m_bgNum = GameStateManager.g_loadingBgName.Length - 1;
			}
			
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
				m_bgObj.GetComponent<UITexture>(),
				GameStateManager.g_loadingBgName[m_bgNum],
				true
			);
		}
	}

}

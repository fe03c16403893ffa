/*
 * Runs a screen where the player picks up to 20 owned characters from a paged, sortable list and
 * removes them in exchange for hearts and tickets. Update drives a step machine: it requests the
 * member list, then the per-character ticket and heart values, builds the list through
 * DoubleSortWindow, and then waits in WaitChoice. The button handlers only set flags, and the
 * current step acts on them on a later frame. Chosen characters sit in m_selectInfo, whose totals
 * feed m_heartNum, the confirm window, the heart-cap popup and the removal call, in that order.
 * Group change is polled from GroupChangeManager every frame.
 */
using UnityEngine;

/// <summary>
/// バイバイキャラ管理クラス
/// </summary>
public class ByeCharaManager : BaseManager
{
	[SerializeField] public GameObject m_baseScroll;				//スクロールボックス Inspector参照
	[SerializeField] public GameObject m_ScrollBar;					//スクロールバー Inspector参照
	[SerializeField] public GameObject m_charaListRoot;				//キャラ一覧オブジェクト Inspector参照
	[SerializeField] public GameObject m_charaGrid;					//キャラグリッドオブジェクト Inspector参照
	[SerializeField] public GameObject m_charaPanel;				//キャラパネル(非使用) Inspector参照
	[SerializeField] public GameObject m_charaPref;					//キャラプレハブ Inspector参照
	[SerializeField] public GameObject m_decideBuuton;				//やめさせるボタン Inspector参照
	[SerializeField] public GameObject m_returnButton;				//戻るボタン Inspector参照
	[SerializeField] public GameObject m_owakareWindowRoot;			//やめさせるウィンドウオブジェクト Inspector参照
	[SerializeField] public GameObject m_owakarePanel;				//やめさせるウィンドウ背景(非使用) Inspector参照
	[SerializeField] public GameObject m_owakareGrid;				//やめさせるウィンドウグリッド Inspector参照
	[SerializeField] public GameObject m_owakareItemPref;			//やめさせるアイテムプリハブ Inspector参照
	[SerializeField] public GameObject m_charaDeteil;				//キャラ詳細ウィンドウ Inspector参照
	/// <summary>
	/// One entry per owned character, at the same index as g_MyCharaData. An entry is marked
	/// isNoData when the character is locked, when it returns neither ticket nor heart, or when it
	/// lies past the current character count. It is passed by ref to SortStart and PageChange.
	/// </summary>
	SortUnitParameter[] m_baseFaceInfo;								//ソート済みの全キャラ情報
	/// <summary>
	/// Set only by PressDecide. While it is true, SelectFaceItem ignores taps. WaitChoice opens the
	/// confirm window only when it is true and m_choiceNum is nonzero. InitInput clears it.
	/// </summary>
	bool m_bdecideList;												//決定ボタン押下フラグ ※バイバイキャラ選考決定ボタン
	[SerializeField] public GameObject m_SortPoint;					//キャラ心0個数、チケット数、選択数表示オブジェクト Inspector参照
	[SerializeField] public GameObject m_sortWindow;				//ソートウィンドウ Inspector参照
	/// <summary>
	/// Set by PushSort. WaitChoice consumes it by opening the sort window.
	/// </summary>
	bool m_PushSort;												//ソートボタン押下フラグ
	[SerializeField] public GameObject m_SortButtonLabel1;			//左段ソートボタンラベル Inspector参照
	[SerializeField] public GameObject m_SortButtonLabel2;			//右段ソートボタンラベル Inspector参照

	[SerializeField] public GameObject m_groupChangeManager;		//組替機能オブジェクト Inspector参照
	[SerializeField] public GameObject m_groupChangeUIObj;			//組替えウィンドウ Inspector参照
	[SerializeField] public GameObject m_groupChangeButton;			//組替えボタン Inspector参照

	[SerializeField] public GameObject m_commonObj;					//Commonオブジェクト Inspector参照

	/// <summary>
	/// Set by LongTapFaceItem only while null, so the first long-press wins until InitInput clears
	/// it. WaitChoice then shows that character's details.
	/// </summary>
	GameObject m_choiceCharaObj;	//選択演算キャラオブジェクト
	/// <summary>
	/// Holds the count last passed to UpdateSyoukei. Together with m_bdecideList, it gates the
	/// confirm window.
	/// </summary>
	int m_choiceNum;				//選択数
	/// <summary>
	/// Fixed 20 slots. A slot is free when isNoData is true. The array length caps how many
	/// characters can be chosen and sets how many IDs go to the removal request and to the sort
	/// window's m_unitIndex.
	/// </summary>
	SortUnitParameter[] m_selectInfo = new SortUnitParameter[20];	//20人分の選択キャラデータ
	/// <summary>
	/// Confirm-window items, stored at the same slot index as m_selectInfo, so the next
	/// CreateOwakareWindow can destroy them before rebuilding.
	/// </summary>
	GameObject[] m_owakareObjects = new GameObject[20];				//やめさせるアイテムオブジェクト
	/// <summary>
	/// The value -1 means no answer yet. OwakarePressYes sets it to 1 and OwakarePressNo sets it to
	/// 0. WaitConfirm reads it and resets it to -1 on the yes path.
	/// </summary>
	int m_owakareYesNo = -1;		//やめさせるキャラ確認ウィンドウボタン押下 ※押したら「-1」
	/// <summary>
	/// Heart total of the current selection, written by UpdateSyoukei and CreateOwakareWindow.
	/// WaitConfirm adds it to g_heartNum to test against g_heartMaxNum.
	/// </summary>
	int m_heartNum;					//やめさせ時、獲得予定心の値
	/// <summary>
	/// Each element needs an AnimationController. ChangeScene starts their out animations, and
	/// eOUT_ANIMATION_WAIT loads the next scene only when every one has ended.
	/// </summary>
	[SerializeField] public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;

	public AnimationController m_PanelAnimObj;
	public AnimationController m_ButtonAnimObj;
	/// <summary>
	/// Makes the panel and button in-animations play only on the first list build, not on rebuilds
	/// after a removal or a group change.
	/// </summary>
	bool m_firstAnim = false;

	/// <summary>
	/// Set by PressNext and PressPrev, handled in WaitChoice through PageChange with +1 or -1, and
	/// cleared by InitInput.
	/// </summary>
	bool m_pushNext;												//ページ送りボタン押下 : 進む
	bool m_pushPrev;												//ページ送りボタン押下 : 戻る

	[SerializeField] public GameObject m_prevButton;				//前ページに進むボタンオブジェクト Inspector参照
	[SerializeField] public GameObject m_nextButton;				//次ページに進むボタンオブジェクト Inspector参照
	[SerializeField] public GameObject m_pageLabel;					//総ページ数、現在ページ数を表示するオブジェクト Inspector参照

	//バイバイキャラステップ
	private enum ByeCharaStep
	{
		enGetGroupChangeNW,
		enWaitGroupChangeNW,

		Init,							//初期化
		WaitGetList,					//メンバー一覧取得待機
		WaitGetTicketList,				//経験値の返却情報取得待機
		WaitTutorial,					//チュートリアル待ち
		WaitGroupChangeCheck,			//組替機能確認
		WaitGroupChangeCheckWait,		//組替機能確認待機
		WaitChoice,						//キャラ一覧表示中・キャラ選択中
		WaitConfirm,					//確認ウィンドウ表示中
		WaitPopUp,						//ポップアップ表示中
		WaitOwakareAPI,					//バイバイAPIコール待機
		WaitOwakareMessage,				//バイバイ完了結果表示中
		WaitSort,						//ソートウィンドウ表示中
		WaitNewOff,						//New状態解除待機中
		WaitDeteil,						//キャラ詳細ウィンドウ表示中
		eOUT_ANIMATION_WAIT,
		GroupSelectWait,
		GroupChangeWait,
	};

	/// <summary>
	/// Starts at Init, so the first Update requests the member list. The two group-change network
	/// steps above it lead back to Init when entered.
	/// </summary>
	ByeCharaStep m_step = ByeCharaStep.Init;

	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake ()
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		//画面上段テキストセット
		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText (0, 163));
		//前画面下段テキストセット
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText (0, 213));

		//ソート文章をセット
		UpdateSyoukei (0);

		//ソートウィンドウ初期化
		m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting( SortSceneType.eByeChara );
		// The two sort-button labels are handed to the sort window here, and again in WaitSort
		// after every sort, so their text follows the current sort and filter settings.
		m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText( m_SortButtonLabel1.GetComponent<UILabel>() );
		m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText( m_SortButtonLabel2.GetComponent<UILabel>() );
		//ページオブジェクト初期化
		m_sortWindow.GetComponent<DoubleSortWindow>().PageObjInit( m_prevButton, m_nextButton, m_pageLabel );
		//ソートウィンドウプレハブ初期化
		m_sortWindow.GetComponent<DoubleSortWindow>().SetIconPrefab( m_charaPref, this.gameObject, m_baseScroll.GetComponent<UIDraggablePanel>() );
		//Common初期化
		m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);

		//画面を描画しない
		m_charaListRoot.SetActive ( false );
	}
	/// <summary>
	/// 初期化処理
	/// </summary>
	private void InitInput()
	{
		// Clears every input flag so that a press made while another step was active does not fire
		// once WaitChoice resumes. It leaves m_selectInfo and the button states alone.
		m_PushSort = false;				//ソートボタン押下フラグ
		m_bdecideList = false;			//バイバイキャラ決定ボタン押下フラグ
		m_owakareYesNo = -1;			//確認ウィンドウYes/No ※押したら「1」か「0」
		m_choiceCharaObj = null;		//選択中演算キャラ
		m_pushNext = false;				//次ページへのページ送りボタン押下フラグ
		m_pushPrev = false;				//前ページへのページ送りボタン押下フラグ
	}

	/// <summary>
	/// 廃棄時を処理
	/// </summary>
	void OnDestroy()
	{
		//モデルデータを破棄
		AssetBundleCtrl.sInstance.UnloadModelData();
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
	{
		//GroupChangeManagerから現在のステップを取得
		GROUP_CHANGE_STEP eGroupStep = m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep();

		//グループチェンジボタンの表示切替
		if( GameStateManager.g_DispChangeGroupBtn == true )
		{
			// Only when g_DispChangeGroupBtn is set: the group change button is hidden while group
			// selection is open and shown in every other step.
			if( m_step == ByeCharaStep.GroupSelectWait )
			{
				m_groupChangeButton.SetActive( false );
			}
			else
			{
				m_groupChangeButton.SetActive( true );
			}
		}

		// Exactly one step runs per frame. Steps named Wait poll a manager or a flag, and they
		// move on only when the awaited result is present.
		switch(m_step)
		{
		// Requests the first group change access, then waits for it to end before falling through
		// to the normal Init sequence.
		case ByeCharaStep.enGetGroupChangeNW:
			GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
			m_step = ByeCharaStep.enWaitGroupChangeNW;
			break;
		case ByeCharaStep.enWaitGroupChangeNW:
			//通信中か?
			if( GroupChange_NW_Manager.GetInst().IsAccessEnd() )
			{
				m_step = ByeCharaStep.Init;
			}
			break;
		// The decide button stays disabled until SelectFaceItem records at least one selection and
		// re-enables it.
		case ByeCharaStep.Init:										//初期化
			Lesson_NW_Manager.GetInst().RequestMemberList();		//メンバー一覧申請
			m_step = ByeCharaStep.WaitGetList;						//メンバー一覧申請待機へステップを進める
			m_decideBuuton.GetComponent<UIButton> ().isEnabled = false;					//決定ボタンを無効
			m_decideBuuton.GetComponent<BoxCollider> ().enabled = false;				//決定ボタンを無効
			//キャラリストソート初期化
			m_sortWindow.GetComponent<DoubleSortWindow>().CreateCharaSortItems();
			break;
		case ByeCharaStep.WaitGetList:				//メンバー一覧申請待機
			// Ticket info is requested only after the member list ends. CreateMemberItem pairs
			// g_MyCharaData[count] with the ticket entry at the same index, so both must be
			// current.
			if(Lesson_NW_Manager.GetInst().IsAccessEnd() == true)
			{
				ByeChara_NW_Manager.GetInst().GetCharaTicketInfoAPI();
					
				//次のステップへ
				m_step = ByeCharaStep.WaitGetTicketList;
			}
			break;
		case ByeCharaStep.WaitGetTicketList:								//経験値の返却情報取得待機
			// With both lists in, it builds the icons, shows the list, and either waits for
			// choices or starts the tutorial.
			if (ByeChara_NW_Manager.GetInst ().IsAccessEnd () == true) {
				//アイテムリスト作成
				CreateMemberItem ();
				
				m_step = ByeCharaStep.WaitChoice;								//次ステップへ

				//画面を描画
				m_charaListRoot.SetActive ( true );
				
				//1回目ならアニメーション有
				if (m_firstAnim == false)
				{
					m_PanelAnimObj.PlayInAnimation();
					m_ButtonAnimObj.PlayInAnimation();
					m_firstAnim = true;
				}
				
				m_choiceCharaObj = null;
				
				//2回目以降ならチュートリアル無し
				if (PlayerPrefs.HasKey("BYECHARA")) {
					m_step = ByeCharaStep.WaitChoice;
					break;
				}
				//チュートリアル開始
				TutorialManager.Instance.StartTutorial( eTUTORIAL_STEP.OWAKARE, null);
				PlayerPrefs.SetInt("BYECHARA", 1);
				m_step = ByeCharaStep.WaitTutorial;
			}
			break;
		case ByeCharaStep.WaitTutorial:				//チュートリアル待ち
			// The tutorial counts as finished once the popup manager reports any return value of 0
			// or more.
			if( PopUpManager.Instance.m_returnData >= 0 ) {
				m_step = ByeCharaStep.WaitChoice;
			}
			break;
		case ByeCharaStep.WaitChoice:								//キャラ一覧表示中・キャラ選択中
			// Branch order sets priority. A group change result comes first, then decide,
			// long-press, sort, next page and previous page. Only one branch runs per frame, and
			// the flags of the branches not taken stay set.
			if(eGroupStep == GROUP_CHANGE_STEP.eRES_SCENE_WAIT)		//グループチェンジ実行？
			{
				//退場アニメーション
				m_groupChangeManager.GetComponent<GroupChangeManager>().OutWipeAnim( GameStateManager.g_selectedGroup );

				m_step = ByeCharaStep.GroupChangeWait;
			}
			else if( m_choiceNum != 0 && m_bdecideList == true ){	//選択数 ＞ 0 ＆ 決定押下
				//やめさせる確認ウィンドウ表示
				m_owakareWindowRoot.SetActive(true);
				//ウィンドウにアイテムを生成
				CreateOwakareWindow();
				// Decide and return stay disabled while confirming. They are enabled again only
				// when the player answers no, in WaitConfirm or in WaitPopUp.
				m_step = ByeCharaStep.WaitConfirm;					//次ステップへ
				//決定・戻るボタン無効
				m_decideBuuton.GetComponent<UIButton> ().isEnabled = false;				//決定ボタンを無効
				m_decideBuuton.GetComponent<BoxCollider> ().enabled = false;			//決定ボタンを無効
				m_returnButton.GetComponent<UIButton> ().isEnabled = false;				//戻るボタンを無効
				m_returnButton.GetComponent<BoxCollider> ().enabled = false;			//戻るボタンを無効
			}else if( m_choiceCharaObj != null ){						//長押し選択キャラ?
				//確認ウィンドウを戻す
				UnitParameter unitParam = m_choiceCharaObj.GetComponent<LessonFaceItem>().GetParam();				//選択キャラステータス取得

				//New状態
				if(unitParam.isNew == true )
				{
					// Besides the API call, every m_baseFaceInfo entry with the same originalId
					// has its New flag cleared, so a later sort or page change does not bring the
					// mark back. The detail window waits in WaitNewOff until the call ends.
					ProtectChara_NW_Manager.GetInst().OffNewAPI( unitParam.originalId );
					
					//All用データ
					for (int i = 0; i < m_baseFaceInfo.Length; i++)
					{
						if( unitParam.originalId == m_baseFaceInfo[i].Parameter.originalId )
						{
							m_baseFaceInfo[i].Parameter.isNew = false;
						}
					}
					
					//New解除
					m_choiceCharaObj.GetComponent<LessonFaceItem>().OffNew();
					m_step = ByeCharaStep.WaitNewOff;	//次ステップへ

				}
				else
				{
					//キャラ詳細ウィンドウ表示
					m_charaDeteil.SetActive(true);
					//キャラ詳細ウィンドウにアイテム生成
					m_charaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(unitParam);
					// The list is hidden while details show. WaitDeteil restores it when the
					// detail window deactivates itself.
					m_step = ByeCharaStep.WaitDeteil;
					//キャラ一覧を隠す
					m_charaListRoot.SetActive(false);
				}
			}else if(m_PushSort == true){
				//ソートウィンドウ表示
				m_sortWindow.SetActive(true);
				m_sortWindow.GetComponent<DoubleSortWindow>().OpenSortWindow();
				m_step = ByeCharaStep.WaitSort;		//次ステップへ
			}else if(m_pushNext == true){//ページ送り ※次へ
				//アイコン入れ替え
				m_sortWindow.GetComponent<DoubleSortWindow>().PageChange( +1, ref m_baseFaceInfo, m_baseScroll, m_charaGrid, m_prevButton, m_nextButton, m_pageLabel );
				//各種変数初期化
				InitInput();
				//モデルデータを破棄 ※キャラを選択したときに消えているので再度破棄。
				AssetBundleCtrl.sInstance.UnloadModelData ();
			}else if(m_pushPrev == true){//ページ送り ※前へ
				//アイコン入れ替え
				m_sortWindow.GetComponent<DoubleSortWindow>().PageChange( -1, ref m_baseFaceInfo, m_baseScroll, m_charaGrid, m_prevButton, m_nextButton, m_pageLabel );
				//各種変数初期化
				InitInput();
				//モデルデータを破棄 ※キャラを選択したときに消えているので再度破棄。
				AssetBundleCtrl.sInstance.UnloadModelData ();
			}
			break;
		case ByeCharaStep.WaitConfirm:						//確認ウィンドウ表示中
			// Yes path. With g_heartNum 90, m_heartNum 30 and g_heartMaxNum 100, the popup reports
			// an overflow of 20. In WaitPopUp a return of 1 still proceeds to removal and 0
			// cancels. Otherwise the API is called at once.
			if(m_owakareYesNo == 1){	//「はい」のとき
				//やめさせる確認ウィンドウ非表示
				PopUpManager.Instance.DestroyPopUpBG();
				//心が上限をオーバーしているかをチェック
				if((GameStateManager.g_heartNum +  m_heartNum) > GameStateManager.g_heartMaxNum ){
					//閉じる専用のポップアップを作る
					PopUpManager.Instance.Create( 0 , -1 , false );
					//ラベルをセット
					PopUpManager.Instance.ChangeLabel( string.Format( SystemGlobalText.Instance.GetText(0,322) , ( ( GameStateManager.g_heartNum +  m_heartNum) - GameStateManager.g_heartMaxNum ).ToString() ) );
					// The confirm window is closed either way. A later cancel returns to
					// WaitChoice with the selection kept.
					m_step = ByeCharaStep.WaitPopUp;												//次ステップへ
					m_owakareWindowRoot.SetActive(false);	//確認ウィンドウを消す

					//ボタンで戻ってきたときに使う
					m_owakareYesNo = -1;
				}else{
					m_owakareWindowRoot.SetActive(false);	//確認ウィンドウを消す
					//バイバイAPIコール待機へ
					m_step = ByeCharaStep.WaitOwakareAPI;
					// The answer is reset before the call so that a stale 1 cannot re-trigger once
					// the step machine returns here.
					m_owakareYesNo = -1;
					CallByeCharaAPI();
				}
			}else if(m_owakareYesNo == 0){	//「いいえ」を選んだとき
				// No path. It restores the list state and buttons and keeps the current selection.
				m_owakareWindowRoot.SetActive(false);	//確認ウィンドウを消す
				//やめさせる確認ウィンドウ非表示
				PopUpManager.Instance.DestroyPopUpBG();
				m_step = ByeCharaStep.WaitChoice;									//次ステップへ
				InitInput();		//変数初期化
				//決定・戻るボタン有効化
				m_decideBuuton.GetComponent<UIButton> ().isEnabled = true;					//決定ボタンを有効
				m_decideBuuton.GetComponent<BoxCollider> ().enabled = true;				//決定ボタンを有効
				m_returnButton.GetComponent<UIButton> ().isEnabled = true;					//戻るボタンを有効
				m_returnButton.GetComponent<BoxCollider> ().enabled = true;				//戻るボタンを有効
			}
			break;
		case ByeCharaStep.WaitPopUp:						//ポップアップ表示中
			// Only 1 or 0 move on. Any other return value keeps this step waiting.
			if(PopUpManager.Instance.m_returnData == 1)	//ポップアップで1が返ってきた 現在は、はいしかない
				{
					m_owakareWindowRoot.SetActive(false);									//確認ウィンドウを消す
					PopUpManager.Instance.DestroyPopUpBG();													//確認ウィンドウ非表示
					m_step = ByeCharaStep.WaitOwakareAPI;									//次ステップへ
					
					m_owakareYesNo = -1;					//初期化
					CallByeCharaAPI();						//バイバイキャラAPIをコール
				}else if(PopUpManager.Instance.m_returnData == 0){	//いいえを選んだ
					m_step = ByeCharaStep.WaitChoice;									//次ステップへ
					InitInput();			//変数初期化
					//決定・戻るボタン有効化
					m_decideBuuton.GetComponent<UIButton> ().isEnabled = true;					//決定ボタンを有効
					m_decideBuuton.GetComponent<BoxCollider> ().enabled = true;				//決定ボタンを有効
					m_returnButton.GetComponent<UIButton> ().isEnabled = true;					//戻るボタンを有効
					m_returnButton.GetComponent<BoxCollider> ().enabled = true;				//戻るボタンを有効
				}
			break;
		case ByeCharaStep.WaitOwakareAPI:						//バイバイAPIコール待機
			// Once the removal call ends, a close-only popup is shown. This step does not read the
			// reward returned by the call.
			if(ByeChara_NW_Manager.GetInst().IsAccessEnd())		//API終了していて
			{
				//SE再生
				SoundManager.Instance.PlaySE(AudioCueType.SE_GROUP);
				//バイバイキャラ完了ポップアップオープン
				PopUpManager.Instance.Create( 0 , -1 , false );
				PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(0,457) );
				PopUpManager.Instance.ChangeButtonType( 2 );	//閉じるボタンのみ表示
				//バイバイキャラ完了結果表示中へ
				m_step = ByeCharaStep.WaitOwakareMessage;
			}
			break;
		case ByeCharaStep.WaitOwakareMessage:						//バイバイ完了結果表示中
			// After the popup closes, the whole list is reloaded from the member list onward, all
			// 20 slots are cleared, and the totals display is zeroed. Decide stays disabled
			// because nothing is selected.
			if(PopUpManager.Instance.m_returnData != -1)			//何かを押した ※復帰感上「-1」から変化したら
			{
				//確認ウィンドウを戻す
				InitInput();			//変数初期化
				Lesson_NW_Manager.GetInst().RequestMemberList();		//メンバー一覧申請
				m_step = ByeCharaStep.WaitGetList;						//メンバー一覧申請待機へステップを進める
				m_decideBuuton.GetComponent<UIButton> ().isEnabled = false;					//決定ボタンを無効
				m_decideBuuton.GetComponent<BoxCollider> ().enabled = false;				//決定ボタンを無効
				m_returnButton.GetComponent<UIButton> ().isEnabled = true;					//戻るボタンを有効
				m_returnButton.GetComponent<BoxCollider> ().enabled = true;				//戻るボタンを有効

				//選択中演算キャラ配列をリセット
				for (int i = 0; i < m_selectInfo.Length; i++)
				{
					m_selectInfo[i].Reset();
				}

				//ソート文章書き換え
				UpdateSyoukei(0);
			}
			break;
		case ByeCharaStep.WaitSort:
			// The sort window hides itself when closed, and that triggers the re-sort. It also
			// resets input and unloads model data.
			if(m_sortWindow.activeSelf == false){	//ソートウィンドウが消えたら
				//キャラアイコンを並び替える
				m_sortWindow.GetComponent<DoubleSortWindow>().SortStart( ref m_baseFaceInfo, m_baseScroll, m_charaGrid, m_prevButton, m_nextButton, m_pageLabel );//ソートで表示を変更
				//ボタンのラベルを変更
				m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText( m_SortButtonLabel1.GetComponent<UILabel>() );
				m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText( m_SortButtonLabel2.GetComponent<UILabel>() );

				m_step = ByeCharaStep.WaitChoice;					//次ステップへ
				InitInput();			//変数初期化
				//モデルデータを破棄 ※キャラを選択したときに消えているので再度破棄。
				AssetBundleCtrl.sInstance.UnloadModelData ();
			}
			break;
		case ByeCharaStep.WaitNewOff:	//New状態解除待機中
			// The detail window opens only after OffNewAPI ends, using the character stored by the
			// long-press.
			if(ProtectChara_NW_Manager.GetInst().IsAccessEnd()){	//Newオフ処理が終わったら
				//キャラ詳細ウィンドウ表示
				UnitParameter unitParam = m_choiceCharaObj.GetComponent<LessonFaceItem>().GetParam();
				m_charaDeteil.SetActive(true);
				//キャラ詳細ウィンドウにアイテム生成
				m_charaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(unitParam);
				m_step = ByeCharaStep.WaitDeteil;
				//キャラ一覧を隠す
				m_charaListRoot.SetActive(false);
			}
			break;
		case ByeCharaStep.WaitDeteil:	//キャラ詳細ウィンドウ表示中
			// The detail window deactivates itself, or PressReturn deactivates it. The list is
			// then shown again and input reset.
			if(m_charaDeteil.activeSelf == false){
				//詳細ウィンドウを隠す
				m_charaDeteil.SetActive(false);
				//キャラ一覧を表示
				m_charaListRoot.SetActive(true);
				m_step = ByeCharaStep.WaitChoice;	//次ステップへ
				InitInput();		//変数初期化
			}
			break;
		case ByeCharaStep.eOUT_ANIMATION_WAIT:
			bool isAnimEnd = true;
			foreach(var animObj in m_outAnimObjects)
			{
				// Stops at the first animation still playing, and checks again next frame.
				if(animObj.GetComponent<AnimationController>().IsAnimationEnd() == false)
				{
					isAnimEnd = false;
					break;
				}
			}
			
			//全オブジェクトのアニメーション再生が終了したら
			if(isAnimEnd)
			{
				//シーン変更
				GameStateManager.LoadLevel(m_nextSceneName,false);
			}
			break;
		case ByeCharaStep.GroupSelectWait:	//組替え選択中
			// Group selection may move on to the group change itself or be ended, and each case
			// has its own step.
			if(eGroupStep == GROUP_CHANGE_STEP.eIN_ANIMATION_WAIT)		//退場待機中？
			{
				//組替機能中へ
				m_step = ByeCharaStep.GroupChangeWait;
			}
			else if ( eGroupStep == GROUP_CHANGE_STEP.eEND )
			{
				m_step = ByeCharaStep.WaitChoice;
				//組替えを閉じる
				m_commonObj.GetComponent<Common>().m_homeButtonObj.SetActive(true);
				m_commonObj.GetComponent<Common>().m_decideButtonObj.SetActive(true);
				m_commonObj.GetComponent<Common>().CloseGroupChangeSelect();
			}
			break;
		case ByeCharaStep.GroupChangeWait:	//組替え中
			// A finished data change rebuilds the list through ReloadByeCharaList, which sets the
			// step back to Init. If the manager object is deactivated instead, the group UI is
			// closed and choosing resumes.
			if(eGroupStep == GROUP_CHANGE_STEP.eRES_SCENE_WAIT )		//データ変更完了待機中？
			{
				//リスト再読込
				ReloadByeCharaList();
			}
			else if( m_groupChangeManager.activeSelf == false )			//組替え終了？
			{
				m_step = ByeCharaStep.WaitChoice;
				//組替えを閉じる
				m_commonObj.GetComponent<Common>().m_homeButtonObj.SetActive(true);
				m_commonObj.GetComponent<Common>().m_decideButtonObj.SetActive(true);
				m_commonObj.GetComponent<Common>().CloseGroupChangeSelect();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// バイバイキャラAPIをコールする
	/// </summary>
	void CallByeCharaAPI()
	{
		// One entry per slot, with -1 for empty slots, keeping slot order. For example, slots 0
		// and 2 holding IDs 15 and 42 give [15, -1, 42, -1, …] with 20 entries.
		int[] mCharaIDList = new int[m_selectInfo.Length];
		for(int i = 0; i < m_selectInfo.Length; i++){
			if(m_selectInfo[i].isNoData == false){
				UnitParameter param = m_selectInfo[i].Parameter;
				mCharaIDList[i] = param.originalId;//キャラクターのIDを格納
			}else{
				mCharaIDList[i] = -1;
			}
		}
		ByeChara_NW_Manager.GetInst().ByeCharaAPI(mCharaIDList);
	}

	/// <summary>
	/// キャラ選択配置
	/// </summary>
	/// <param name="obj">キャラオブジェクト</param>
	public void SelectFaceItem(GameObject obj){
		// Taps count only while choosing. Once decide is pressed, the selection is frozen until
		// InitInput clears the flag.
		if (m_step != ByeCharaStep.WaitChoice) {
			return;
		}

		//決定押している状態にするとほかのカードを選択できない。
		if(m_bdecideList == false){
			//すでにチェックが入っているか？
			int num = 0;//選択数

			// A checked tile is unchecked. Each slot whose originalId matches is cleared, and the
			// remaining filled slots are counted for the totals and for the decide button.
			if(obj.GetComponent<LessonFaceItem>().check){
				//入っていた場合は押して解除する

				obj.GetComponent<LessonFaceItem>().ChangeState(false);
				for(int i = 0; i < m_selectInfo.Length; i++){
					if(m_selectInfo[i].Parameter.originalId == obj.GetComponent<LessonFaceItem>().GetParam().originalId){//すでに配列にいたならば配列から削除
						m_selectInfo[i].Reset();
					}
					if(m_selectInfo[i].isNoData == false){
						num++;
					}
				}
				UpdateSyoukei(num);//ソート情報をアップデートするときに必ず呼ぶ

				if(num == 0){//選択数ゼロの際決定ボタンを無効にする
					m_decideBuuton.GetComponent<UIButton> ().isEnabled = false;
					m_decideBuuton.GetComponent<BoxCollider> ().enabled = false;
				}
				SetSelectMember();
				return;
			}

			// Otherwise the first free slot takes the character, and every filled slot is counted.
			// When all 20 are full, nothing is inserted, the tile stays unchecked, and num stays
			// 20.
			bool isInsert = false;
			for(int i = 0; i < m_selectInfo.Length; i++){
				//配列が埋まっていたら数だけ数える
				if(m_selectInfo[i].isNoData == false){
					num++;
					continue;
				}

				//空きがあったら一度だけ代入する。空き枠が複数ないと動かない
				if(!isInsert){
					m_selectInfo[i].Parameter = obj.GetComponent<LessonFaceItem>().GetParam();
					m_selectInfo[i].isNoData = false;
					m_selectInfo[i].heart = obj.GetComponent<LessonFaceItem>().heartNum;
					m_selectInfo[i].ticket = obj.GetComponent<LessonFaceItem>().ticketNum;
					obj.GetComponent<LessonFaceItem>().ChangeState(true);
					num++;
					isInsert = true;
				}
			}
			UpdateSyoukei(num);//ソート情報をアップデートするときに必ず呼ぶ

			if(num != 0){//選択数ゼロでない場合は決定を有効にする
				m_decideBuuton.GetComponent<UIButton> ().isEnabled = true;
				m_decideBuuton.GetComponent<BoxCollider> ().enabled = true;
			}
			// The sort window's m_unitIndex is refreshed after every change, so redrawn icons keep
			// their check state.
			SetSelectMember();
		}
	}



	/// <summary>
	/// スクロールボックス内にキャラクター配置
	/// </summary>
	public void CreateMemberItem(){

		// Every slot is cleared and m_unitIndex is refilled with -1, so a rebuilt list starts with
		// nothing selected.
		m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex = new int[m_selectInfo.Length];
		for(int i = 0; i < m_selectInfo.Length; i++){	//選択演算情報を初期化
			m_selectInfo[i].Reset();
			m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex[i] = -1;

		}

		// The array only grows. If the character count shrinks, the extra entries stay and are
		// marked isNoData by the first test below.
		if ( m_baseFaceInfo == null || m_baseFaceInfo.Length < GameStateManager.g_MyCharaData.Length )
		{
			//生成個数を算出
			m_baseFaceInfo = new SortUnitParameter[GameStateManager.g_MyCharaData.Length];
		}

		for (int count = 0; count < m_baseFaceInfo.Length; ++count)
		{
			// An entry is blank when it is past the owned characters, when it returns no ticket
			// and no heart, or when the character is locked.
			bool isNoData =
				(GameStateManager.g_MyCharaData.Length <= count)
				|| (ByeChara_NW_Manager.GetInst().GetCharaTicketInfoList()[count].m_ticket == 0
				&& ByeChara_NW_Manager.GetInst().GetCharaTicketInfoList()[count].m_heart == 0)
				|| GameStateManager.g_MyCharaData[count].isLock;

			if(!isNoData){
				//全キャラ情報
				m_baseFaceInfo[count].Reset();	//初期化
				m_baseFaceInfo[count].Parameter = GameStateManager.g_MyCharaData[count];
				m_baseFaceInfo[count].isNoData = false;													//データ有り？ ※データがない場合の空白埋め用
				
				//その他情報
				m_baseFaceInfo[count].heart = ByeChara_NW_Manager.GetInst().GetCharaTicketInfoList()[count].m_heart;			//心 ※返却予定の値
				m_baseFaceInfo[count].ticket = ByeChara_NW_Manager.GetInst().GetCharaTicketInfoList()[count].m_ticket;		//チケット ※返却予定の値
			}else{
				//アイテムが余っていたらデータ無し情報に更書する
				m_baseFaceInfo[count].Reset();
				m_baseFaceInfo[count].isNoData = true;
			}
		}

		//ここでソートを行っている ※1回目はいかなるソート状態であっても現在保有キャラ順でソートする
		m_sortWindow.GetComponent<DoubleSortWindow>().SortStart( ref m_baseFaceInfo, m_baseScroll, m_charaGrid, m_prevButton, m_nextButton, m_pageLabel );
	}

	/// <summary>
	/// ソート情報更新
	/// </summary>
	/// <param name="num">選択数</param>
	public void UpdateSyoukei(int num){
		//受け渡される値を変数に入れているのは間違えると動かないから
		int owakareTicket = 0;	//チケット ※返却予定の値
		int owakareHeart = 0;	//心 ※返却予定の値
		// The count is stored as given, but the totals come from the filled slots. For example,
		// slots with ticket 3 and heart 5 plus ticket 1 and heart 0 show heart 5 and ticket 4, and
		// m_heartNum becomes 5.
		m_choiceNum = num;
		for(int i = 0; i < m_selectInfo.Length; i++){
			if(m_selectInfo[i].isNoData == false){//本当に保持しているか(保持していないデータが入るため)
				owakareTicket += m_selectInfo[i].ticket;
				owakareHeart += m_selectInfo[i].heart;
			}
		}
		// The slot capacity of 20 is passed along with the count, for display.
		m_SortPoint.GetComponent<CharaSortPoint>().SetParamDispAll(owakareHeart, owakareTicket, num, m_selectInfo.Length);
		
		m_heartNum = owakareHeart;
	}

	/// <summary>
	/// やめさせる確認ウィンドウにアイテム生成
	/// </summary>
	public void CreateOwakareWindow(){
		//フェードBGをオープン
		PopUpManager.Instance.CreatePopUpBG ();
		
		//ウィンドウにアイテムを生成
		//前のアイテムがまだ存在していたら消去する
		for(int i = 0; i < m_owakareObjects.Length; i++)
		{
			// Items left from an earlier confirmation are destroyed first, so repeated openings
			// don't stack.
			if (m_owakareObjects[i] != null)
			{
				Destroy(m_owakareObjects[i]);
				m_owakareObjects[i] = null;
			}
		}

		//全情報格納用 ※ウィンドウ内のステータス画面に示す
		int owakareTicket = 0;	//チケット ※返却予定の値
		int owakareHeart = 0;	//心 ※返却予定の値
		
		//アイテム生成
		int fourIndex = 0;
		for(int i = 0; i < m_selectInfo.Length; i++){
			if( m_selectInfo[i].isNoData == true ){
				continue;
			}
			
			//アイテム作成/座標調整
			GameObject item = Instantiate(m_owakareItemPref, Vector3.zero, Quaternion.identity) as GameObject;
			item.transform.parent = m_owakareGrid.transform;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			// Two columns 370 apart and rows 120 down. fourIndex 0 to 3 gives (0,0), (370,0),
			// (0,-120) and (370,-120). It counts only filled slots, so empty slots leave no gaps.
			item.transform.localPosition = new Vector3(370f * (fourIndex % 2),
			                                           -120f * (fourIndex / 2),
			                                           0);
			
			//パラメータ
			UnitParameter param = m_selectInfo[i].Parameter;
			
			//アイテムの情報を更新
			item.GetComponent<ByeCharaConfirmItem>().SetParam(param, false);
			
			//生成したオブジェクトを破棄できるようにキャッキュ
			m_owakareObjects[i] = item;

			//全情報リザルト用に足し込む
			owakareTicket += m_selectInfo[i].ticket;
			owakareHeart += m_selectInfo[i].heart;

			fourIndex++;
		}

		//IntroDataに渡す情報
		m_heartNum = owakareHeart;

		//確認ウィンドウに情報を渡す
		m_owakareWindowRoot.GetComponent<ConfirmMultiCharaWindow>().SettingOwakareParam(owakareHeart, owakareTicket);

		//スクロールバーの位置初期化
		m_owakareWindowRoot.GetComponent<ConfirmMultiCharaWindow>().ResetScrollPosition();
	}

	/// <summary>
	/// 戻るボタン処理
	/// </summary>
	public void PressReturn(){
		//SE再生
		SoundManager.Instance.PlaySE(AudioCueType.SE_CANCEL);

		// During group selection, return closes group change instead of leaving the screen.
		if(m_step == ByeCharaStep.GroupSelectWait)
		{
			GroupChangeClose();
			m_step = ByeCharaStep.WaitChoice;
			return;
		}

		// Hiding the detail window lets WaitDeteil restore the list. Otherwise the scene change is
		// requested, and ChangeScene ignores it outside WaitChoice and WaitDeteil.
		if(m_charaDeteil.activeSelf == true){
			//詳細ウィンドウを戻す
			m_charaDeteil.SetActive(false);
		}else {
			//メンバーメニュー画面へ戻る
			ChangeScene("member_menu");
		}
	}

	/// <summary>
	/// 決定ボタン処理
	/// </summary>
	public void PressDecide(){
		// Only sets the flag. WaitChoice acts on it when at least one character is selected.
		m_bdecideList = true;
		//SE再生
		SoundManager.Instance.PlaySE(AudioCueType.SE_COMMAND04);
	}

	/// <summary>
	/// バイバイキャラ確認ウィンドウの「はい」を押したとき
	/// </summary>
	public void OwakarePressYes(){
		m_owakareYesNo = 1;
		//SE再生
		SoundManager.Instance.PlaySE(AudioCueType.SE_COMMAND04);
	}

	/// <summary>
	/// バイバイキャラ確認ウィンドウの「いいえ」を押したとき
	/// </summary>
	public void OwakarePressNo(){
		m_owakareYesNo = 0;
		//SE再生
		SoundManager.Instance.PlaySE(AudioCueType.SE_COMMAND04);
	}

	/// <summary>
	/// バイバイキャラ確認ウィンドウの「ソート」を押したとき
	/// </summary>
	public void PushSort(){
		m_PushSort = true;
		//SE再生
		SoundManager.Instance.PlaySE(AudioCueType.SE_COMMAND04);
	}

	/// <summary>
	/// バイバイキャラ選択画面にてキャラを長押ししたとき
	/// </summary>
	/// <param name="obj">キャラオブジェクト</param>
	public void LongTapFaceItem(GameObject obj){
		// Ignored while a long-press is still pending, until InitInput clears the stored object.
		if(m_choiceCharaObj == null){//ほかのキャラ見てからまた戻るときはそれを見えなくするのに使う
			//SE再生
			SoundManager.Instance.PlaySE(AudioCueType.SE_COMMAND04);
			m_choiceCharaObj = obj;
		}
	}

	/// <summary>
	/// 次ページへボタンを押したとき
	/// </summary>
	public void PressNext(){
		//SE再生
		SoundManager.Instance.PlaySE(AudioCueType.SE_COMMAND04);
		m_pushNext = true;
	}
	
	/// <summary>
	/// 前ページへボタンを押したとき
	/// </summary>
	public void PressPrev(){
		//SE再生
		SoundManager.Instance.PlaySE(AudioCueType.SE_COMMAND04);
		m_pushPrev = true;
	}

	/// <summary>
	/// Leaves from WaitChoice with out-animations, or from WaitDeteil by loading immediately. Every
	/// other step ignores the request.
	/// </summary>
	public override void ChangeScene(string sceneName)
	{
		//この画面のアニメーションが終了して入れば画面遷移
		if(m_step != ByeCharaStep.WaitChoice && m_step != ByeCharaStep.WaitDeteil)
		{
			return;
		}
		m_nextSceneName = sceneName;

		//アニメーション再生中にシーンが終了するため、セットを即可能にしている
		if(m_step == ByeCharaStep.WaitDeteil)
		{
			GameStateManager.LoadLevel(m_nextSceneName,false);
			return;
		}
		
		foreach(var animObj in m_outAnimObjects)
		{
			animObj.GetComponent<AnimationController>().PlayOutAnimation();
		}
		m_step = ByeCharaStep.eOUT_ANIMATION_WAIT;
	}

	public void ReloadByeCharaList()
	{
		// Destroys every icon under the grid and restarts at Init, which requests the member list
		// and ticket info again.
		foreach(Transform item in m_charaGrid.transform){
			Destroy(item.gameObject);
		}
		m_step = ByeCharaStep.Init;
	}

	public void PressGroupChange()
	{
		// Opens group selection only from WaitChoice, hiding the group button through the Update
		// check and showing the manager's cursor.
		if(m_step != ByeCharaStep.WaitChoice)		//待機中でないなら動作しない
		{
			return;
		}
		//SE再生
		SoundManager.Instance.PlaySE(AudioCueType.SE_COMMAND04);
		//組替えを開く
		m_commonObj.GetComponent<Common>().SendMessage("GroupChangeOpenButton");
		m_step = ByeCharaStep.GroupSelectWait;
		//組替えの表示
		m_groupChangeManager.SetActive(true);
		m_groupChangeManager.GetComponent<GroupChangeManager>().DispCursor();
	}

	/// <summary>
	/// Ends group change by moving the manager to eEND and restoring the home and decide buttons.
	/// The caller sets the step back to WaitChoice.
	/// </summary>
	public void GroupChangeClose()
	{
		//組替え中で
		if(m_step != ByeCharaStep.GroupSelectWait)
		{
			return;
		}
		//組替えモードに遷移
		m_groupChangeManager.GetComponent<GroupChangeManager>().SetStep(GROUP_CHANGE_STEP.eEND);
		//組替えを閉じる
		m_commonObj.GetComponent<Common>().m_homeButtonObj.SetActive(true);
		m_commonObj.GetComponent<Common>().m_decideButtonObj.SetActive(true);
		m_commonObj.GetComponent<Common>().CloseGroupChangeSelect();
	}

	void SetSelectMember(){

		// Same slot-to-ID mapping as CallByeCharaAPI, with -1 for empty slots.
		int[] mCharaIDList = new int[m_selectInfo.Length];
		for(int i = 0; i < mCharaIDList.Length; i++){
			if(m_selectInfo[i].isNoData == false){
				mCharaIDList[i] = m_selectInfo[i].Parameter.originalId;//キャラクターのIDを格納
			}else{
				mCharaIDList[i] = -1;
			}
		}

		m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex = mCharaIDList;
	}
}

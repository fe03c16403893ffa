/*
 * Runs the group event screen as a step machine that advances once per frame. Start picks the
 * first step from the global theater status flags, and Update polls the network manager singleton
 * until each request ends, then builds UI, plays in and out animations and moves on. The usual
 * path goes from the theater list (list request, build rows, wait for the animation, idle) through
 * entering a theater, a detail request and the room member list, and back to the list after
 * leaving. Button handlers act only in certain idle steps, mostly e_THEATERE or e_ROOM, so presses
 * during a request or animation are ignored. Handled error results open a one-button popup, park
 * in e_POPUP_WAIT and continue with m_popupNextCase; the interim report and the bulletin board use
 * the same park-and-resume pattern.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 
///  期間イベント - イベントメニュー管理クラス
///  
/// </summary>

public class GroupEventManager : MonoBehaviour
{

    // 劇場親オブジェクト
    public GameObject m_theaterRootParentObject;

    // 劇場推しメンオブジェクト
    public UITexture m_oshimenTexture;

    // 劇場バナー
    public UITexture m_bannarTexture;

    // 劇場リストオブジェクト
    public GameObject m_theaterParentObject;

    // 劇場アイテム
    public GameObject m_theaterPrefab;

    // 劇場アイテム保管用
    GameObject[] m_theaterItemList;

    // ドラッグパネル
    public UIDraggablePanel m_theaterDraggablePanel;

    // 看板オブジェクト用アニメーションチェック(インアニメーションのみ)
    E_THATER_ANIMCONTROLLER m_thaterAnimationControllerCheck;

    // 親オブジェクト用アニメーションコントローラー
    public AnimationController m_theaterAnimationController;

    // 劇場オブジェクト用アニメーションコントローラー(一覧表示用)
    public AnimationController m_theaterItemAnimationController;

    // ボタンスプライト
    public UISprite[] m_toggleSprite;

    // 劇場中間報告ボタン
    public GameObject m_theaterInterimButtonObject;
    /// <summary>
    /// Enabled only while the interim status flag is set; SetTheaterItem switches it together with
    /// the button sprite, so the off sprite cannot be tapped.
    /// </summary>
    public BoxCollider m_theaterInterimButtonCollider;

    // 部屋親オブジェクト
    public GameObject m_roomRootParentObject;

    // 部屋リストオブジェクト
    public GameObject m_roomParentObject;

    // 部屋アイテム
    public GameObject m_roomPrefab;

    // 部屋アイテム保管用
    GameObject[] m_roomItemList;

    // 部屋リスト自分の劇場オブジェクト
    public GameObject m_roomMyTheaterItemObject;

    // 部屋リスト自分の詳細オブジェクト
    public GameObject m_roomMyDetailItemObject;

    // 参招リンクボタンオブジェクト
    public GameObject m_tasseiButtonObuject;

    // 部屋用ドラッグパネル
    public UIDraggablePanel m_roomDraggablePanel;

    // ライブに戻るボタン
    public GameObject m_selectButtonObject;
    /// <summary>
    /// Swapped in the detail OK branch between an unopened look and a selectable look, in step with
    /// the enabled state of the button's UIButton and BoxCollider.
    /// </summary>
    public UISprite m_selectButton_sprite;

    // 親オブジェクト用アニメーションチェック(インアニメーションのみ)
    E_THATER_ANIMCONTROLLER m_roomAnimationControllerCheck; 

    // 親オブジェクト用アニメーションコントローラー
    public AnimationController m_roomAnimationController;

    // 劇場オブジェクト用アニメーションコントローラー(一覧表示用)
    public AnimationController m_roomItemAnimationController;

    // プロフィールイメージテクスチャー
    public UITexture m_rootItemMemberTexture;

    // 劇場中間報告ボタン
    public GameObject m_roomInterimButtonObject;
    /// <summary>
    /// Enabled in the room when either the result or the interim status flag is set, and disabled
    /// otherwise, matching the sprite chosen in the detail OK branch.
    /// </summary>
    public BoxCollider m_roomInterimButtonColilder;

    // お知らせオブジェクト
    public GameObject m_noticeObject;

    // お知らせオブジェクトアニメーションコントローラー
    public AnimationController m_noticeAnimationController;

    // お知らせ
    public UILabel m_noticeLabel;

    // ホームボタン用ダミーオブジェクト
    public GameObject m_commonhomeObject;

    // グローバルメニュー用ダミーオブジェクト
    public GameObject m_globalMenuObject;

    // 中間報告オブジェクト
    public GameObject m_reportObject;

    // 中間報告ポップアップ
    private GameObject m_reportInsObject;

    // お知らせ用ウェブビューオブジェクト
    public GameObject m_announce;

    // ステップ管理用変数
    private enum E_STEP
    {
        // なし
        e_NONE,
        // 看板情報取得フェーズ
        e_LISTAPI,
        // 看板情報制作フェーズ
        e_CREATE_THEATER,
        // 看板表示フェーズ
        e_THEATERE,
        // 入場！フェーズ
        e_NYUJOAPI,
        // 劇場更新API終了アニメーション
        e_THEATER_OUTANIMATION,
        // 部屋情報取得フェーズ
        e_THEATERDETAILAPI,
        // 部屋情報制作フェーズ
        e_CREATE_ROOM,
        // 部屋表示フェーズ
        e_ROOM,
        // 退場！フェーズ
        e_TAIJOAPI,
        // 部屋更新API終了アニメーション
        e_ROOM_OUTANIMATINON,
        // お知らせ作成
        e_CREATE_NOTICE,
        // お知らせ表示
        e_NOTICE,
        // 中間報告表示フェーズ
        e_INTERIM,
        // ウェブビューモードフェーズ
        e_WEBVIEW,
        // ポップアップウェイトフェーズ
        e_POPUP_WAIT,
        // ホーム画面に戻るフェーズ
        e_GO_HOME,
        // 掲示板
        e_BBS

    }

    // ステップ
    E_STEP m_step;

    // 看板アニメーションコントロールの優先チェック
    private enum E_THATER_ANIMCONTROLLER
    {
        /// <summary>
        /// With this value the e_LISTAPI branch plays no in-animation and e_CREATE_THEATER does not
        /// advance, so each path in this class that issues a list request first sets one of the
        /// other two values.
        /// </summary>
        e_NONE,
        /// <summary>
        /// Used for the first list and for a return from a room: both the list panel and its rows
        /// animate in, and e_CREATE_THEATER waits for the panel controller.
        /// </summary>
        e_PARENT,
        /// <summary>
        /// Used when a toggle button swaps the list: the panel is already shown, so only the rows
        /// animate in and e_CREATE_THEATER waits for the item controller.
        /// </summary>
        e_ITEM
    }


    // イベントリスト取得タイプ
    E_GROUPEVENT_TYPE m_eventListType;

    // 次に行くステップ
    E_STEP m_popupNextCase;

    // 初回チュートリアルチェック
    bool m_firstTutorialCheck = false;

    // 退場ボタンスプライト
    public UISprite m_kickButton_sprite;

    // 退場ボタン通常オブジェクト
    public GameObject m_kickButton;

    // 色
    private Color m_gray = new Color(0.5f, 0.5f, 0.5f);

    // 掲示板ボタン
    public GameObject m_bbsButton;

    // 掲示板
    public GroupEventBBSManager m_bbsManager;

	// Use this for initialization
	void Start ()
    {

        // ルートを落とす
        m_roomRootParentObject.SetActive(false);
        // Both roots start hidden; the result of the first request decides which of them is shown.
        m_theaterRootParentObject.SetActive(false);

        // お知らせオブジェクトOFF
        m_noticeObject.SetActive(false);

        // グローバルメニュー用ダミーオブジェクトOFF
        m_commonhomeObject.SetActive(false);
        // Neither dummy object is turned on anywhere in this class.
        m_globalMenuObject.SetActive(false);

        // 招待ボタンの初期化
        m_tasseiButtonObuject.SetActive(false);

        // チュートリアル受け取り
        m_firstTutorialCheck = false;

        // 中間報告初期化
        m_reportInsObject = null;

        // 結果発表チェック
        if (GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_RESULT))
        {
            // 終了済みかチェック
            if (GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_END))
            {
                // Result and end flags both set: the list is skipped and the player's own theater
                // detail is requested at once.
                m_step = E_STEP.e_THEATERDETAILAPI;
                GroupEvent_NW_Manager.GetInst().GroupEventDetailAPI();
            }
            else
            {
                // Result flagged but not ended: the notice is shown and the step idles in
                // e_NOTICE, where Update does nothing; only the return and interim buttons act
                // from there.
                m_step = E_STEP.e_NOTICE;
                m_noticeLabel.text = SystemGlobalText.Instance.GetText(0, 554);
                m_noticeAnimationController.PlayInAnimation();
                m_noticeObject.SetActive(true);
            }
        }
        // 配置終了告知チェック
        else if (GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_END))
        {
            // The end flag alone takes the same route as result plus end, straight to the detail
            // request.
            m_step = E_STEP.e_THEATERDETAILAPI;
            GroupEvent_NW_Manager.GetInst().GroupEventDetailAPI();
        }
        // 配置終了チェック
        else if (GameStateManager.g_theaterStatus <= 0)
        {
            // A theater status of zero or less ends the visit: a confirm popup is shown, and once
            // the player answers, e_POPUP_WAIT moves to e_GO_HOME.
            PopUpManager.Instance.Create(0, -1, false);
            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 540));
            // m_popupNextCase must be set together with e_POPUP_WAIT, since it is the step taken
            // after the popup is answered.
            m_step = E_STEP.e_POPUP_WAIT;
            m_popupNextCase = E_STEP.e_GO_HOME;
        }
        // 貫きメンチェック
        else if (GameStateManager.g_oshimenId == 999)
        {
            // A push member id equal to 999 takes the same popup-then-home route, with a different
            // message.
            PopUpManager.Instance.Create(0, -1, false);
            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 541));
            m_step = E_STEP.e_POPUP_WAIT;
            m_popupNextCase = E_STEP.e_GO_HOME;
        }
        else
        {
            // Normal entry: a list request is started; a search id of zero or more left by the
            // search scene selects the search list, otherwise the recommended list is used.
            m_step = E_STEP.e_LISTAPI;

            // 検索リスト取得チェック
            if (GameStateManager.g_searchID >= 0)
            {
                m_eventListType = E_GROUPEVENT_TYPE.e_SEARCH;
                // The id is handed over before GroupEventListAPI is called for the search type
                // below.
                GroupEvent_NW_Manager.GetInst().SetSearchID(GameStateManager.g_searchID);
            }
            else
            {
                m_eventListType = E_GROUPEVENT_TYPE.e_RECOMMEND;
            }

            // The toggle sprites change at once, before the request ends.
            SetTheaterButton(m_eventListType);
            GroupEvent_NW_Manager.GetInst().GroupEventListAPI(m_eventListType);
            // e_PARENT makes the first list animate in the whole panel, not only the rows.
            m_thaterAnimationControllerCheck = E_THATER_ANIMCONTROLLER.e_PARENT;

            // 初回チュートリアルかチェック
            if (!GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_TUTORIALEND))
            {
                // The flag is consumed once in e_THEATERE, where it opens the banner for a player
                // who has not finished the tutorial.
                m_firstTutorialCheck = true;
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
    {

        // ステップ切り替え
        switch (m_step)
        {
            // Polls until the list request ends. On OK the rows are built, the theater root is
            // shown and the in-animations chosen by m_thaterAnimationControllerCheck are started;
            // an unset push member shows a popup and goes home.
            case E_STEP.e_LISTAPI:

                // アクセスチェック
                if (GroupEvent_NW_Manager.GetInst().IsAccessEnd())
                {
                    // データ取得
                    TheaterData data = GroupEvent_NW_Manager.GetInst().GetTheaterData();

                    // 詳細結果チェック
                    if (data.m_result == E_THEATER_RESULT.e_OK)
                    {
                        // 劇場情報
                        CreateTheaterList(data);
                        // The step moves on before the animations start; e_CREATE_THEATER waits
                        // for the matching controller to finish.
                        m_step = E_STEP.e_CREATE_THEATER;

                        // ルートを表示
                        m_theaterRootParentObject.SetActive(true);

                        // アニメーションコントローラーチェック
                        if (m_thaterAnimationControllerCheck == E_THATER_ANIMCONTROLLER.e_PARENT)
                        {
                            // 劇場リストIN
                            m_theaterAnimationController.PlayInAnimation();
                            // 劇場オブジェクトIN
                            m_theaterItemAnimationController.PlayInAnimation();
                        }
                        else if (m_thaterAnimationControllerCheck == E_THATER_ANIMCONTROLLER.e_ITEM)
                        {
                            // 劇場オブジェクトIN
                            m_theaterItemAnimationController.PlayInAnimation();
                        }
                    }
                    else if (data.m_result == E_THEATER_RESULT.e_OSHIMEN_NOT_SET)
                    {
                        // 推しメン未設定
                        PopUpManager.Instance.Create(0, -1, false);
                        PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                        PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 541));
                        m_step = E_STEP.e_POPUP_WAIT;
                        m_popupNextCase = E_STEP.e_GO_HOME;
                    }

                }

            break;

            // Waits only on the controller that was played: the panel controller for e_PARENT, the
            // item controller for e_ITEM.
            case E_STEP.e_CREATE_THEATER:

                // 看板アニメーション待ち
                if (m_thaterAnimationControllerCheck == E_THATER_ANIMCONTROLLER.e_PARENT)
                {

                    // アニメーションが終わっているかチェック
                    if (m_theaterAnimationController.IsAnimationEnd())
                    {
                        m_step = E_STEP.e_THEATERE;
                    }

                }
                else if(m_thaterAnimationControllerCheck == E_THATER_ANIMCONTROLLER.e_ITEM)
                {
                    // アニメーションが終わっているかチェック
                    if (m_theaterItemAnimationController.IsAnimationEnd())
                    {
                        m_step = E_STEP.e_THEATERE;
                    }

                }

            break;

            // Idle list step; the toggle, search, banner, item and interim buttons act only here.
            // For a first-time player BannarButton is called once, which works because the step is
            // already e_THEATERE.
            case E_STEP.e_THEATERE:

                // チュートリアルをかチェック
                if (m_firstTutorialCheck)
                {
                    m_firstTutorialCheck = false;
                    BannarButton();
                }

            break;

            // Entry request result. OK plays both list out-animations and moves to
            // e_THEATER_OUTANIMATION; each refusal shows its own message, then goes home after the
            // popup.
            case E_STEP.e_NYUJOAPI:

                // アクセスチェック
                if (GroupEvent_NW_Manager.GetInst().IsAccessEnd())
                {
                    //入場結果チェック
                    switch (GroupEvent_NW_Manager.GetInst().GetInResult())
                    {
                        case E_GROUPEVENT_IN_RESULT.e_OK:

                            // 劇場更新API
                            m_step = E_STEP.e_THEATER_OUTANIMATION;

                            // 劇場OUTアニメーション
                            m_theaterAnimationController.PlayOutAnimation();
                            // Both controllers are started, but the next step checks only the
                            // panel controller's end.
                            m_theaterItemAnimationController.PlayOutAnimation();

                            break;

                        case E_GROUPEVENT_IN_RESULT.e_OSHIMEN_NOT_SET:

                            // 推しメン未設定
                            PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 542));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;

                            break;

                        case E_GROUPEVENT_IN_RESULT.e_ALREADY_NYUJO:

                            // 既に入場中
                            PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 543));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;

                            break;

                        case E_GROUPEVENT_IN_RESULT.e_NOT_MATCH_ID:

                            // 推しメンが一致しない
                             PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 544));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;

                            break;

                        case E_GROUPEVENT_IN_RESULT.e_FULL:

                            // メンバー上限劇場数
                             PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 545));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;

                            break;

                        case E_GROUPEVENT_IN_RESULT.e_NYUJO_FULL:

                            // 最大数超える場合
                             PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 546));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;

                            break;

                        case E_GROUPEVENT_IN_RESULT.e_NOT_NYUJO:

                            // 条件を満たしてない場合
                             PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 566));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;
                            break;
                    }

                }
            break;

            // Once the panel has animated out, the detail request for the joined theater starts;
            // the list rows remain until the next CreateTheaterList or toggle deletes them.
            case E_STEP.e_THEATER_OUTANIMATION:

                // アニメーションチェック
                if (m_theaterAnimationController.IsAnimationEnd())
                {
                    // 部屋詳細情報取得
                    m_step = E_STEP.e_THEATERDETAILAPI;
                    GroupEvent_NW_Manager.GetInst().GroupEventDetailAPI();
                }

             break;

            // Detail request result. OK swaps the theater root for the room root, sets up the
            // buttons, builds the member rows and the player's own rows, then moves to
            // e_CREATE_ROOM; the other results show a message and go home.
            case E_STEP.e_THEATERDETAILAPI:

                // アクセスチェック
                if (GroupEvent_NW_Manager.GetInst().IsAccessEnd())
                {
                    // データ
                    TheaterDatailData data = GroupEvent_NW_Manager.GetInst().GetTheaterDetailData();

                    // アクセス結果チェック
                    switch (data.m_result)
                    {

                        case E_THEATER_DATAIL_RESULT.e_OK:

                            // 看板親オブジェクトの非表示
                            m_theaterRootParentObject.SetActive(false);
                            

                            // リーダーかチェック
                            if (data.m_admini)
                            {
                                // The kick button is visible only when the detail marks this
                                // player as admin.
                                m_kickButton.SetActive(true);
                            }
                            else
                            {
                                m_kickButton.SetActive(false);
                            }

                            // BBSを表示
                            m_bbsButton.SetActive(true);

                            // 部屋親オブジェクトの表示
                            m_roomRootParentObject.SetActive(true);

                            // アニメーションコントローラー
                            m_roomAnimationController.PlayInAnimation();
                            m_roomItemAnimationController.PlayInAnimation();

                            // ライブボタンチェック
                            bool beIn = false;
                            // beIn becomes true only when the end flag is set; the live button is
                            // then hidden, and beIn is passed as the last argument of the own
                            // theater row.
                            if(GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_END))
                            {
                                beIn = true;
                                m_selectButtonObject.SetActive(false);
                            }
                            else
                            {
                                // Before opening (g_PreTheaterFlag) the live button stays visible
                                // but its UIButton and BoxCollider are turned off and it shows the
                                // unopened sprite.
                                if (GameStateManager.g_PreTheaterFlag)
                                {
                                    m_selectButtonObject.SetActive(true);
                                    m_selectButtonObject.GetComponent<UIButton>().enabled = false;
                                    m_selectButtonObject.GetComponent<BoxCollider>().enabled = false;
                                    m_selectButton_sprite.spriteName = "geve_btn_to_live_unopen";
                                }
                                else
                                {

                                    m_selectButtonObject.SetActive(true);
                                    m_selectButtonObject.GetComponent<UIButton>().enabled = true;
                                    m_selectButtonObject.GetComponent<BoxCollider>().enabled = true;
                                    m_selectButton_sprite.spriteName = "geve_btn_to_live_select";
                                }
                            }

                            // 生成
                            CreateTheaterDetail(data);
                            // Member rows are built first; then the player's own detail row and
                            // theater row are filled from the my-fields of the same data.
                            m_roomMyDetailItemObject.GetComponent<GroupEventDetailItem>().CreateTheaterItem(
                                data.m_myRank,
                                data.m_myHandle,
                                data.m_myAudience,
                                data.m_myComment,
                                E_GROUPEVENT_DETAIL_TYPE.e_MY_DETAIL
                                );
                            m_roomMyTheaterItemObject.GetComponent<GroupEventItem>().CreateTheaterItem(
                                data.m_theaterId,
                                data.m_totalAudience,
                                data.m_entryNum,
                                data.m_entryMax,
                                data.m_myRank,
                                data.m_memberId,
                                data.m_teamId,
                                E_GROUPEVENT_THEATER_TYPE.e_MY_THEATER,
                                beIn
                                );
                            // Gives the own theater row a reference to this object, as
                            // CreateTheaterList does for each list row.
                            m_roomMyTheaterItemObject.GetComponent<GroupEventItem>().SetParentObject(gameObject);

                            // プロフィール画像の変更
                            if (m_rootItemMemberTexture.mainTexture == null)
                            {
                                // addZokushuNum is passed as the second argument of
                                // DataBase.GetMemberFace; each selected group maps to its own
                                // value, and a group not listed here keeps 1.
                                int addZokushuNum = 1;
                                switch (GameStateManager.g_selectedGroup)
                                {
                                    case SELECTED_GROUP.SELECTED_GROUP_AKB:
                                        addZokushuNum = 1;
                                        break;

                                    case SELECTED_GROUP.SELECTED_GROUP_SKE:
                                        addZokushuNum = 100001;
                                        break;

                                    case SELECTED_GROUP.SELECTED_GROUP_NMB:
                                        addZokushuNum = 200001;
                                        break;

                                    case SELECTED_GROUP.SELECTED_GROUP_HKT:
                                        addZokushuNum = 300001;
                                        break;
                                }

                                // テクスチャー付与
                                AttachAssetBundleTexture attA = gameObject.AddComponent<AttachAssetBundleTexture>();
                                // The loader is added as a component on this object and given the
                                // target texture and the asset path for the member id.
                                attA.SetInfo(
                                    m_rootItemMemberTexture,
                                    DataBase.GetMemberFace(GroupEvent_NW_Manager.GetInst().GetTheaterDetailData().m_memberId, addZokushuNum),
                                    true
                                    );
                            }

                            // 中間報告ボタンのチェック
                            if (GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_RESULT))
                            {
                                // 結果発表
                                m_roomInterimButtonObject.GetComponent<UISprite>().spriteName = "geve_btn_result_report";
                                m_roomInterimButtonColilder.enabled = true;
                            }
                            else if (GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_INTERIM))
                            {
                                // 中間報告
                                m_roomInterimButtonObject.GetComponent<UISprite>().spriteName = "geve_btn_interim_report";
                                m_roomInterimButtonColilder.enabled = true;
                            }
                            else
                            {
                                m_roomInterimButtonObject.GetComponent<UISprite>().spriteName = "geve_btn_interim_report_off";
                                m_roomInterimButtonColilder.enabled = false;
                            }

                            // 招待ボタンのチェック
                            if (string.IsNullOrEmpty(GroupEvent_NW_Manager.GetInst().GetTheaterDetailData().m_url))
                            {
                                m_tasseiButtonObuject.SetActive(false);
                            }
                            else
                            {
                                m_tasseiButtonObuject.SetActive(true);
                            }

                            // 退場ボタンのチェック
                            if (GameStateManager.g_PreTheaterFlag)
                            {
                                m_kickButton.GetComponent<UIButton>().enabled = false;
                                m_kickButton.GetComponent<BoxCollider>().enabled = false;
                                m_kickButton_sprite.spriteName = "common_pop_btn_kick_unopen";
                            }
                            else
                            {
                                m_kickButton.GetComponent<UIButton>().enabled = true;
                                m_kickButton.GetComponent<BoxCollider>().enabled = true;
                                m_kickButton_sprite.spriteName = "common_pop_btn_kick";
                            }

                            // e_CREATE_ROOM waits for the room in-animation before the rows are
                            // repositioned.
                            m_step = E_STEP.e_CREATE_ROOM;

                            break;

                        // Missing push member and not-in-theater results each get their own
                        // message and return home after the popup.
                        case E_THEATER_DATAIL_RESULT.e_NOT_OSHIMEN:

                            // 推しがいない
                             PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 542));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;
                            break;

                        case E_THEATER_DATAIL_RESULT.e_NOT_IN:

                            // 看板にいない
                             PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 547));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;
                            break;

                        // Any other detail result uses the generic error message and also returns
                        // home.
                        default:

                            // 不明エラー
                             PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 548));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;
                            break;

                    }
                }

            break;

            // After the room in-animation ends, the rows are set back to -80 * index, the same
            // spacing CreateTheaterDetail used; the fourth row (i = 3) sits at y = -240.
            case E_STEP.e_CREATE_ROOM:

                // アニメーションチェック
                if (m_roomAnimationController.IsAnimationEnd())
                {
                    // リストの初期化
                    InitPositionItemList();

                    // 表示フェーズ
                    m_step = E_STEP.e_ROOM;
                }

            break;

            // Idle room step; the live, kick, reward, invite, board, interim and item buttons act
            // only here.
            case E_STEP.e_ROOM:


            break;

            // Leave request result. Three results count as success and share one case: the room
            // out-animations play before the list comes back. Unset push member and cannot-leave
            // show a popup and go home.
            case E_STEP.e_TAIJOAPI:

                // アクセスチェック
                if (GroupEvent_NW_Manager.GetInst().IsAccessEnd())
                {
                    // 退場結果チェック
                    switch (GroupEvent_NW_Manager.GetInst().GetOutResult())
                    {
                        case E_GROUPEVENT_OUT_RESULT.e_OK:

                        case E_GROUPEVENT_OUT_RESULT.e_ALREADY_TAIJO:

                        case E_GROUPEVENT_OUT_RESULT.e_OK_:

                            // 劇場更新
                            m_step = E_STEP.e_ROOM_OUTANIMATINON;

                            // 部屋OUTアニメーション
                            m_roomAnimationController.PlayOutAnimation();
                            m_roomItemAnimationController.PlayOutAnimation();

                            break;

                        case E_GROUPEVENT_OUT_RESULT.e_OSHIMEN_NOT_SET:

                            // 推しメン未設定
                            PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 542));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;

                            break;


                        case E_GROUPEVENT_OUT_RESULT.e_NOT_TAIJO:

                            // 退場できない
                            PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 567));
                            m_step = E_STEP.e_POPUP_WAIT;
                            m_popupNextCase = E_STEP.e_GO_HOME;
                            break;
                    }
                }
            break;

            // After the room has animated out, its rows are destroyed and the recommended list is
            // requested again with e_PARENT, so the list panel animates in as on first entry.
            case E_STEP.e_ROOM_OUTANIMATINON:

                // アニメーションチェック
                if (m_roomAnimationController.IsAnimationEnd())
                {
                    // ルートを落とす
                    m_roomRootParentObject.SetActive(false);

                    // 削除
                    DeleteRoomList();

                    // 看板取得
                    m_step = E_STEP.e_LISTAPI;
                    m_eventListType = E_GROUPEVENT_TYPE.e_RECOMMEND;
                    SetTheaterButton(m_eventListType);
                    GroupEvent_NW_Manager.GetInst().GroupEventListAPI(m_eventListType);

                    // 作成チェック
                    m_thaterAnimationControllerCheck = E_THATER_ANIMCONTROLLER.e_PARENT;

                }

            break;

            // Waits for the notice in-animation, then idles in e_NOTICE.
            case E_STEP.e_CREATE_NOTICE:
                
                // お知らせ表示
                if (m_noticeAnimationController.IsAnimationEnd())
                {
                    m_step = E_STEP.e_NOTICE;
                }

            break;

            // Idle notice step; only the return and interim buttons act here.
            case E_STEP.e_NOTICE:

            break;

            // Unity compares a destroyed object as null, so once the report popup is closed the
            // step resumes where InterimButton was pressed.
            case E_STEP.e_INTERIM:

                // ポップアップチェック
                if (m_reportInsObject == null)
                {
                    m_step = m_popupNextCase;
                }

                break;

            // Reached only through m_popupNextCase after a popup has been answered.
            case E_STEP.e_GO_HOME:

                // ホームに戻る
                Application.LoadLevel("HomeMenu");

            break;

            // A negative m_returnData is treated as not answered yet; any value of zero or more
            // moves to the stored next step.
            case E_STEP.e_POPUP_WAIT:

                // ポップアップ戻るチェック
                if (0 <= PopUpManager.Instance.m_returnData)
                {
                    m_step = m_popupNextCase;
                }

            break;

            // Returns to the room when the board manager's step is back at eNone; the room root
            // hidden by BBSButton is shown again here.
            case E_STEP.e_BBS:

            // 掲示板からルームに戻る

                // ステップチェック
                if(m_bbsManager.m_step == GroupEventBBSManager.BBS_Step.eNone)
                {
                    // ルームに戻る
                    m_roomRootParentObject.SetActive(true);
                    m_step = E_STEP.e_ROOM;
                }

            break;
        }

    }

    // 看板リスト制作
    void CreateTheaterList(TheaterData data)
    {

        // 劇場リスト削除
        if (m_theaterItemList != null)
        {
            // Rows from the previous list are destroyed before the array is replaced.
            DeleteTheaterList();
        }
        // The array length follows the response; an empty list gives an empty array and no rows.
        m_theaterItemList = new GameObject[data.m_theaterList.Length];

        // ドラッグパネルのスクロールをリセットする
        m_theaterDraggablePanel.gameObject.GetComponent<ScrollReseter>().ResetScroll();

        // 部屋用ドラックパネルのスクロールをリセットする
        m_roomDraggablePanel.gameObject.GetComponent<ScrollReseter>().ResetScroll();

        // リストの作成
        for (int i = 0; i < data.m_theaterList.Length; i++)
        {
            // Each row is instantiated from the prefab, filled with its TheaterInfo and the push
            // member id, given this object as parent reference, then placed under the list.
            GameObject item = Instantiate(m_theaterPrefab) as GameObject;

            // 看板アイテムの初期化
            item.GetComponent<GroupEventItem>().CreateTheaterItem(
                data.m_theaterList[i],
                data.m_oshimenId,
                E_GROUPEVENT_THEATER_TYPE.e_THEATER_LIST,
                false
                );

            // ルートオブジェクトの設定
            item.GetComponent<GroupEventItem>().SetParentObject(gameObject);

            // リストに表示
            item.transform.parent = m_theaterParentObject.transform;
            item.transform.localPosition = Vector3.zero;
            // Rows stack 125 units apart downwards: row 0 at y = 0, row 2 at y = -250. Zeroing
            // first leaves x and z at zero.
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, -125 * i, item.transform.localPosition.z);
            // Local scale is reset to one after reparenting, so the row's size does not depend on
            // the parent's scale.
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
        
            // アイテム記録
            m_theaterItemList[i] = item;
        }

        // 看板イベント取得
        SetTheaterItem(data);

    }
    

    // 看板詳細リスト制作
    void CreateTheaterDetail(TheaterDatailData data)
    {
        // These rows are destroyed by DeleteRoomList when the player leaves, in
        // e_ROOM_OUTANIMATINON.
        m_roomItemList = new GameObject[data.m_infoList.Length];

        // ドラッグパネルのスクロールをリセットする
        m_theaterDraggablePanel.gameObject.GetComponent<ScrollReseter>().ResetScroll();

        // 部屋用ドラックパネルのスクロールをリセットする
        m_roomDraggablePanel.gameObject.GetComponent<ScrollReseter>().ResetScroll();

        // リストの作成
        for (int i = 0; i < data.m_infoList.Length; i++)
        {
            // Member rows use the detail-list type, unlike the player's own detail row built in
            // Update.
            GameObject item = Instantiate(m_roomPrefab) as GameObject;

            // 看板アイテムの初期化
            item.GetComponent<GroupEventDetailItem>().CreateTheaterItem(
                data.m_infoList[i],
                E_GROUPEVENT_DETAIL_TYPE.e_DETAIL_LIST
                );

            // リストに表示
            item.transform.parent = m_roomParentObject.transform;
            item.transform.localPosition = Vector3.zero;
            // Member rows are 80 units apart: row 1 at y = -80, row 5 at y = -400.
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, -80 * i, item.transform.localPosition.z);
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
        
            // アイテム記録
            m_roomItemList[i] = item;
        }
    }

    // リストの高さリセット
    void InitPositionItemList()
    {

        // Expects m_roomItemList to have been filled by CreateTheaterDetail in the same detail OK
        // pass.
        for (int i = 0; i < m_roomItemList.Length; i++)
        {

                m_roomItemList[i].transform.localPosition = Vector3.zero;
                m_roomItemList[i].transform.localPosition = new Vector3(
                    m_roomItemList[i].transform.localPosition.x, 
                    -80 * i, 
                    m_roomItemList[i].transform.localPosition.z
                    );


        }

    }

    // 劇場ボタン ------------------------------------

    // トップ20ボタン
    void Top20Button()
    {

        // ステップ & トグルチェック
        if (m_step == E_STEP.e_THEATERE && m_eventListType != E_GROUPEVENT_TYPE.e_TOP_20)
        {
            // 検索IDをリセットする
            GameStateManager.g_searchID = -1;
            // Toggle handlers share one pattern: only in e_THEATERE and only for a different list
            // type, they clear the search id so a later Start does not pick the search list,
            // request the new list with e_ITEM so only rows animate, and destroy the current rows
            // at once.
            m_step = E_STEP.e_LISTAPI;
            m_eventListType = E_GROUPEVENT_TYPE.e_TOP_20;
            // Top 20 lights the first toggle sprite, which it shares with default and search.
            SetTheaterButton(m_eventListType);
            GroupEvent_NW_Manager.GetInst().GroupEventListAPI(m_eventListType);
            m_thaterAnimationControllerCheck = E_THATER_ANIMCONTROLLER.e_ITEM;

            // この画面のリスト削除
            DeleteTheaterList();
        }
    }

    // あいている空間ボタン
    void OpenSpeaceButton()
    {
        // ステップ & トグルチェック
        if (m_step == E_STEP.e_THEATERE && m_eventListType != E_GROUPEVENT_TYPE.e_OPEN)
        {
            // 検索IDをリセットする
            GameStateManager.g_searchID = -1;
            // Same pattern as Top20Button, for the open list type, which lights the second toggle.
            m_step = E_STEP.e_LISTAPI;
            m_eventListType = E_GROUPEVENT_TYPE.e_OPEN;
            SetTheaterButton(m_eventListType);
            GroupEvent_NW_Manager.GetInst().GroupEventListAPI(m_eventListType);
            m_thaterAnimationControllerCheck = E_THATER_ANIMCONTROLLER.e_ITEM;

            // この画面のリスト削除
            DeleteTheaterList();
        }
    }

    // ランダムボタン
    void RandomButton()
    {
        // ステップ & トグルチェック
        if (m_step == E_STEP.e_THEATERE && m_eventListType != E_GROUPEVENT_TYPE.e_RANDOM)
        {
            // 検索IDをリセットする
            GameStateManager.g_searchID = -1;
            // Same pattern, for the random type; it lights the third toggle, shared with
            // recommend.
            m_step = E_STEP.e_LISTAPI;
            m_eventListType = E_GROUPEVENT_TYPE.e_RANDOM;
            SetTheaterButton(m_eventListType);
            GroupEvent_NW_Manager.GetInst().GroupEventListAPI(m_eventListType);
            m_thaterAnimationControllerCheck = E_THATER_ANIMCONTROLLER.e_ITEM;

            // この画面のリスト削除
            DeleteTheaterList();
        }
    }

    // オススメボタン
    void RecommendButton()
    {
        // ステップ & トグルチェック
        if (m_step == E_STEP.e_THEATERE && m_eventListType != E_GROUPEVENT_TYPE.e_RECOMMEND)
        {
            // 検索IDをリセットする
            GameStateManager.g_searchID = -1;
            // Same pattern, for the recommended type, also the type used on first entry and after
            // leaving a room.
            m_step = E_STEP.e_LISTAPI;
            m_eventListType = E_GROUPEVENT_TYPE.e_RECOMMEND;
            SetTheaterButton(m_eventListType);
            GroupEvent_NW_Manager.GetInst().GroupEventListAPI(m_eventListType);
            m_thaterAnimationControllerCheck = E_THATER_ANIMCONTROLLER.e_ITEM;

            // この画面のリスト削除
            DeleteTheaterList();
        }
    }

    // 検索ボタン
    void SearchButton()
    {

        if (m_step == E_STEP.e_THEATERE)
        {
            // Start reads g_searchID when this scene is loaded again and picks the search list
            // when it is zero or more.
            GameStateManager.LoadLevel("group_event_search", false);
        }
    }

    // バナーボタン
    void BannarButton()
    {

        if (m_step == E_STEP.e_THEATERE)
        {
            // Only from the idle list; the banner url comes from the stored list response.
            string str = GroupEvent_NW_Manager.GetInst().GetTheaterData().m_url;

            if (string.IsNullOrEmpty(str) == false)
            {

                // The exact string MovieScene is treated as a movie request: event movie settings
                // and group_event as the next scene are stored globally, and the Dummy scene is
                // loaded.
                if (str.Equals("MovieScene"))
                {
                    GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_EVENT;
                    GameStateManager.g_movieNotSkipFlag = false;
                    GameStateManager.g_nextSceneName = "group_event";
                    GameStateManager.g_dummyNextSceneName = "MovieScene";
                    str = "Dummy";
                    Application.LoadLevel(str);
                }
                else
                {

                    // Any other url opens in the web view, and only if the view is not already
                    // open, so a second tap does not replace its url.
                    if (m_announce.activeSelf == false)
                    {
                        m_announce.SetActive(true);
                        m_announce.GetComponent<Webview>().SetBgElement(Webview.e_ButtonTextType.eCLOSE);
                        m_announce.GetComponent<Webview>().m_Url = str;
                    }
                }

            }                    
        }
    }

    // プッシュボタン
    public void PushItemButton(TheaterInfo info)
    {

        // ステップチェック
        if (m_step == E_STEP.e_THEATERE)
        {
            // Serves both lists: in the idle list a tap enters the theater, in the idle room it
            // leaves it; any other step ignores the tap, so taps during a request are dropped.
            m_step = E_STEP.e_NYUJOAPI;
            GroupEvent_NW_Manager.GetInst().InEventAPI(info.m_theaterId);
        }
        else if (m_step == E_STEP.e_ROOM)
        {
            m_step = E_STEP.e_TAIJOAPI;
            GroupEvent_NW_Manager.GetInst().OutEventAPI(info.m_theaterId);
        }

    }

    // 劇場関連の表示画像関連
    void SetTheaterItem(TheaterData data)
    {

        // 推しメンイメージ読込
        if (m_oshimenTexture.mainTexture == null)
        {
            // The push member image loads only while its texture is empty; the id is read from the
            // stored list response.
            AttachAssetBundleTexture attA = gameObject.AddComponent<AttachAssetBundleTexture>();
            attA.SetInfo(
                m_oshimenTexture,
                DataBase.GetMemberCont(GroupEvent_NW_Manager.GetInst().GetTheaterData().m_oshimenId, 1),
                true
                );
        }

        // バナー読込
        if (m_bannarTexture.mainTexture == null && string.IsNullOrEmpty(data.m_imagePath) == false)
        {
            // The banner loads once, and only when the response has a non-empty image path.
            AttachAssetBundleTexture attA = gameObject.AddComponent<AttachAssetBundleTexture>();
            attA.SetInfo(
                m_bannarTexture,
                data.m_imagePath,
                true
                );
        }

        // 中間報告ボタンのチェック
        if (GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_INTERIM))
        {
            // 中間報告
            m_theaterInterimButtonObject.GetComponent<UISprite>().spriteName = "geve_btn_interim_report";
            m_theaterInterimButtonCollider.enabled = true;
        }
        else
        {
            m_theaterInterimButtonObject.GetComponent<UISprite>().spriteName = "geve_btn_interim_report_off";
            m_theaterInterimButtonCollider.enabled = false;
        }


    }

    // 劇場ボタンの初期化関連
    void SetTheaterButton(E_GROUPEVENT_TYPE type)
    {

        // Maps list types to the three toggle sprites: default, top 20 and search light the first,
        // open the second, random and recommend the third. A type not listed leaves the sprites
        // unchanged.
        switch (type)
        {
            case E_GROUPEVENT_TYPE.e_DEFAULT:
            case E_GROUPEVENT_TYPE.e_TOP_20:
            case E_GROUPEVENT_TYPE.e_SEARCH:
            m_toggleSprite[0].spriteName = "geve_btn_theater_1_toggle_on";
            m_toggleSprite[1].spriteName = "geve_btn_theater_2_toggle_off";
            m_toggleSprite[2].spriteName = "geve_btn_theater_3_toggle_off";

            break;

            case E_GROUPEVENT_TYPE.e_OPEN:
            m_toggleSprite[0].spriteName = "geve_btn_theater_1_toggle_off";
            m_toggleSprite[1].spriteName = "geve_btn_theater_2_toggle_on";
            m_toggleSprite[2].spriteName = "geve_btn_theater_3_toggle_off";

            break;

            case E_GROUPEVENT_TYPE.e_RANDOM:
            case E_GROUPEVENT_TYPE.e_RECOMMEND:
            m_toggleSprite[0].spriteName = "geve_btn_theater_1_toggle_off";
            m_toggleSprite[1].spriteName = "geve_btn_theater_2_toggle_off";
            m_toggleSprite[2].spriteName = "geve_btn_theater_3_toggle_on";
            break;
        }
    }

    // 劇場リスト削除
    void DeleteTheaterList()
    {

        // 劇場情報なし
        if (m_theaterItemList == null)
        {
            // Nothing to do without a list; the array is set to null afterwards, so a second call
            // returns here.
            return;
        }

        // 劇場アイテムリスト削除
        for (int i = 0; i < m_theaterItemList.Length; i++)
        {
            // Each row's GameObject is destroyed; the array itself is then dropped.
            Destroy(m_theaterItemList[i]);
        }

        // 看板アイテムの初期化
        m_theaterItemList = null;

    }

    // 部屋リスト削除
    void DeleteRoomList()
    {

        // 部屋情報なし
        if (m_roomItemList == null)
        {
            // Same guard for the room rows; after deletion the array is null again.
            return;
        }

        // 部屋アイテムリスト削除
        for (int i = 0; i < m_roomItemList.Length; i++)
        {
            Destroy(m_roomItemList[i]);
        }

        // 部屋アイテムの初期化
        m_roomItemList = null;
    }

    // もどるボタン
    void PressReturn()
    {

        // ステップチェック
        if (m_step == E_STEP.e_THEATERE || m_step == E_STEP.e_ROOM || m_step == E_STEP.e_NOTICE)
        {
            // ホーム画面に戻る
            Application.LoadLevel("HomeMenu");
        }
        else if (m_step == E_STEP.e_BBS)
        {
            // In the board the return button is forwarded to the board manager; home is loaded
            // only from the idle list, room and notice steps.
            m_bbsManager.PressReturn();
        }

    }

    // ライブに戻るボタン
    void LiveButton()
    {
        // 部屋にいる状態でないと操作できない
        if (m_step == E_STEP.e_ROOM)
        {
            // Only from the idle room; loads the live select scene.
            Application.LoadLevel("Select");
        }
    }

    // 中間報告ボタン
    void InterimButton()
    {
        // The report opens only while interim or result is flagged, only if none is open, and only
        // from the three idle steps; the step to resume is stored in m_popupNextCase and e_INTERIM
        // polls for the instance to disappear.
        if (GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_INTERIM) || GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_RESULT)
           )
        {
            // 中間報告のポップアップが表示されてないかチェック
            if (m_reportInsObject == null)
            {

                if (m_step == E_STEP.e_ROOM)
                {
                    m_step = E_STEP.e_INTERIM;
                    m_popupNextCase = E_STEP.e_ROOM;
                    // The instance is kept so e_INTERIM can tell when it has been destroyed.
                    m_reportInsObject = Instantiate(m_reportObject) as GameObject;
                }
                else if (m_step == E_STEP.e_THEATERE)
                {
                    m_step = E_STEP.e_INTERIM;
                    m_popupNextCase = E_STEP.e_THEATERE;
                    m_reportInsObject = Instantiate(m_reportObject) as GameObject;
                }
                else if (m_step == E_STEP.e_NOTICE)
                {
                    m_step = E_STEP.e_INTERIM;
                    m_popupNextCase = E_STEP.e_NOTICE;
                    m_reportInsObject = Instantiate(m_reportObject) as GameObject;
                }


            }
        }

    }
    

    // 報酬ボタン
    void HousyuButton()
    {
        // 部屋にいる状態でないと操作できない
        if (m_step == E_STEP.e_ROOM)
        {
            // 表示されているかチェック
            if (m_announce.activeSelf == false)
            {
                // The reward page opens the detail's m_url in the web view, only from the room and
                // only if the view is not already open.
                m_announce.SetActive(true);
                m_announce.GetComponent<Webview>().SetBgElement(Webview.e_ButtonTextType.eCLOSE);
                m_announce.GetComponent<Webview>().m_Url = GroupEvent_NW_Manager.GetInst().GetTheaterDetailData().m_url;
            }
        }
    }

    // 参招ボタン
    void RefferenceButton()
    {
        // 部屋にいる状態でないと操作できない
        if (m_step == E_STEP.e_ROOM)
        {
            // 表示されているかチェック
            if (m_announce.activeSelf == false)
            {
                m_announce.SetActive(true);
                m_announce.GetComponent<Webview>().SetBgElement(Webview.e_ButtonTextType.eCLOSE);
                // The invite page uses m_reffrenceUrl from the detail, with the same room and
                // open-view guards.
                m_announce.GetComponent<Webview>().m_Url = GroupEvent_NW_Manager.GetInst().GetTheaterDetailData().m_reffrenceUrl;
            }
        }
    }

    // 退場ボタン
    public void KickButton()
    {
        if (m_step == E_STEP.e_ROOM)
        {
            // Only from the idle room; loads the kick scene.
            Application.LoadLevel("group_event_kick");
        }
    }

    // 掲示板ボタン
    public void BBSButton()
    {
        // ステップチェック
        if (m_step == E_STEP.e_ROOM)
        {
            // Entering the board hides the room root; e_BBS shows it again once the board
            // manager's step is back at eNone.
            m_step = E_STEP.e_BBS;

            // BBS起動
            m_bbsManager.BBSStart();

            // ルート落とす
            m_roomRootParentObject.SetActive(false);
        }
    }

}

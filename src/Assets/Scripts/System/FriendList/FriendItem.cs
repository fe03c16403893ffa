/*
 * Fills one friend or helper row in a list from a MyPageInfo and routes the row's taps to
 * whichever manager object was injected. SetMyPageInfo must run first: it stores the info that
 * later handlers read, loads the face, background and rarity-frame textures, and builds the
 * last-login text. It also chooses the stats or login layout, the gray-out and the group sprite.
 * SetHelperData should follow it, because SetMyPageInfo hides the heart objects that SetHelperData
 * shows again. PressFriendButton goes to the song select manager when one is set; otherwise it
 * goes to the friend and delete managers.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour {
	public GameObject m_songManager;
	public GameObject m_deleteManager;
	public GameObject m_friendManager;

	/// <summary>
	/// Assigned only by SetMyPageInfo; PressFriendButton and both long-tap handlers read it, so
	/// they need that call first.
	/// </summary>
	private MyPageInfo m_param;
	private HELPER_DATA m_heplerData;

	public GameObject m_photoObj;
	public GameObject m_nameObj;
	public GameObject m_iconObj;
	public GameObject m_bgObj;
	public GameObject m_rareObj;
	public GameObject m_groupLabel;
	public GameObject m_lastLoginObj;
	public GameObject m_perfObj;
	public GameObject m_perfTextObj;
	public GameObject m_mentObj;
	public GameObject m_mentTextObj;
	public GameObject m_skillObj;
	public bool check;
	public GameObject m_isFriendObj;
	public GameObject m_heartObj;
	public GameObject m_heartLabelObj;
	public GameObject m_loginObj;
	/// <summary>
	/// Taken from the aolId argument and passed on by LongTapPhoto.
	/// </summary>
	public int m_friendId;
	/// <summary>
	/// Passed to RequestFriend and DeleteFriend; it stays 0 unless SetMyListId is called.
	/// </summary>
	private int m_myListId;

	public GameObject m_longTapCharaObj;
	public GameObject m_longTapPhotoObj;

	public GameObject m_bonusIconObject;
	public GameObject m_EventBonusIconObject;
	public UISprite m_EventBonusIconSprite_a;
	public UISprite m_EventBonusIconSprite_b;

	public GameObject m_grayOutObj;

	/// <summary>
	/// Index 0 is the default sprite; indices 1 to 4 are picked by the group flags at the end of
	/// SetMyPageInfo.
	/// </summary>
	private static readonly string[] cGroupLabelPass =
	{
		"charactor_face_group_akb_ske",
		"charactor_face_group_akb",
		"charactor_face_group_ske",
		"charactor_face_group_nmb",
		"charactor_face_group_hkt",
	};

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetMyPageInfo( MyPageInfo info, bool isApply = false, bool isSelect = false, int aolId = 0, bool isGuest = false )
	{
		m_param = info;

		m_friendId = aolId;

		// Sets m_active on the stored info, so the row is neither grayed out nor ignored by
		// PressFriendButton.
		if( isApply ) {
			m_param.m_active = true;
		}

		if( m_photoObj != null ) {
			// Each call adds a new AttachAssetBundleTexture component to this object, so calling
			// SetMyPageInfo twice leaves extra loaders attached.
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
				m_photoObj.GetComponent<UITexture>(),
				DataBase.GetMemberFace( m_param.m_oshimenID, m_param.m_oshimenPhotoID ), true );
		}

		if (m_nameObj != null) { 
			m_nameObj.GetComponent<UILabel>().text = m_param.m_userName;
		}

		if (m_iconObj != null) {
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( 
			m_iconObj.GetComponent<UITexture>(),
				DataBase.GetCharacterFace(m_param.m_centerMemberParam), true);
		}

		if (m_bgObj != null) {
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_bgObj.GetComponent<UITexture>(),
				DataBase.GetCharacterFaceBg(m_param.m_centerMemberParam.attr), true);
		}

		if( m_rareObj != null ) {
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_rareObj.GetComponent<UITexture>(),
				DataBase.GetCharacterFaceLvFrame(m_param.m_centerMemberParam.rarity), true);		
		}

		if( m_longTapCharaObj != null ) {
			m_longTapCharaObj.GetComponent<FriendCharaItem>().SetManager(gameObject);
		}
		if( m_longTapPhotoObj != null ) {
			m_longTapPhotoObj.GetComponent<FriendPhotoItem>().SetManager(gameObject);
		}

		string logintext = SystemGlobalText.Instance.GetText(SystemGlobalTextSheetIndex.eTEXT_SHEET_SYSTEM, SystemTextIndex.eSYSTEM_301);
		// Picks the coarsest unit that fits: 1800 gives 1800/60 = 30, then 1800/3600 ≤ 1, so the
		// text is "30" plus the minute text. 7200 fails the first two tests and passes the third,
		// giving hour 2 with the eSYSTEM_303 suffix.
		if( m_param.lastUpdate/60 <= 1)
		{
			logintext += "0" + SystemGlobalText.Instance.GetText(SystemGlobalTextSheetIndex.eTEXT_SHEET_SYSTEM, SystemTextIndex.eSYSTEM_302);
		}
		else if( ( m_param.lastUpdate/60/60 <= 1 ) )
		{
			int min = (int)(m_param.lastUpdate/60);

			logintext += min.ToString() + SystemGlobalText.Instance.GetText(SystemGlobalTextSheetIndex.eTEXT_SHEET_SYSTEM, SystemTextIndex.eSYSTEM_302);
		}
		else if( ( m_param.lastUpdate/60/60/24 <= 1 ) )
		{
			int hour = (int)(m_param.lastUpdate/60/60);
			logintext += hour.ToString() + SystemGlobalText.Instance.GetText(SystemGlobalTextSheetIndex.eTEXT_SHEET_SYSTEM, SystemTextIndex.eSYSTEM_303);
		}
		else
		{
			int day = (int)(m_param.lastUpdate/60/60/24);

			logintext += day.ToString() + SystemGlobalText.Instance.GetText(SystemGlobalTextSheetIndex.eTEXT_SHEET_SYSTEM, SystemTextIndex.eSYSTEM_304);
		}

		// Hidden here and shown only by SetHelperData, so calling order decides whether hearts
		// appear.
		if (m_heartObj != null ) {
			m_heartObj.SetActive(false);
		}

		if( m_heartLabelObj != null ) {
			m_heartLabelObj.SetActive(false);
		}

		// m_loginObj is used without a null check, so it must be assigned.
		m_loginObj.GetComponent<UILabel>().text = logintext;

		// The selection layout shows the center member's perf and ment values with an empty skill
		// label and hides the last-login object. The other layout shows last login instead.
		if (isSelect) {
			if( m_perfTextObj != null ) {
				m_perfTextObj.GetComponent<UILabel>().text = m_param.m_centerMemberParam.perf.ToString();
			}
			if( m_mentTextObj != null ) {
				m_mentTextObj.GetComponent<UILabel>().text = m_param.m_centerMemberParam.ment.ToString();
			}
			if( m_skillObj != null ) {
				m_skillObj.GetComponent<UILabel>().text = "";
			}
			m_perfObj.SetActive(true);
			m_mentObj.SetActive(true);
			m_skillObj.SetActive(true);
			
			m_lastLoginObj.SetActive (false);
			m_loginObj.SetActive(true);
		} else {
   
			m_loginObj.SetActive(true);
			m_perfObj.SetActive(false);
			m_mentObj.SetActive(false);
			m_skillObj.SetActive(false);
			m_lastLoginObj.SetActive (true);
		}

		// An inactive guest row keeps whatever gray-out state it already had.
		if( m_param.m_active ) {
			m_grayOutObj.SetActive(false);
		} else if( !isGuest ) {
			m_grayOutObj.SetActive(true);
		}

		// 所属チーム取得
		m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[ 0 ];
		// The flags are checked in the order akb, ske, nmb, hkt, and the first true one wins; with
		// none set, the index 0 sprite stays.
		if( m_param.m_centerMemberParam.akbFlag ) {
			m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[ 1 ];
		}
		else if( m_param.m_centerMemberParam.skeFlag ) {
			m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[ 2 ];
		}
		else if( m_param.m_centerMemberParam.nmbFlag ) {
			m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[ 3 ];
		}
		else if( m_param.m_centerMemberParam.hktFlag ) {
			m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[ 4 ];
		}
	}

	public void SetSongManager( GameObject obj )
	{
		m_songManager = obj;
	}
	public void SetFriendManager( GameObject obj )
	{
		m_friendManager = obj;
	}

	public void SetDeleteManager( GameObject obj )
	{
		m_deleteManager = obj;
	}


	public void SetHelperData( HELPER_DATA data )
	{
		m_heplerData = data;

		if (m_isFriendObj != null) {
			m_isFriendObj.SetActive (m_heplerData.isFriend);
		}

		if( m_heartObj != null ) {
			m_heartObj.SetActive (true);
		}
		if (m_heartLabelObj != null) {
			m_heartLabelObj.SetActive (true);
		}

		// The label text is set even when m_heartLabelObj is null, so that object must be
		// assigned.
		if (m_heplerData.isFriend) {
			m_heartLabelObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(SystemGlobalTextSheetIndex.eTEXT_SHEET_SYSTEM, SystemTextIndex.eSYSTEM_88);
		} else {
			m_heartLabelObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(SystemGlobalTextSheetIndex.eTEXT_SHEET_SYSTEM, SystemTextIndex.eSYSTEM_87);
		}

	}

	public void PressFriendButton()
	{
		// The tutorial step is set on every press, before either route runs.
		TutorialProcess.Instance.step = TutorialProcess.LiveSelect.eSELECT_LIVE;

		if (m_songManager != null) {
			m_songManager.GetComponent<SongSelectManager>().PressFriendButton(m_heplerData);
		} else {
			// 申請処理

			if( m_param.m_active ) {
				if( m_friendManager != null ) {
					m_friendManager.GetComponent<FriendManager>().RequestFriend( m_param, m_myListId );
				}
				if( m_deleteManager != null ) {
					m_deleteManager.GetComponent<FriendManager>().DeleteFriend( m_param, m_myListId );
				}
			}
		}
	}

    public void SetMyListId(int id)
	{
		m_myListId = id;
	}

	public void SetFriendTag(bool enable)
	{
		m_isFriendObj.SetActive (enable);
	}

	public void LongTapChara()
	{
		// Long taps do nothing unless a song select manager was injected.
		if( m_songManager != null ) {
			m_songManager.GetComponent<SongSelectManager>().PressCharacterFaceSelectIconProfile( m_param.m_centerMemberParam );
		}
	}
	public void LongTapPhoto()
	{
		if( m_songManager != null ) {
			m_songManager.GetComponent<SongSelectManager>().DisplayCharaDetail( m_param.m_centerMemberParam, m_friendId);
		}
	}
}

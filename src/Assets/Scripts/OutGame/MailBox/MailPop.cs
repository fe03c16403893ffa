/*
 * Popup that shows one mail in full. It reuses MailItem's DataSet and manager reference. Start and
 * every Update choose between the Delete and the receive button from getFlag and presentCount.
 * Member model loading is deferred: SetStandPos and LoadMemberModel only store values, and the
 * next Update configures m_modelObject, then polls until loading ends. Each button handler gives
 * input back to the mail list, optionally sends a receive or delete request through the manager,
 * and destroys the popup.
 */
using UnityEngine;

/// <summary>
/// メールPOPアイテムクラス.
/// </summary>
public class MailPop : MailItem {

	#region -- public member-variable ----------------------
	//メンバー画像用パラメータ
	private const float ROOT_BASE_RATIO = 320.0f;//メンバー専用iPad2解像度基準比率
	private const float MODEL_BASE_SCALE = 1.5f; //モデルの倍率補正倍率
	#endregion

    #region -- public member-variable ----------------------
    public GameObject m_DeleteButton;
    public GameObject m_GetPresentButton;
	#endregion

	#region -- private member-variable ----------------------
	/// <summary>
	/// Size passed to HomeModelItem.SetSize when the model is set up.
	/// </summary>
	private const float MODEL_SCALE = 480f;
	private const float MODEL_POS_Z = 100.0f;
	private static readonly Vector3 MODEL_HIDE_POS = new Vector3(10000000f, 0.0f, MODEL_POS_Z);
	private const float MODEL_FROM_STAND_RELATIVE_POS_X = 0.0f;		//メンバー立ち絵からの相対的位置(X)
	/// <summary>
	/// The model is placed 5 units above the stand position with the same X. For example, a stand
	/// at (2, -1) gives a model position of (2, 4, 100).
	/// </summary>
	private const float MODEL_FROM_STAND_RELATIVE_POS_Y = 5.0f;		//メンバー立ち絵からの相対的位置(Y)
	private Vector3 m_modelPos = new Vector3(0.0f, 0.0f, MODEL_POS_Z);
	/// <summary>
	/// モデル読込.
	/// </summary>
	public GameObject m_modelObject = null;
	/// <summary>
	/// モデル読込フラグ.
	/// </summary>
	private bool m_modelLoadFlag = false;
	/// <summary>
	/// Set by LoadMemberModel and consumed by one Update. m_modelLoadFlag then stays true until
	/// ModelObjectManager reports that loading has finished.
	/// </summary>
	private bool m_modelLoadStartFlag = false;
	private int m_modelMemberId = 0;
	private int m_modelVariationId = 0;
	private int m_modelAccessoryId = 0;
	private const float LOADING_SCALE = 0.5f;
	private float m_standPosX;
	private float m_standPosY;
	#endregion

	#region -- unity event methode -------------------------
	// Use this for initialization
	void Start () {
		// Only a getFlag of 0 or a presentCount of zero or less shows Delete. Any other getFlag
		// with a positive count shows the receive button.
		if ((m_data.getFlag == 0) || (m_data.presentCount <= 0)) {
			m_DeleteButton.SetActive(true);
			m_GetPresentButton.SetActive(false);
		} else {
			m_DeleteButton.SetActive(false);
			m_GetPresentButton.SetActive(true);
		}
    }

	// Update is called once per frame
	void Update () 
	{
		if (m_modelLoadStartFlag) 
		{//モデルの読込開始.
			// The flag is cleared first, so setup runs once per LoadMemberModel call.
			m_modelLoadStartFlag = false;
			// m_modelObject must carry both ModelObjectManager and HomeModelItem.
			m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(m_modelMemberId, m_modelVariationId, m_modelAccessoryId, LOADING_SCALE);
            m_modelObject.GetComponent<HomeModelItem>().SetSize(MODEL_SCALE);
			float x = m_standPosX + MODEL_FROM_STAND_RELATIVE_POS_X;
			float y = m_standPosY + MODEL_FROM_STAND_RELATIVE_POS_Y;
			m_modelPos = new Vector3(x, y, MODEL_POS_Z);
            m_modelObject.GetComponent<HomeModelItem>().SetModelPos(m_modelPos);
			m_modelLoadFlag = true;
		}
		else if (m_modelLoadFlag) {
			// Polls every frame until loading ends, then stops polling.
			if (!m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading()) {
				m_modelLoadFlag = false;
			}
		}

		// The button choice is re-evaluated every frame, so it follows any later change to this
		// mail's getFlag or presentCount.
		if ((m_data.getFlag == 0) || (m_data.presentCount <= 0)) {
			m_DeleteButton.SetActive(true);
			m_GetPresentButton.SetActive(false);
		} else {
			m_DeleteButton.SetActive(false);
			m_GetPresentButton.SetActive(true);
		}
	}
	#endregion

	#region -- public method-funcitons ---------------------
	/// <summary>
	/// Must be called before the Update that consumes the start flag; MailItem.MailOpen calls it
	/// before LoadMemberModel.
	/// </summary>
	public void SetStandPos(float x, float y)
	{
		m_standPosX = x;
		m_standPosY = y;
	}


	public void LoadMemberModel(int memberId, int variationId, int accessoryId)
	{
		//モデルの初期設定
		m_modelMemberId = memberId;
		m_modelVariationId = variationId;
		m_modelAccessoryId = accessoryId;
		// Nothing loads here; the next Update picks up these IDs.
		m_modelLoadStartFlag = true;
	}

	/// <summary>
	/// 閉じるボタン押下ハンドラ.
	/// </summary>
	private void PressCloseButton()
	{
		// Closing sends no request. It only restores the list's colliders and background, then
		// destroys the popup.
		SoundManager.Instance.PlaySE(2);
		m_managerObj.GetComponent<MailBoxManager>().ChangeMailItemBoxColider(true);
		m_managerObj.GetComponent<MailBoxManager>().SetBGObjectEnable(false);
		Destroy(this.gameObject);
	}

	/// <summary>
	/// 下部左側ボタン押下ハンドラ
	/// </summary>
	private void PressButton()
	{
		SoundManager.Instance.PlaySE(0);
		
		// Asks the list manager to receive this mail's present, then restores list input and
		// destroys the popup.
		m_managerObj.GetComponent<MailBoxManager>().RequestGetPresent(m_data.id);
		m_managerObj.GetComponent<MailBoxManager>().ChangeMailItemBoxColider(true);
		m_managerObj.GetComponent<MailBoxManager>().SetBGObjectEnable(false);
		
		Destroy(this.gameObject);
	}

	/// <summary>
	/// メール削除ボタン押下ハンドラ.
	/// </summary>
	private void PressDelete()
	{
		SoundManager.Instance.PlaySE(0);
		// Same sequence as receiving, but with a delete request for this mail's id.
		m_managerObj.GetComponent<MailBoxManager>().RequestDeleteMail(m_data.id);
		m_managerObj.GetComponent<MailBoxManager>().ChangeMailItemBoxColider(true);
		m_managerObj.GetComponent<MailBoxManager>().SetBGObjectEnable(false);
		Destroy(this.gameObject);
	}
	#endregion
}

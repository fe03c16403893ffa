/*
 * Binds one MailItemData record to a mail row in the list. DataSet fills the labels, picks the
 * background sprite from the read flag and loads either an item icon or, when presentType is 2, a
 * character stand image with an attribute colour. It then writes a remaining-time text.
 * SetMailPopObj and SetManagerObj must be called before MailOpen. MailOpen checks with the
 * MailBoxManager that a mail can be opened, then creates the popup and hands it the same data and
 * manager. On the first open of a new mail it marks the mail as read through MailBox_NW_Manager.
 */
using UnityEngine;

public class MailItem : MonoBehaviour {

	#region -- public member-variable ----------------------
	public bool m_read						= false;

	/// <summary>
	/// パネルオブジェクト.
	/// </summary>
	public GameObject m_newObj				= null;
	/// <summary>
	/// DataSet skips any of these UI objects left null, so a row prefab can leave out parts of the
	/// display.
	/// </summary>
	public GameObject m_timeObj				= null;
	public GameObject m_titleObj			= null;
	public GameObject m_saveLimitObj		= null;
	public GameObject m_textObj				= null;
	public GameObject m_BGObj               = null;
	public GameObject m_parentPanel			= null;
	public GameObject m_mailPopObj          = null;
	/// <summary>
	/// Set through SetManagerObj. MailOpen and the MailPop button handlers use it without a null
	/// check, so it must be assigned before any button press.
	/// </summary>
	protected GameObject m_managerObj       = null;
	public GameObject m_mailItemIcon        = null;
	public GameObject m_characterTexture    = null;
	public GameObject m_standTexture        = null;
	public GameObject m_AttrSprite          = null;
	public GameObject m_PresentLabel        = null;
	#endregion

	#region -- private member-variable ----------------------
	/// <summary>
	/// 取得データ.
	/// </summary>
	protected MailItemData m_data;
	/// <summary>
	/// Captured in DataSet only for member presents and passed to the popup by MailOpen. It stays
	/// zero for item mails.
	/// </summary>
	private Vector3 m_standPos              = Vector3.zero;
	#endregion

	#region -- unity event methode -------------------------
	// Use this for initialization
	void Start () {
		//47 管理スロットオーバーのポップ内の保存期間の表示を非表示.
		transform.Find("mail_pivot_01").Find("mail_window_group_kyotsu").gameObject.SetActive(false);
	}
	
	void Update () {
	}
	#endregion

	#region -- public method-funcitons ---------------------
	/// <summary>
	/// データ入力
	/// </summary>
	/// <param name="data">Data.</param>
	public void DataSet(MailItemData data)
	{
		// Kept for GetData and MailOpen, which passes it on to the popup and clears isNew on it.
		m_data = data;

		//New!のオブジェクトを使っているかで処理を判断
		if (m_newObj != null) {
			// The New marker follows isNew; MailOpen hides it again after the first open.
			m_newObj.SetActive(m_data.isNew);
		}

		if (m_timeObj != null) {
			m_timeObj.GetComponent<UILabel>().text = m_data.timeData;
		}

		if (m_titleObj != null) {
			m_titleObj.GetComponent<UILabel>().text = m_data.title;
		}

		if (m_textObj != null) {
			m_textObj.GetComponent<UILabel>().text = m_data.text;
		}

		//プレゼント付きメール表示 プレゼントあり & 未受取 ↓

		if ((m_textObj != null) && (data.getFlag <= 0) && (0 < data.presentCount)) {
			// This runs only when getFlag is zero or less and presentCount is positive. Because it
			// comes after the body text is set, the present notice is appended below the mail
			// text.
			UILabel textLabel = m_textObj.GetComponent<UILabel>();
			textLabel.text += "\n\n" + SystemGlobalText.Instance.GetText(0, 188);
		}

		//プレゼント付きメール表示 プレゼントあり & 未受取 ↑

		if (m_BGObj != null) {
			//mail_window を mail_window_color に変える

			m_BGObj.GetComponent<UISprite>().spriteName = (m_data.read == false) ? "mail_window_color" : "mail_window";
		}

		//アイテム表示
		string fname = string.Empty;
		// Any presentType other than 2 shows an item icon. The file name comes from the special
		// ticket icon when imageFlag is 1, otherwise from a non-empty presentImagePath, otherwise
		// from the event reward icon for presentId.
		if (m_data.presentType != 2) {
			if (m_data.imageFlag == 1) {
				//imagaFlag==1:アクセサリー
                fname = DataBase.GetSpecialTicketIcon(m_data.presentId);
			}
			else {
				if (!string.IsNullOrEmpty(m_data.presentImagePath)) {
					//独自アイテム
					fname = m_data.presentImagePath;
				}
				else {
					//通常アイテム
                    fname = DataBase.GetEventRewardIcon((EConsumeType)m_data.presentId);
				}
			}

			// The icon toggles, the present label and the texture load all sit inside this check.
			// Without an icon object, neither the label text nor the icon is set.
			if (m_mailItemIcon != null) {
				//アイコンのテクスチャ表示

				if (m_mailItemIcon != null) {
					m_mailItemIcon.SetActive(true);
				}

				if (m_characterTexture != null) {
					m_characterTexture.SetActive(false);
				}

				if (m_standTexture != null) {
					m_standTexture.SetActive(false);
				}

				if (m_AttrSprite != null) {
					m_AttrSprite.SetActive(false);
				}


				if (m_PresentLabel != null) {
					m_PresentLabel.SetActive(true);
					EConsumeType eType = (EConsumeType)m_data.presentId;
					int count = m_data.presentCount;
					string itemText;
					//メール独自アイテム名 (あれば)
					if (!string.IsNullOrEmpty(m_data.presentName)) {
						itemText = m_data.presentName;
						// A custom present name wins over the built-in texts. Its count suffix
						// depends on the type value: 個 below 100 and 枚 from 100 up. For example,
						// type 120 with count 3 gives "name 3枚". A count of zero adds no suffix.
						if ((count > 0) && (100 > (int)eType)) {
							itemText += " " + count.ToString() + "個";
						} else if ((count > 0) && (100 <= (int)eType)) {
							itemText += " " + count.ToString() + "枚";
						}
					}
					else if ((eType == EConsumeType.eSTONE) || (eType == EConsumeType.ePAYSTONE)) {
						// Both stone types share one text.
						itemText = SystemGlobalText.Instance.GetText(0, 177);
						if (count > 0) {
							itemText += " " + count.ToString() + "個";
						}
					} else if(eType == EConsumeType.eHEART) {
						itemText = SystemGlobalText.Instance.GetText(0, 179);
						if (count > 0) {
							itemText += " " + count.ToString() + "個";
						}
					} else if(eType == EConsumeType.eTICKET) {
						itemText = SystemGlobalText.Instance.GetText(0, 178);
						if (count > 0) {
							itemText += " " + count.ToString() + "枚";
						}
					}else if(100 <= (int)eType) {
						// Only types of 100 or above that are not one of the checks above reach
						// this branch.
						itemText = SystemGlobalText.Instance.GetText(0, 506);
						if (count > 0) {
							itemText += " " + count.ToString() + "枚";
						}
					} else {
						// Remaining types below 100 get a fixed text with no count.
						itemText = SystemGlobalText.Instance.GetText(0, 176);
					}
					m_PresentLabel.GetComponent<UILabel>().text = itemText;
				}
				// Each call adds a new AttachAssetBundleTexture component to load the file into
				// the icon texture, so repeated DataSet calls stack components.
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_mailItemIcon.GetComponent<UITexture>(), fname, true);
			}
		}
		else {
			//メンバー
			if (m_mailItemIcon != null) {
				//アイコンのテクスチャ表示
				m_mailItemIcon.SetActive(false);
			}

			if (m_characterTexture != null) {
				m_characterTexture.SetActive(false);
			}

			if (m_standTexture != null) {
				m_standTexture.SetActive(true);
			}

			if (m_AttrSprite != null) {
				m_AttrSprite.SetActive(true);
			}

			if (m_standTexture != null) {
				// The stand image is chosen by presentRare. Its position is read right after the
				// load is set up.
				fname = DataBase.GetCharacterStand(m_data.presentRare);
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_standTexture.GetComponent<UITexture>(), fname, true);
				// MailOpen forwards this position to MailPop.SetStandPos so the popup can place
				// the model.
				m_standPos = m_standTexture.transform.position;
			}

			if (m_AttrSprite != null) {
				m_AttrSprite.GetComponent<UISprite>().color = DataBase.GetAttrColor3D2D(m_data.presentAttr);
			}
			
			if (m_PresentLabel != null) {
				m_PresentLabel.SetActive(true);
				//メンバーのラベル
				int member = m_data.presentId;
				int variation = m_data.presentId2;
				int accessory = m_data.presentId3;
				int count = m_data.presentCount;
				string itemText;
				// The name is built from text tables 4, 9 and 10, keyed by presentId, presentId2
				// and presentId3. The accessory text is added in parentheses only when it is
				// non-empty, and "× n" is added only when the count is above 1, e.g. 2 gives "...
				// × 2".
				itemText = SystemGlobalText.Instance.GetText(4, member) + " " + SystemGlobalText.Instance.GetText(9, variation);
				string tempAccesory = SystemGlobalText.Instance.GetText(10, accessory);
				if (string.IsNullOrEmpty(tempAccesory)) {
					tempAccesory = string.Empty;
				}
				else {
					itemText += "(" + tempAccesory + ")";
				}
				if (1 < count) {
					itemText += " × " + count.ToString();
				}
				m_PresentLabel.GetComponent<UILabel>().text = itemText;
			}
		}

		string remain_data = string.Empty;
		// remainData is taken as seconds and shown in the largest fitting unit. 60 or less shows
		// "0" plus the minute text; up to 3600 shows whole minutes; up to 86400 shows whole hours;
		// anything above shows whole days. For example, 5400 gives 5400/3600 = 1.5, which is past
		// the hour test, and 5400/86400 is at most 1, so hour = 1.
		int remain_time = m_data.remainData;
		if((float)remain_time / 60 <= 1) //remain_time(sec).  1[min]未満	
			remain_data += "0" + SystemGlobalText.Instance.GetText(0, 302);
		else if ((float)remain_time / 60 / 60 <= 1) //1[hour] 未満
		{
			int min;
			min = (int)((float)remain_time/ 60);
			remain_data += min.ToString() +  SystemGlobalText.Instance.GetText(0, 302);
		}
		else if ((float)remain_time / 60  / 60 / 24 <= 1) //1[day] 未満
		{
			int hour;
			hour = (int)((float)remain_time /60 / 60);
			remain_data += hour.ToString() + SystemGlobalText.Instance.GetText(0, 303);
		}
		else // 1[day]以上
		{
			int day;
			day =  (int)((float)remain_time / 60 / 60 /24);
			remain_data += day.ToString() + SystemGlobalText.Instance.GetText(0, 304);
		}

		// Drops the last character of the composed string, which is the end of the unit text.
		remain_data = remain_data.Remove(remain_data.Length - 1);

		if (m_saveLimitObj != null) {
			// Wraps the remaining-time text in a fixed prefix and suffix.
			m_saveLimitObj.GetComponent<UILabel>().text = "あと" + remain_data + "で削除されます";
		}
	}

	public MailItemData GetData()
	{
		return m_data;
	}

	public void SetMailPopObj(GameObject obj)
	{
		m_mailPopObj = obj;
	}

	public void SetManagerObj(GameObject obj)
	{
		m_managerObj = obj;
	}

	/// <summary>
	/// メール開くボタン押下ハンドラ.
	/// </summary>
	public void MailOpen()
	{
		// When IsCanOpen is false the press does nothing at all: no sound and no popup.
		if (m_managerObj.GetComponent<MailBoxManager>().IsCanOpen()) {
			SoundManager.Instance.PlaySE(0);
			// The popup is created without a parent, so its local position and scale are reset
			// right after.
			GameObject mailPop = Instantiate(m_mailPopObj) as GameObject;
			mailPop.transform.localPosition = Vector3.zero;
			mailPop.transform.localScale = Vector3.one;

			// DataSet is called before the popup's Start runs, because that Start reads m_data to
			// pick the delete or receive button.
			mailPop.GetComponent<MailPop>().DataSet(m_data);
			mailPop.GetComponent<MailPop>().SetManagerObj(m_managerObj);
			mailPop.SetActive(true);
			// The list colliders are turned off and the background is turned on while the popup is
			// open; every MailPop button handler turns both back.
			m_managerObj.GetComponent<MailBoxManager>().ChangeMailItemBoxColider(false);
			m_managerObj.GetComponent<MailBoxManager>().SetBGObjectEnable(true);
			//マーキング.
			if (m_data.isNew) {
				// isNew is cleared locally first, so the read request is sent only on the first
				// open of a new mail.
				m_data.isNew = false;
				if (m_newObj != null) {
					m_newObj.SetActive(m_data.isNew);
				}
				MailBox_NW_Manager.GetInst().RequestMailRead(m_data.id);
			}
			// For member presents, the stand position must be set before LoadMemberModel. That
			// call only sets flags, and the popup's next Update does the actual model setup.
			if (m_data.presentType == 2) {
				mailPop.GetComponent<MailPop>().SetStandPos(m_standPos.x, m_standPos.y);
				mailPop.GetComponent<MailPop>().LoadMemberModel(m_data.presentId, m_data.presentId2, m_data.presentId3);
			}
		}
	}
	#endregion
}

/*
 * Shows queued speech-bubble messages over the home character, one at a time. ChangeText appends
 * entries, and Update steps through WAIT, IN, DISP and OUT: it shows the head entry for m_dispTime
 * seconds and then removes it. While the model is changing, the bubble is hidden and the step
 * returns to WAIT, so the head entry starts over afterwards. Link acts on the link mode of the
 * entry last shown. DispOff cuts short only entries that carry no link.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CharaSpeakItem : MonoBehaviour
{
	public ModelObjectManager m_modelObj = null;
	public GameObject m_speakRoot = null;	/**< 吹き出し親オブジェクト */
	public GameObject m_TapFinger = null;	/**< タップアイコン */
	public UILabel m_text = null;			/**< テキストラベル */
	public HomeMenuManager m_homeManager = null;	/**< ホームメニューマネージャー */
	public float m_dispTime = 5.0f;	/**< 表示時間 */

	private EStep m_step;			/**< ステップ */
	private float m_waitTime;		/**< 待ち時間 */
	private eLINK m_linkMode;		/**< リンクモード */
	private List<stDispInfo> m_dispList;	/**< 表示予定リスト */
	private string m_url;			/**< URL文字列 */

	//------------------------------------------------------------
	/**
	 * @brief 初回コール
	 * @param なし
	 * @return なし
	 */
	//------------------------------------------------------------
	private void Awake()
	{
		m_dispList = new List<stDispInfo>();
		m_linkMode = eLINK.NONE;
		m_speakRoot.SetActive(false);
	}

	//------------------------------------------------------------
	/**
	 * @brief 更新処理
	 * @param なし
	 * @return なし
	 */
	//------------------------------------------------------------
	private void Update()
	{
		//モデルチェンジ中は表示しない
		if (m_modelObj.m_modelInfo.type != ModelObjectManager.NOWMODELTYPE.e_END) {
			// The head entry is not removed here, so it is shown again from the start once the
			// model change ends.
			m_step = EStep.eWAIT;
			m_speakRoot.SetActive (false);
			return;
		}
		switch(m_step)
		{
		case EStep.eWAIT:
			if (0 < m_dispList.Count) {
				m_linkMode = m_dispList [0].eLinkType;
				m_text.text = m_dispList [0].sText;
				m_url = m_dispList[0].sUrl;
				m_speakRoot.SetActive (true);
				m_TapFinger.SetActive (m_linkMode != eLINK.NONE);
				m_waitTime = m_dispTime;
				// Relies on the enum order, so eWAIT moves to eIN.
				m_step++;
			} else {
				m_speakRoot.SetActive (false);
			}
			break;
		// eIN lasts a single frame before the timed display.
		case EStep.eIN:
			m_step++;
			break;
		case EStep.eDISP:
			m_waitTime -= Time.deltaTime;
			if (m_waitTime <= 0.0f) 
			{
				m_step++;
			}
			break;
		case EStep.eOUT:
			// The queue only shrinks here, or in Refresh, so each entry waits for the ones ahead
			// of it.
			m_dispList.RemoveAt (0);
			m_step = EStep.eWAIT;
			break;
		}
	}

	//------------------------------------------------------------
	/**
	 * @brief 表示を消します。
	 * @param なし
	 * @return なし
	 */
	//------------------------------------------------------------
	public void DispOff()
	{
		// Entries with a link are never cut short and stay for their full display time.
		if (m_step != EStep.eWAIT &&
		    m_linkMode == eLINK.NONE) 
		{
			m_step = EStep.eOUT;
		}
	}

	//------------------------------------------------------------
	/**
	 * @brief 表示が無い状態か調べます。
	 * @param なし
	 * @return 表示がなければtrue
	 */
	//------------------------------------------------------------
	public bool IsEmpty()
	{
		return (m_step == EStep.eWAIT) && (m_dispList.Count == 0);
	}

	//------------------------------------------------------------
	/**
	 * @brief テキストを変更する
	 * @param str Attention（吹きだしの内容）
	 * @param linkMode リンクする画面モード
	 * @param webViewURL WebViewを表示するための表示する先URL(WebViewないならnullでOK)
	 * @return なし
	 */
	//------------------------------------------------------------
	public void ChangeText(string str,eLINK linkMode, string webViewURL = null)
	{
		//ヴォイスナビが表示中なら一つ前の表示は削除をする
		if (m_dispList.Count > 1) {
			// Only the tail is dropped, and only when more than one entry is queued, so the entry
			// currently shown stays while a pending non-link entry is replaced.
			if(m_dispList.Last().eLinkType == eLINK.NONE){
				m_dispList.Remove(m_dispList.Last());
			}
		}
		//タップ不可の表示中ならば消して今回の表示に切り替え
		if ((m_linkMode == eLINK.NONE)) 
		{
			// m_linkMode belongs to the entry last taken from the queue.
			DispOff();
		}
		//表示情報を追加
		stDispInfo info;
		info.sText = str;
		info.eLinkType = linkMode;
		info.sUrl = webViewURL;
		m_dispList.Add(info);
	}

	public void Link()
	{
		if (null == m_homeManager) {
			return;
		}
		switch (m_linkMode) {
			case eLINK.NONE: {
				break;
			}
			case eLINK.MAIL: {
				m_homeManager.ChangeScene("MailBox");
				break;
			}
			case eLINK.THEME: {
				m_homeManager.ChangeScene("theme");
				break;
			}
			case eLINK.FRIEND: {
				m_homeManager.ChangeScene("Friend");
				break;
			}
			//イベントウィンドウは固定で開かせる
			case eLINK.EVENT: {
				// The event announcement opens only when the entry had a URL.
				if(string.IsNullOrEmpty(m_url) == false) {
					m_homeManager.m_announce.SetActive(true);
					m_homeManager.m_announce.GetComponent<Webview>().m_Url = m_url;
				}
				break;
			}
		}
	}

	/**
	 * @brief 情報をリフレッシュさせます。
	 * 
	 */
	public void Refresh()
		{
		// A new list discards every queued message, including the one on screen.
		m_dispList = null;
		m_dispList = new List<stDispInfo>();
		m_linkMode = eLINK.NONE;
		m_step = EStep.eWAIT;
		m_speakRoot.SetActive(false);
	}

	private struct stDispInfo
	{
		public string sText;
		public eLINK eLinkType;
		public string sUrl;
	}
	private enum EStep 
	{
		eWAIT = 0,
		eIN,
		eDISP,
		eOUT,
	}
}

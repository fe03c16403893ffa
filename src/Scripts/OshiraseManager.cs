/*
 * Opens the web view with the same URL up to three times. Update's first frame opens it, each of
 * the next two closes (the object going inactive) reopens it, and after the third close the
 * HomeMenu scene loads.
 */
using UnityEngine;

public class OshiraseManager : MonoBehaviour 
{
	public GameObject m_webView;

	enum eStep_Oshirase
	{
		enStep_Init = 0,
		enStep_Wait1Close,
		enStep_Wait2Close,
		enStep_Wait3Close,
	}

	eStep_Oshirase	m_step = eStep_Oshirase.enStep_Init;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each step waits only on m_webView.activeSelf, so whatever closes the view must
		// deactivate the object for the sequence to advance.
		switch(m_step)
		{
		case eStep_Oshirase.enStep_Init:
			
			m_webView.SetActive(true);
			m_webView.GetComponent<Webview>().m_Url = DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_KORYAKU);
			m_step = eStep_Oshirase.enStep_Wait1Close;
			
			break;
			
		case eStep_Oshirase.enStep_Wait1Close:
			
			//違うアプリケーションを立ち上げている間のことを考えて3回開く
			if(m_webView.activeSelf == false)
			{
				m_webView.SetActive(true);
				m_webView.GetComponent<Webview>().m_Url = DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_KORYAKU);
				m_step = eStep_Oshirase.enStep_Wait2Close;
			}
			break;
			
		case eStep_Oshirase.enStep_Wait2Close:

			//違うアプリケーションを立ち上げている間のことを考えて3回開く
			if(m_webView.activeSelf == false)
			{
				m_webView.SetActive(true);
				m_webView.GetComponent<Webview>().m_Url = DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_KORYAKU);
				m_step = eStep_Oshirase.enStep_Wait3Close;
			}
			break;
			
		case eStep_Oshirase.enStep_Wait3Close:
			if(m_webView.activeSelf == false)
			{
				//3回目のwebviewを閉じたら終了
				GameStateManager.LoadLevel("HomeMenu", false);
			}
			break;
		}
	}
}

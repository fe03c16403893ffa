/*
 * Fills a confirmation window's title, message and reward counts, and can restore its scroll
 * panel. Awake saves the panel's starting position and clip range so that ResetScrollPosition can
 * put both back later. SettingOwakareParam writes the title and message, and shows a signed count
 * with icon and effect for hearts and for tickets, each only when its count is above zero.
 * SettingProtectParam writes only the title and message and leaves the reward widgets as they
 * were.
 */
using UnityEngine;

public class ConfirmMultiCharaWindow : MonoBehaviour 
{
	public GameObject m_TitleLabel;
	public GameObject m_ConfirmMessageLabel;
	public GameObject m_heartIconSprite;
	public GameObject m_heartNumLabel;
	public GameObject m_heartIconEff;
	public GameObject m_ticketIconSprite;
	public GameObject m_ticketNumLabel;
	public GameObject m_ticketIconEff;
	
	private Vector3	m_initScrollPos;
	private Vector4	m_initClipScrollRange;
	public GameObject 		m_sclollPanel;
	
	
	// Use this for initialization
	void Awake()
	{
		// 初期位置を記憶しておく
		m_initScrollPos = m_sclollPanel.transform.localPosition;
		// Taken in Awake, before any scrolling, so these are the panel's initial values.
		m_initClipScrollRange = m_sclollPanel.GetComponent<UIPanel>().clipRange;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	
	///=============================================================================
	/**
	 *	スクロール位置を元に戻す
		@param	None
		@retval	None
	*/
	///=============================================================================
	public void ResetScrollPosition()
	{
		// スクロール位置を戻す
		m_sclollPanel.transform.localPosition = m_initScrollPos;
		// The position and clip range are restored as the same pair saved in Awake.
		m_sclollPanel.GetComponent<UIPanel>().clipRange = m_initClipScrollRange;
	}
	
	///=============================================================================
	/**
	 *	ウインドウにステータス情報を設定する
		@param	heartNum	ハートの数
		@param	tiketNum	チケットの数
		@retval	None
	*/
	///=============================================================================
	public void SettingOwakareParam( int heartNum , int tiketNum )
	{
		// タイトル
		m_TitleLabel.GetComponent<UILabel>().text = "確認";
		// 確認文
		m_ConfirmMessageLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( SystemGlobalText.eCategoryId.SGT_Owakare , (int)Event_Owakare.SGT_Owakare.Confirm_Multi_Chara_Owakare );
		// ハートの数
		if( heartNum > 0 )
		{
			// 符号をつける
			m_heartNumLabel.GetComponent<UILabel>().text = "+" + heartNum.ToString();
			// For example, heartNum 3 shows +3 with its icon and effect, while 0 or a negative
			// count hides all three.
			m_heartNumLabel.SetActive( true );
			m_heartIconSprite.SetActive( true );
			m_heartIconEff.SetActive( true );
		}
		else
		{
			m_heartNumLabel.SetActive( false );
			m_heartIconSprite.SetActive( false );
			m_heartIconEff.SetActive( false );
		}
		
		// チケットの数
		if( tiketNum > 0 )
		{
			// 符号をつける
			m_ticketNumLabel.GetComponent<UILabel>().text = "+" + tiketNum.ToString();
			// Tickets follow the same rule as hearts, independently of them.
			m_ticketNumLabel.SetActive( true );
			m_ticketIconSprite.SetActive( true );
			m_ticketIconEff.SetActive( true );
		}
		else
		{
			m_ticketNumLabel.SetActive( false );
			m_ticketIconSprite.SetActive( false );
			m_ticketIconEff.SetActive( false );
		}
	}
	
	///=============================================================================
	/**
	 *	ウインドウにステータス情報を設定する
		@param	None
		@retval	None
	*/
	///=============================================================================
	public void SettingProtectParam( )
	{
		// タイトル
		m_TitleLabel.GetComponent<UILabel>().text = "確認";
		// 確認文
		m_ConfirmMessageLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( SystemGlobalText.eCategoryId.SGT_Owakare , (int)Event_Owakare.SGT_Owakare.Confirm_Protect_Chara_Owakare );
	}
}

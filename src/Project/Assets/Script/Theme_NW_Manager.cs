/*
 * Handles the theme-list network access as a singleton set in Awake. GetThemeData calls
 * StartAccess, which sets m_eAccessStep to eAccess and passes the matching Network_NW_Base from
 * m_scrNetworkList to SetAccessDelegate. ThemeManager polls IsAccessEnd and then reads the stored
 * list with GetThemeList. SetThemeList and SetPresentData only store what they are given.
 */
using UnityEngine;

public class Theme_NW_Manager : Network_NW_ManagerBase {
	//定義
	public enum eAccessKind{
		eGetThemeData,		//お題データ取得
	}
	//メンバへ
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]{
		new GetThemeData_NW()
	};

	//ここにいろいろ集めるね
	private ThemeItemData[] m_ThemeInfo;
	private int m_themeId;
	private ITEM_DATA m_presentData;

	eAccessKind	m_eAccessKind_Now;

	static private Theme_NW_Manager g_srcInst;

	public void Awake() {
		g_srcInst = this;	//これはAwake処理でしかだめ
		InitAccess ();
	}
	
	/// <summary>
	/// Returns null until an instance's Awake has run.
	/// </summary>
	static public Theme_NW_Manager GetInst(){
		return g_srcInst;
	}
	
	private void InitAccess()
	{
		//ここで行いたい。
		m_eAccessStep = eAccessStep.eInit;
	}
	
	
	public void StartAccess(eAccessKind	eKind){
		//リクエスト開始前に設定
		m_eAccessStep = eAccessStep.eAccess;
		
		//リクエストセット
		m_eAccessKind_Now = eKind;
		switch( eKind ){
			case eAccessKind.eGetThemeData:
				SetAccessDelegate( m_scrNetworkList[(int)m_eAccessKind_Now] );
				break;
			default:
				m_eAccessStep = eAccessStep.eEnd_Error;//来ないようにすませる
				break;
		}
	}
	
	//設定受け取り
	public void GetThemeData()
	{
		StartAccess (eAccessKind.eGetThemeData);
	}
	
	//お題IDとる
	public int GetThemeId()
	{
		return m_themeId;
	}
	
	//お題リストを設定
	public void SetThemeList(ThemeItemData[] themeInfo)
	{
		m_ThemeInfo = themeInfo;
	}
	
	//プレゼントデータを設定
	public void SetPresentData(ITEM_DATA present)
	{
		m_presentData = present;
	}

	//プレゼントデータがほしきゃ
	public ITEM_DATA GetPresentData()
	{
		return m_presentData;
	}
	
	//お題リスト取得
	public ThemeItemData[] GetThemeList()
	{
		return m_ThemeInfo;
	}
}

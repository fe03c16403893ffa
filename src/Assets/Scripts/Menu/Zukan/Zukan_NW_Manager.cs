using UnityEngine;

/// <summary>
/// 図鑑の通信マネージャー( アルバム・フォト・ボイス・メンバーの一覧 )
/// </summary>
public class Zukan_NW_Manager : Network_NW_ManagerBase
{
	/// <summary>
	/// 通信内容タイプ.
	/// </summary>
	public enum eAccessKind
	{
		eAlbumList = 0,		// アルバム一覧
		ePhotoList,			// フォト一覧
		eVoiceList,			// ボイス一覧
		eCharaList,			// メンバー一覧
	};

	// 図鑑でのボイス一覧の取得種別( 全ボイス )
	private const int sc_iVoiceGetType = 1;

	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[] {
		new Zukan_NW_GetAlbumList(),
		new Zukan_NW_GetPhotoList(),
		new Zukan_NW_GetSelectVoiceList(),
		new Zukan_NW_GetCharaList(),
	};

	private static Zukan_NW_Manager g_srcInst = null;

	public void Awake()
	{
		g_srcInst = this;
		m_eAccessStep = eAccessStep.eInit;
	}

	public static Zukan_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	private void StartAccess(eAccessKind eKind)
	{
		m_eAccessStep = eAccessStep.eAccess;
		SetAccessDelegate(m_scrNetworkList[(int)eKind]);
	}

	public void RequestAlbumListAPI()
	{
		StartAccess(eAccessKind.eAlbumList);
	}

	public void RequestPhotoListAPI(int memberID)
	{
		((Zukan_NW_GetPhotoList)m_scrNetworkList[(int)eAccessKind.ePhotoList]).SetMemberID(memberID);
		StartAccess(eAccessKind.ePhotoList);
	}

	public void RequestVoiceListAPI(int memberID)
	{
		Zukan_NW_GetSelectVoiceList voiceList = (Zukan_NW_GetSelectVoiceList)m_scrNetworkList[(int)eAccessKind.eVoiceList];
		voiceList.SetMenberID(memberID);
		voiceList.SetGetType(sc_iVoiceGetType);
		StartAccess(eAccessKind.eVoiceList);
	}

	public void RequestCharaListAPI(int memberID)
	{
		((Zukan_NW_GetCharaList)m_scrNetworkList[(int)eAccessKind.eCharaList]).SetMemberID(memberID);
		StartAccess(eAccessKind.eCharaList);
	}

	public stZukanAlbumInfo[] GetAlbumList()
	{
		return ((Zukan_NW_GetAlbumList)m_scrNetworkList[(int)eAccessKind.eAlbumList]).GetAlbumList();
	}

	public stZukanPhotoInfo[] GetPhotoList()
	{
		return ((Zukan_NW_GetPhotoList)m_scrNetworkList[(int)eAccessKind.ePhotoList]).GetPhotoList();
	}

	public stZukanVoiceInfo[] GetVoiceList()
	{
		return ((Zukan_NW_GetSelectVoiceList)m_scrNetworkList[(int)eAccessKind.eVoiceList]).GetZukanVoiceList();
	}

	public stZukanCharaInfo[] GetCharaList()
	{
		return ((Zukan_NW_GetCharaList)m_scrNetworkList[(int)eAccessKind.eCharaList]).GetCharaList();
	}

	// 入手済みの数
	public int GetPhotoGetNum()
	{
		int num = 0;
		foreach (stZukanPhotoInfo info in GetPhotoList()) { if (info.m_bGet) num++; }
		return num;
	}

	public int GetVoiceGetNum()
	{
		int num = 0;
		foreach (stZukanVoiceInfo info in GetVoiceList()) { if (info.m_bGet) num++; }
		return num;
	}

	public int GetCharaGetNum()
	{
		int num = 0;
		foreach (stZukanCharaInfo info in GetCharaList()) { if (info.m_bGet) num++; }
		return num;
	}
}

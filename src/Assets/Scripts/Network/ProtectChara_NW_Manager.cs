/*
 * Wraps two character-related server calls behind one scene-held singleton: protecting a list of
 * characters and clearing one character's new flag. A caller passes ids to ProtectCharaAPI or
 * OffNewAPI, which stores them on the matching request object and then starts the access through
 * the base class's delegate. The request object is picked from a fixed list indexed by the access
 * kind. When sent, each request object builds its form fields from the stored ids and, on a
 * non-error status, hands the returned JSON to SetMainJsonObj. Awake must run before GetInst is
 * used, because it sets the static instance and resets the access step.
 */
using UnityEngine;
using MiniJSON;

public class ProtectChara_NW_Manager : Network_NW_ManagerBase
{
	/// <summary>
	/// Set in Awake, so GetInst returns null until this component has awoken.
	/// </summary>
	private static ProtectChara_NW_Manager g_srcInst;
    private eAccessKind m_eAccessKind_Now;
    
    public enum eAccessKind
    {
	    eProtectChara = 0,
		eOffNew,
    };

    /// <summary>
    /// The order must match eAccessKind, because StartAccess and both API methods index this array
    /// by casting the enum to int; the same request objects are reused for every call.
    /// </summary>
    private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]{
		new ProtectChara_NW_ProtectChara(),
		new ProtectChara_NW_NewOff(),
	};
    
    //APIクラスのインスタンスを返す
    public static ProtectChara_NW_Manager GetInst()
    {
        return g_srcInst;
    }
    
	public void Awake()
	{
		g_srcInst = this;
		InitAccess();
	}

	//突き合わせ開始
    public void StartAccess(eAccessKind eKind)
    {
    	m_eAccessStep = eAccessStep.eAccess;
    	m_eAccessKind_Now = eKind;
    	// Both known kinds select their request object the same way; any other value ends in the
    	// error step without setting a delegate.
    	switch(m_eAccessKind_Now)
    	{
	    	case eAccessKind.eProtectChara:
				SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
    		break;
    		case eAccessKind.eOffNew:
				SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
    		break;
    		
    		default:
    			m_eAccessStep = eAccessStep.eEnd_Error;
    		break;
    	}
    }
    private void InitAccess()
    {
    	m_eAccessStep = eAccessStep.eInit;
    }
    
    
    public void ProtectCharaAPI(int[] characterIds)
    {
		//キャラクター保護API
    	ProtectChara_NW_ProtectChara networkClass = (ProtectChara_NW_ProtectChara)m_scrNetworkList[(int)eAccessKind.eProtectChara];
    	networkClass.SetProtectCharaList(characterIds);
    	StartAccess(eAccessKind.eProtectChara);
    }

	public void OffNewAPI(int characterId)
	{
		ProtectChara_NW_NewOff networkClass = (ProtectChara_NW_NewOff)m_scrNetworkList[(int)eAccessKind.eOffNew];
		networkClass.SetProtectChara(characterId);
		StartAccess(eAccessKind.eOffNew);
	}
}

public class ProtectChara_NW_ProtectChara : Network_NW_Base
{
	private	int[]	m_characterIdList;
	protected override void InitNetwork()
	{
		SetApiName("character_lock");
	}
    protected override void SetFormParam()
    {
        AddField("api_ver", ""+GameDefine.sc_iAPIVersion, false);
        AddField("page", "character", false); 
        AddField("func", "character_lock", false);
		AddField("aol_id", GameStateManager.GetAolId());  
		// Each id becomes its own numbered field, e.g. ids {5, 9} give chara_seq1=5 and
		// chara_seq2=9; SetProtectCharaList must be called before sending, since a null list
		// throws on Length here.
		for(int count = 0;count < m_characterIdList.Length;count++)
		{
			AddField("chara_seq" + (count + 1), m_characterIdList[count]);
		}
		AddField("platform", GameDefine.GetPlatForm());   
	}

	public void SetProtectCharaList(int[] characterIds)
	{
		m_characterIdList = characterIds;
	}
	protected override void Analysis(stReceivedApiData stData)
	{
		// On an error status the reply is dropped without calling SetMainJsonObj.
		if(IsApiStatusError(stData.iApiStatus))
		{
			return;
		}
		SetMainJsonObj(stData.jsonApiData);
	}
}
///////////////////////////////////////////////////////
public class ProtectChara_NW_NewOff : Network_NW_Base
{
	private	int	m_characterId;
	protected override void InitNetwork()
	{
		SetApiName("character_new_off");
	}
    protected override void SetFormParam()
    {
        AddField("api_ver", ""+GameDefine.sc_iAPIVersion, false);
        AddField("page", "character", false); 
        AddField("func", "character_new_off", false);
		AddField("aol_id", GameStateManager.GetAolId());  
		AddField("chara_seq", m_characterId);   
		AddField("platform", GameDefine.GetPlatForm());
	}
	public void SetProtectChara(int characterId)
	{
		m_characterId = characterId;
	}
	protected override void Analysis(stReceivedApiData stData)
	{
		if(IsApiStatusError(stData.iApiStatus))
		{
			return;
		}
		SetMainJsonObj(stData.jsonApiData);
	}
}

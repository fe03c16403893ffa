//派生クラスをできるだけ少なくする
public class Selneza_NW_Manager : Network_NW_ManagerBase
{
	/// <summary>
	/// Each kind's numeric value is also its index in m_scrNetworkList, so a new kind needs its
	/// handler added at the same position.
	/// </summary>
	public enum eAccessKind
    {
        eSelneza,	//ガチャ引く
    }

    /// <summary>
    /// Set in Awake, so GetInst returns null before then, and the last instance to wake replaces
    /// any earlier one.
    /// </summary>
    static Selneza_NW_Manager g_srcInst;

	Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]
	{
		new Selneza_NW_Selneza(),
	};

	eAccessKind m_eAccessKind_Now;

	public void Awake()
	{
		g_srcInst = this;
		InitAccess();
	}
	public static Selneza_NW_Manager GetInst()
	{
		return g_srcInst;
	}


	//都度設定
	/*!
		リストの取得
		@retval ダスリストを返す
	*/
	public UnitParameter[] GetSelnezaCharacterList()
	{
		// Each getter reads the single handler, so it returns whatever the last parsed response
		// left there, or the handler's initial value before any response.
		Selneza_NW_Selneza scNetworkSelneza = (Selneza_NW_Selneza)(m_scrNetworkList [ (int)eAccessKind.eSelneza ]);
		
		return scNetworkSelneza.GetSelnezaCharacterList();
	}


	public NewCharacterInfo[] GetNewCharacterInfoList()
	{
		Selneza_NW_Selneza scNetworkSelneza = ( Selneza_NW_Selneza)( m_scrNetworkList [ (int)eAccessKind.eSelneza ] );

        return scNetworkSelneza.GetNewCharacterInfoList();
    }
    
	public int GetSelnezaMemberMailInNum()
	{
		Selneza_NW_Selneza scNetworkSelneza = (Selneza_NW_Selneza)( m_scrNetworkList [ (int)eAccessKind.eSelneza ] );

		return scNetworkSelneza.GetMailInNum();
	}

	public bool GetIsBoxSelnezaReset()
	{
		Selneza_NW_Selneza scNetworkSelneza = (Selneza_NW_Selneza)( m_scrNetworkList [ (int)eAccessKind.eSelneza ] );

		return scNetworkSelneza.IsBoxSelnezaReset();
	}

	public ThemeItemData[] GetDialogList()
	{
		Selneza_NW_Selneza scNetworkSelneza = (Selneza_NW_Selneza)( m_scrNetworkList [ (int)eAccessKind.eSelneza ] );

		return scNetworkSelneza.GetDialogList();
	}

	public int GetResult()
	{
		Selneza_NW_Selneza scNetworkSelneza = (Selneza_NW_Selneza)( m_scrNetworkList [ (int)eAccessKind.eSelneza ] );
		
		return scNetworkSelneza.m_result;
	}
  
	//共通
	//初期化(通信開始前)
	void InitAccess()
    {
        m_eAccessStep = eAccessStep.eInit;
    }
    //通信開始
    public void StartAccess(eAccessKind eKind)
    {
        m_eAccessStep = eAccessStep.eAccess;
        m_eAccessKind_Now = eKind;
        // A known kind hands its handler to the base through SetAccessDelegate; any other value
        // ends the access as an error.
        switch( m_eAccessKind_Now )
        {
        case eAccessKind.eSelneza:
            {
                SetAccessDelegate( m_scrNetworkList[ (int)m_eAccessKind_Now ] );
                break;
            }
        default:
            {
                m_eAccessStep = eAccessStep.eEnd_Error;
                break;
            }
        }
    }

	public void SelnezaAPI(EGachaType type)
	{
		Selneza_NW_Selneza scNetworkSelneza = (Selneza_NW_Selneza)( m_scrNetworkList [ (int)eAccessKind.eSelneza ] );
		// The type is stored first, so the form built for this access carries it.
		scNetworkSelneza.SetGachaType( type );
		StartAccess(Selneza_NW_Manager.eAccessKind.eSelneza);
	}
}

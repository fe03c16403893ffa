/*
 * Keeps one persistent manager that stacks up to five popup windows made from prefabs and passes
 * content and button setup on to the topmost one. Callers open a popup with Create and then set it
 * up with ChangeLabel, ChangeName, ChangeImage or ChangeButtonType. All of these act on the entry
 * at m_openPopUpNum - 1, so they must follow a successful Create. When a popup's script reports a
 * press through PushCallFunction, the manager stores the result and destroys the top popup, and
 * callers poll IsPopUpData for the value. A shared background object exists from the first open
 * popup until the last one closes.
 */
using UnityEngine;

public class PopUpManager : MonoBehaviour {
	/// <summary>
	/// Prefabs indexed by the number passed to Create.
	/// </summary>
	public GameObject[] m_popUpPrefabs;
	public GameObject m_popUpBG;
	GameObject m_popUpBGObject;
	public
	bool test;
	/// <summary>
	/// Result of the last normal popup; -1 means no answer since the last Create.
	/// </summary>
	public int m_returnData;
	/// <summary>
	/// Count of open popups, which is also the index of the next free slot in m_popUpObjects.
	/// </summary>
	public int m_openPopUpNum;
	public bool m_specialPop;
	/// <summary>
	/// Result from a special popup; IsPopUpData reads it only while m_specialPop is set.
	/// </summary>
	private
	int m_spRetData;

	protected static PopUpManager instance;

	// 画面ごとのボタン種類の呼び名( 値は eBUTTON_TYPE )
	public enum BUTTON_TYPE { BUTTON_TYPE_OK = eBUTTON_TYPE.CONFIRM, OK = eBUTTON_TYPE.CONFIRM, YES_NO = eBUTTON_TYPE.SELECT }
	public enum buttonType { OKCANCEL = eBUTTON_TYPE.SELECT, RETURN = eBUTTON_TYPE.CONFIRM }
	public enum POP_TYPE { POP_TYPE_NOT = eBUTTON_TYPE.NONE, POP_TYPE_NORMAL = eBUTTON_TYPE.CONFIRM, POP_TYPE_OK = 1 }	// POP_TYPE_OK: はい( ポップアップの返り値 )
	public enum ButtonType { eTwoButton = eBUTTON_TYPE.SELECT }
	public enum ButtonType_1 { e_OK = eBUTTON_TYPE.CONFIRM }
	public enum ButtonType_2 { e_YESorNO = eBUTTON_TYPE.SELECT }
	public enum POPUP_BUTTON_TYPE { OK = eBUTTON_TYPE.CONFIRM, YESNO = eBUTTON_TYPE.SELECT }
	public enum ePopUpButtonType { Title = -1, Ok = eBUTTON_TYPE.CONFIRM }	// Title: 深度の指定無し
	// 画面ごとのポップアップ( m_popUpPrefabs の番号 )の呼び名: どれも標準のポップアップ
	public enum calledId { SONGSELECT = 0 }
	public enum format { OK = 0 }
	public enum ePOPUP_TYPE { MESSAGE = 0 }
	public enum POPUP_ID { INFO = 0 }
	public enum POPUP_TYPE { eDATA = 0 }
	public enum PopupWindowType { eTYPE_A = 0 }
	public enum TemplateType { e_YES = 0 }
	public enum Window { ePopupMessage = 0 }
	/// <summary>
	/// Looks up the scene instance on first access and caches it; returns null if the scene has
	/// none.
	/// </summary>
	public static PopUpManager Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = FindObjectOfType(typeof( PopUpManager )) as PopUpManager;
				if (instance == null) {
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Fixed-size stack of open popups; Create returns false once all five slots are filled.
	/// </summary>
	private
	GameObject[] m_popUpObjects = new GameObject[5];
	
	void Awake() {
		// With more than one object tagged PopUpManager, this one destroys itself; a lone manager
		// is kept alive across scene loads.
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("PopUpManager");

		if (objs.Length > 1) {
			Destroy (this.gameObject);
		} else {
			DontDestroyOnLoad (this.gameObject);
        }
	}
	// Use this for initialization
	void Start () {
		m_openPopUpNum = 0;
		m_returnData = -1;
		m_spRetData = -1;
	}
	
	// Update is called once per frame
	void Update () {
		if ( test ) {
			test = false;
			Create (0, -1);
			ChangeLabel ("TEEEEEEEEEEEEEST");
			ChangeButtonType (2);
		}
	}
	
	/// <summary>
	/// Delegates to CreatePopUp; the enum overloads convert their argument to int first, so
	/// calledId.SONGSELECT opens prefab 0.
	/// </summary>
	public bool Create( int number, int depth = -1, bool special = false ) {
		return CreatePopUp (number, depth, special);
	}
	/// <summary>
	/// Like the other setters, forwards to the PopUpScript of the topmost popup and always returns
	/// true.
	/// </summary>
	public bool ChangeLabel( string str ) {
		m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeLabel (str);
		return true;
	}
	public bool ChangeLabel( string[] str ) {
		m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeLabel (str);
		return true;
	}
	public bool ChangeName( string str ) {
		m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeName (str);
		return true;
	}
	public bool ChangeName( string[] str ) {
		m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeName (str);
		return true;
	}
	public bool ChangeImage( string[] str ) {
		m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeImage (str);
		return true;
	}
	public bool Create( System.Enum number, int depth = -1, bool special = false ) {
		return Create( System.Convert.ToInt32( number ), depth, special );
	}
	public bool Create( int number, System.Enum depth ) {
		return Create( number, System.Convert.ToInt32( depth ) );
	}
	public bool ChangeButtonType( System.Enum type ) {
		return ChangeButtonType( System.Convert.ToInt32( type ) );
	}
	/// <summary>
	/// The int is cast to eBUTTON_TYPE; a value the switch does not list changes nothing but still
	/// returns true.
	/// </summary>
	public bool ChangeButtonType( int type ) {
		return ChangeButtonType ((eBUTTON_TYPE)type);
	}
	/// <summary>
	/// Each case calls one PopUpScript method, which decides which buttons are visible and whether
	/// a tap anywhere counts as a press.
	/// </summary>
	public bool ChangeButtonType( eBUTTON_TYPE type ) {
		switch (type) {
		case eBUTTON_TYPE.NONE:
			m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeNoButton ();
			break;
		case eBUTTON_TYPE.SELECT:
			m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeButtonSelect ();
			break;
		case eBUTTON_TYPE.CONFIRM:
			m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeButtonConfirm ();
			break;
		case eBUTTON_TYPE.SELECT_SCREEN:
			m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeScreenSelect ();
			break;
		case eBUTTON_TYPE.UPDATE:
			m_popUpObjects [m_openPopUpNum - 1].GetComponent<PopUpScript> ().ChangeUpdate ();
			break;
        case eBUTTON_TYPE.EVENT_IINEWARUINE:
            m_popUpObjects[m_openPopUpNum - 1].GetComponent<PopUpScript>().ChangeEventIIneWaruine();
            break;
        }
		
		return true;
	}
	
	private
	bool CreatePopUp( int number, int depth, bool special = false ) {
		// Results are cleared first, so IsPopUpData returns -1 until this new popup is answered.
		m_returnData = -1;
		m_spRetData = -1;
		
		// Fails when five popups are already open or when the prefab index is past the end of
		// m_popUpPrefabs.
		if (m_openPopUpNum >= m_popUpObjects.Length)
			return false;
		if (number >= m_popUpPrefabs.Length)
			return false;
		// Highest depth among every UIWidget in the scene, computed only when another popup is
		// already open.
		int depthMax = 0;
		if ( 0 < m_openPopUpNum ) {
			UIWidget[] widgets = UnityEngine.Object.FindObjectsOfType< UIWidget >();
			foreach( UIWidget widget in widgets ) {
				if ( depthMax < widget.depth ) {
					depthMax = widget.depth;
				}
			}
		}
		m_popUpObjects[m_openPopUpNum] = Instantiate(m_popUpPrefabs[number]) as GameObject;
		m_popUpObjects[m_openPopUpNum].GetComponent< PopUpScript >().SetSpecial( special );
		// Lifts the new popup's widgets above everything shown. For example, with a scene maximum
		// of 12, child widgets of depth 1 and 3 become 13 and 15.
		if ( 0 < m_openPopUpNum ) {
			UIWidget[] childs = m_popUpObjects[m_openPopUpNum].GetComponentsInChildren< UIWidget >();
			foreach( UIWidget child in childs ) {
				child.depth += depthMax;
			}
		}
		
		// A negative depth keeps the popup camera's own depth; otherwise the first camera found in
		// the popup gets the given value.
		if (0 <= depth)
			m_popUpObjects[m_openPopUpNum].GetComponentInChildren< Camera >().depth = depth;
		
		// The background is created only for the first popup in the stack.
		if (0 >= m_openPopUpNum) {
			CreatePopUpBG();
		}

		m_openPopUpNum++;
		// Every new popup starts with the two-button layout, so a caller that wants another layout
		// calls ChangeButtonType after Create.
		ChangeButtonType (eBUTTON_TYPE.SELECT);
		return true;
	}
	
	public
	void CreatePopUpBG()
	{
		m_popUpBGObject = Instantiate( m_popUpBG ) as GameObject;
	}
	
	public
	void DestroyPopUpBG()
	{
		Destroy( m_popUpBGObject );
	}
	
	/// <summary>
	/// Called by PopUpScript when a popup closes. A special result goes to its own slot and raises
	/// m_specialPop so that IsPopUpData prefers it; then the top popup is destroyed.
	/// </summary>
	public
	void PushCallFunction( int number, bool special = false ) {
		if ( !special ) {
			m_returnData = number;
		} else {
			m_specialPop = true;
			m_spRetData = number;
		}
		
		DestroyFrontPopUp();
	}
	
	public
	void DestroyFrontPopUp()
	{
		// The count is decremented only when the slot holds an object, so it keeps matching the
		// live popups.
		if ( m_popUpObjects[m_openPopUpNum - 1] != null ) {
		Destroy( m_popUpObjects[m_openPopUpNum - 1] );
		m_popUpObjects[m_openPopUpNum - 1] = null;
		m_openPopUpNum--;
		}
		
		// The background is removed once no popup is left open.
		if ( 0 >= m_openPopUpNum ) {
			DestroyPopUpBG();
		}
	}
	
	// ポップアップ処理が終了された数値を返す関数
	// 特殊処理を優先して返します。
	public int IsPopUpData() {
		// Example: a normal popup answered 1 and a special one answered 0, so this returns 0 and
		// clears m_specialPop, and the next call returns 1. While nothing has been answered it
		// returns -1.
		int ret = m_returnData;
		
		if ( 0 <= m_returnData )
			ret = m_returnData;
		
		if ( m_specialPop && 0 <= m_spRetData ) {
			ret = m_spRetData;
			m_specialPop = false;
		}
		
		return ret;
	}
	// タッチ無効時間設定
	public
	void SetIgnoreTouchTime( float time ) {
		// Forwards to the top popup, which restarts its tap-ignore timer with this length.
		m_popUpObjects[m_openPopUpNum - 1].GetComponent< PopUpScript >().SetIgnoreTouchTime( time );
	}
	public bool SetTutorialProgress(int[] num, int[] page = null)
	{
		m_popUpObjects[m_openPopUpNum- 1].GetComponent<PopUpScript>().SetTutorialProgress(num, page);
        return true;
	}
	/// <summary>
	/// Switches the whole tutorial background object on or off, while TutorialBGNoEnable keeps it
	/// active and only turns off its sprites.
	/// </summary>
	public void SetTutorialBG(bool flag)
	{
		m_popUpObjects[m_openPopUpNum - 1].GetComponent<PopUpScript>().m_tutorialBG.gameObject.SetActive(flag);
	}

    public void TutorialBGNoEnable()
	{
		GameObject tutorialBG = m_popUpObjects[m_openPopUpNum - 1].GetComponent<PopUpScript>().m_tutorialBG;
		UISprite[] sprites = tutorialBG.GetComponentsInChildren<UISprite>();
		foreach (UISprite bgSprites in sprites)
		{
			bgSprites.enabled = false;
		}
	}
	//! ポップアップの背景色を変更
	public void ChangePopUpBGColor(Color color)
	{
		// Does nothing when no background is open.
		if (m_popUpBGObject == null)
		{
			return;
		}
		
		foreach(GameObject spriteObject in m_popUpBGObject.GetAllCommponent<UISprite>())
		{
			UISprite sprite = spriteObject.GetComponent<UISprite>();
			// Only sprites with this exact name are recoloured.
			if (sprite.name == "common_pop_bg_00")
			{
				sprite.color = color;
			}
		}
	}
	/// <summary>
	/// Forwards to the top popup; 0 removes its point icon and any other number shows or updates
	/// it.
	/// </summary>
	public
	void SetPointIcon( int num ) {
		m_popUpObjects[m_openPopUpNum - 1].GetComponent< PopUpScript >().PointIconSet( num );
	}
}

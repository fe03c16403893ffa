/*
 * Drives the first-time member selection screen as a state machine polled in Update. It creates a
 * user under a fresh GUID, keeps the returned aol id, requests the selectable members through
 * FirstUserSelectMember_NW_Manager and shows a start popup; once that popup is answered it builds
 * one scroll item per member. A tapped item (reported through PushOshimenItem) opens a detail
 * window, and PressDecide leads to a confirmation popup. Confirming stores the member's ID in
 * GameStateManager and loads StartUp, while cancelling or closing the detail returns to the list.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class FirstOshihenManager : MonoBehaviour
{
	private string[] m_sortItems = new string[]
	{
		"名前 昇順",
		"名前 降順",
	};

	private enum OshimenStep
	{
		enInit,
		enWaitUserCreate,
		enWaitUserLogin,
		enWaitGetListAPI,
		enWaitStartPopUp,
		enWaitDecideOshimen,
		enWaitDeteil,
		enWaitPopUp,
		enWaitSort,
	};

	public GameObject m_MemberScrollPanel;
	public GameObject m_MemberScrollGrid;
	public GameObject	m_MemberScrollPref;
	public GameObject	m_MemberScrollRoot;
	/// <summary>
	/// One instantiated scroll item per member, in member-list order; the index given to each
	/// OshimenItem is what Update uses to look the member up again.
	/// </summary>
	private GameObject[] m_PhotoItems;

	public GameObject m_characterDeteil;

	public GameObject m_sortUIRoot;
	public GameObject m_sortPanel;
	public GameObject m_sortItemGrid;
	public GameObject m_sortItemPref;
	private GameObject[] m_sortItemObjs;
	public GameObject m_sortButtonLabel;

	public GameObject[] m_ActiveOffObjects;

	public GameObject m_DecideButton;
	public GameObject m_returnButton;


	/// <summary>
	/// Captured in Awake so CreateMemberItem can put the scroll panel back to its starting offset
	/// and clip after rebuilding the items.
	/// </summary>
	private Vector3 m_panelInitPos;
	private Vector4 m_panelClipInit;

	OshimenStep       m_step;
	GameObject        m_choiceObj;

	bool				m_PushDecide = false;

	/// <summary>
	/// Vertical spacing between sort rows, and also the step GetIndex uses to turn the sort panel's
	/// y offset into a row index.
	/// </summary>
	private float		m_leftSelectSizeThreshold = 60f;

	void Awake()
	{
		m_panelInitPos = m_MemberScrollPanel.transform.localPosition;
		m_panelClipInit = m_MemberScrollPanel.GetComponent < UIPanel >().clipRange;
	}

	// Use this for initialization
	void Start()
	{
		// BGMを再生
		SoundManager.Instance.PlayHomeBGM();

		// Everything interactive stays hidden until the member list has arrived and the start
		// popup has been answered.
		m_MemberScrollRoot.SetActive( false );
		m_sortUIRoot.SetActive( false );
		for ( int i = 0; i < m_ActiveOffObjects.Length; i++ )
		{
			m_ActiveOffObjects[i].SetActive( false );
		}

		m_DecideButton.SetActive( false );
		m_DecideButton.GetComponent < UIButton >().isEnabled = false;

		m_returnButton.SetActive( false );

		m_MemberScrollRoot.SetActive( false );

		// チュートリアル機能を初期化
		TutorialManager.Instance.Init();

		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0, 158));	//推しメンを選んでね
		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0, 236));	//推しメンを選ぶ(サブタイトル)
	}
	
	// Update is called once per frame
	void Update()
	{
		switch ( m_step )
		{
			case OshimenStep.enInit:
			{
				// Every run of this step makes a new GUID and stores it under the "guid"
				// PlayerPrefs key before sending it with the selected group.
				string guidStr = System.Guid.NewGuid().ToString();  //guid作成
				PlayerPrefs.SetString("guid", guidStr);
				InitialInput_NW_Manager.GetInst().UserCreate(guidStr, GameStateManager.g_selectedGroup);
				m_step = OshimenStep.enWaitUserCreate;
			}
			break;
			case OshimenStep.enWaitUserCreate:
			{
				if (InitialInput_NW_Manager.GetInst().IsAccessEnd())
				{
					// The aol id must reach GameStateManager before the member list request
					// starts, because that request sends GameStateManager.GetAolId().
					PlayerPrefs.SetInt("aolId", InitialInput_NW_Manager.GetInst().GetAolId());
					GameStateManager.SetAolId(InitialInput_NW_Manager.GetInst().GetAolId());

					m_step = OshimenStep.enWaitStartPopUp;
					FirstUserSelectMember_NW_Manager.GetInst().GetMemberListAPI();
				}
			}
			break;
			
			case OshimenStep.enWaitStartPopUp:
			{
				// Once the member list request ends, a three-line start popup is shown, and the
				// next step waits for its answer.
				if ( FirstUserSelectMember_NW_Manager.GetInst().IsAccessEnd() )
				{
					PopUpManager.Instance.Create(5, -1, false);
					PopUpManager.Instance.ChangeLabel(new string[]{ SystemGlobalText.Instance.GetText( 3, 155 ),
																	SystemGlobalText.Instance.GetText( 3, 156 ),
																	SystemGlobalText.Instance.GetText( 3, 157 )});
					m_step = OshimenStep.enWaitGetListAPI;
				}
			}
			break;
			
			case OshimenStep.enWaitGetListAPI:
			{
				// -1 counts as no answer yet; any other value builds the member items.
				if ( PopUpManager.Instance.m_returnData != -1 )
				{
					m_DecideButton.SetActive( true );
					CreateMemberItem();
					m_step = OshimenStep.enWaitDecideOshimen;
				}
			}
			break;

			case OshimenStep.enWaitDecideOshimen:
			{
				if ( m_choiceObj != null )
				{
					m_characterDeteil.SetActive( true );

					UnitParameter[] listMember = FirstUserSelectMember_NW_Manager.GetInst().GetMemberList();
					UnitParameter memberParam = listMember[m_choiceObj.GetComponent < OshimenItem >().GetIndex()];
					m_characterDeteil.GetComponent < CharacterDeteilWindow >().CreateCharaDeteil( memberParam );

					m_MemberScrollRoot.SetActive( false );

					m_step = OshimenStep.enWaitDeteil;

					m_DecideButton.GetComponent < UIButton >().isEnabled = true;

					m_returnButton.SetActive( true );
				}
			}
			break;

			case OshimenStep.enWaitDeteil:
			{
				// Decide is checked first; otherwise closing the detail window (PressReturn
				// deactivates it) sends the screen back to the list.
				if ( m_PushDecide )
				{
					m_characterDeteil.SetActive( false );
	
					m_step = OshimenStep.enWaitPopUp;
					PopUpManager.Instance.Create( 0, -1, false );
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(3, 158));

					m_DecideButton.GetComponent < UIButton >().isEnabled = false;

					m_returnButton.SetActive( false );
				}
				else if ( !m_characterDeteil.activeSelf )
				{
					m_step = OshimenStep.enWaitDecideOshimen;
					// Cleared so PushOshimenItem accepts the next tap, since it keeps only the
					// first tap while a choice is held.
					m_choiceObj = null;

					m_MemberScrollRoot.SetActive( true );

					m_DecideButton.GetComponent < UIButton >().isEnabled = false;

					m_returnButton.SetActive( false );
				}
			}
			break;

			case OshimenStep.enWaitPopUp:
			{
				// 1 confirms the chosen member and loads StartUp, 0 goes back to the list, and any
				// other value keeps waiting.
				if ( PopUpManager.Instance.m_returnData == 1 )
				{
					GameStateManager.g_InitialInputChoiceChara = m_choiceObj.GetComponent < OshimenItem >().GetID();
					GameStateManager.LoadLevel( "StartUp", false );
					m_MemberScrollRoot.SetActive( false );
				}
				else if ( PopUpManager.Instance.m_returnData == 0 )
				{
					m_step = OshimenStep.enWaitDecideOshimen;
					m_choiceObj = null;
					m_PushDecide = false;
					m_MemberScrollRoot.SetActive( true );
				}
			}
			break;

			case OshimenStep.enWaitSort:
			{
				if ( !m_sortUIRoot.activeSelf )
				{
					m_step = OshimenStep.enWaitDecideOshimen;

					// GetIndex returns -1 for an offset outside the rows, which leaves the current
					// order and button label unchanged.
					int sortIndex = GetIndex();
					if ( sortIndex >= 0 )
					{
						SortABC();
						m_sortButtonLabel.GetComponent < UILabel >().text = m_sortItems[sortIndex];
					}

					m_choiceObj = null;
					m_MemberScrollRoot.SetActive( true );
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Destroys any earlier items, then places one item per member 250 units apart along x (i = 3
	/// lands at x = 750), and restores the panel offset and clip captured in Awake so the list
	/// starts from its beginning.
	/// </summary>
	public void CreateMemberItem()
	{
		UnitParameter[] listMemberAll = FirstUserSelectMember_NW_Manager.GetInst().GetMemberList();

		m_MemberScrollRoot.SetActive( true );

		if ( m_PhotoItems != null )
		{
			for (int i = 0; i < m_PhotoItems.Length; i++)
			{
				if (m_PhotoItems[i] != null)
				{
					GameObject.Destroy(m_PhotoItems[i]);
					m_PhotoItems[i] = null;
				}
			}
		}
		m_PhotoItems = new GameObject[listMemberAll.Length];
		for (int i = 0; i < m_PhotoItems.Length ; i++)
		{
			GameObject scrollItem = GameObject.Instantiate(m_MemberScrollPref, Vector3.zero, Quaternion.identity) as GameObject;
			scrollItem.transform.parent = m_MemberScrollGrid.transform;
			scrollItem.transform.localScale = Vector3.one;
			scrollItem.transform.localPosition = Vector3.zero;
			scrollItem.transform.localPosition = new Vector3( 250f * i, 0f, 0f );

			scrollItem.GetComponent < OshimenItem >().CreateOshimenItem(this.gameObject, i, listMemberAll[i].id, SystemGlobalText.Instance.GetText(4, listMemberAll[i].id), 1);
			m_PhotoItems[i] = scrollItem;
		}

		m_MemberScrollPanel.transform.localPosition = m_panelInitPos;
		m_MemberScrollPanel.GetComponent < UIPanel >().clipRange = m_panelClipInit;
	}
	
	/// <summary>
	/// Shows the sort UI and creates its rows only on the first call, stacked downward by
	/// m_leftSelectSizeThreshold (the second row sits at y = -60); later calls reuse them.
	/// </summary>
	void CreateSortItems()
	{
		m_sortUIRoot.SetActive( true );

		if ( m_sortItemObjs == null )
		{
			m_sortItemObjs = new GameObject[5];
			for (int i = 0 ; i < m_sortItems.Length ; i++)
			{
				GameObject sortItem = GameObject.Instantiate(m_sortItemPref, Vector3.zero, Quaternion.identity) as GameObject;
				sortItem.transform.parent = m_sortItemGrid.transform;
				sortItem.transform.localScale = Vector3.one;
				sortItem.transform.localPosition = Vector3.zero;
				sortItem.transform.localPosition = new Vector3(0f, -m_leftSelectSizeThreshold * i, 0f);
				
				sortItem.GetComponent < PopUpSortItem >().SetText( m_sortItems[i] );
						
				m_sortItemObjs[i] = sortItem;
			}
		}
	}
	
	/// <summary>
	/// Reorders items on screen only: they are laid out 250 units apart in descending order of
	/// their name text, with "a" as the key for an item lacking OshimenItem, while m_PhotoItems
	/// keeps member-list order.
	/// </summary>
	public void SortABC()
	{
		if ( m_PhotoItems != null )
		{
			GameObject[] tempSortObj = m_PhotoItems.OrderByDescending( t =>  {OshimenItem item = t.GetComponent < OshimenItem >();return (item == null ? "a" : SystemGlobalText.Instance.GetText(4, item.GetID()));}).ToArray();
			int index = 0;
			foreach( var data in tempSortObj )
			{
				data.transform.localPosition = new Vector3( 250f * index, 0f, 0f );
				index++;
			}
		}
	}

	public void PushSortDecide()
	{
		m_sortUIRoot.SetActive( false );
	}
	
	/// <summary>
	/// Takes the whole number of rows plus one when the remainder passes half a row. For y = 40,
	/// the remainder 40 exceeds 30 and 40 / 60 truncates to 0, giving 1; y = 20 gives 0. Results
	/// outside 0 to m_sortItemObjs.Length - 1 become -1.
	/// </summary>
	public int GetIndex()
	{
		float	position = m_sortPanel.transform.localPosition.y;
		float	mod = position % m_leftSelectSizeThreshold;
		int		index = -1;
		
		position /= m_leftSelectSizeThreshold;
		if ( mod > m_leftSelectSizeThreshold / 2f )
		{
			if (( (int)position + 1 < m_sortItemObjs.Length ) && ( (int)position + 1 >= 0 ))
			{
				index = (int)position + 1;
			}
		}
		else
		{
			if (( (int)position < m_sortItemObjs.Length ) && ( (int)position >= 0 ))
			{
				index = (int)position;
			}
		}

		return index;
	}

	public void PushOshimenItem( GameObject obj )
	{
		if ( m_choiceObj == null )
		{
			m_choiceObj = obj;
		}
	}

	public void PushSort()
	{
	}
	
	public void PressDecide()
	{
		m_PushDecide = true;
	}

	public void PressReturn()
	{
		m_characterDeteil.SetActive( false );
	}
}

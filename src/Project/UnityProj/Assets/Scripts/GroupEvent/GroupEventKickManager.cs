/*
 * Runs the screen where the player picks other members of the current theater to remove, confirms
 * the choice and sends the request. A KickStep state machine in Update drives it: eCreate builds
 * one selectable item per member from GameStateManager.g_theaterDetailInfo, and eMain enables the
 * decide button while any item is checked. PressDecide moves to the confirmation panel and then
 * sends the IDs collected by CreateKickMember, after which eWait polls GroupEvent_NW_Manager until
 * a result arrives. Success shows the completion panel; every other result code shows a popup,
 * after which the "group_event" scene is loaded.
 */
using UnityEngine;

public class GroupEventKickManager : MonoBehaviour {

	public enum KickStep
	{
		e_NONE,
		eCreate,		//客席作成

		eMain,			//追放客席選択

		eCheak,			//追放確認画面

		eWait,			//待ち

		eEnd,			//処理終わり

		ePopup,			//エラーポップアップ

	    
	}

	/*---------------------------------------------------------------------*
	* public 
	*----------------------------------------------------------------------*/
	public GameObject m_kick_item_prefab;			//追放選択アイテムプレハブ
	/// <summary>
	/// Sized to every detail entry but filled only up to m_kick_num, so loops over it must stop at
	/// m_kick_num.
	/// </summary>
	public GroupEventkickItem[] m_kick_item;			//追放選択アイテムスクリプト配列
	public GameObject m_kickItemGrid;				//追放選択配列ゲームオブジェクト

	public UILabel m_kick_member_name;				//追放画面表示用ラベル
	public GameObject m_listObj;						//追放選択画面ゲームオブジェクト
	public GameObject m_cheakObj;					//追放確認画面ゲームオブジェクト
    public GameObject m_completionObj;                     //決定完了画面オブジェクト
	
	public BoxCollider m_list_decide;				//決定ボタンコライダー
	public UIButton m_list_decide_btn;				//決定ボタンスクリプト
	
	public int[]	   m_kick_member;	    		//追放する人のIDリスト
	public int		   m_kick_num;     		        //追放可能人数表示用 = 客席の数
	
	public KickStep m_step;
	

	/*---------------------------------------------------------------------*
	* private 
	*----------------------------------------------------------------------*/

	
	// Use this for initialization
	void Start () {
		// Item creation is deferred to the first Update through the eCreate step.
		m_step = KickStep.eCreate;
	}

    // Update is called once per frame
	void Update ()
	{
	    switch(m_step)
		{
			case KickStep.eCreate:
				CreateKickItem();
				m_step = KickStep.eMain;
				break;
	        case KickStep.eMain:
				// Re-evaluated every frame, so the decide button turns on and off as items are
				// checked and unchecked.
				m_list_decide.enabled = this.CanPush();
				m_list_decide_btn.enabled = this.CanPush();
				break;
			case KickStep.eWait:
				// Nothing happens until the network access has finished; the step stays eWait in
				// the meantime.
				if(GroupEvent_NW_Manager.GetInst().IsAccessEnd())
				{
					int result = GroupEvent_NW_Manager.GetInst().GetKickResult();
					
					switch(result)
					{
						// Only this code counts as success; the following cases differ only in the
						// popup text id, and all of them lead to ePopup.
						case (int)eRETURN_CODE.RET_AP_GROUPEVENT_KICK:
				            m_completionObj.SetActive(true);
				            m_step = KickStep.eEnd;
						break;
						case (int)eRETURN_CODE.RET_E_KICK_DISABLE:
							PopUpManager.Instance.Create(0);
							PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
							PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(eTEXT_ID.COMPLEX,542));
							m_step = KickStep.ePopup;
						break;
						case (int)eRETURN_CODE.RET_A_NODATA_ACCEPT:
						    PopUpManager.Instance.Create(0);
						    PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
						    PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(eTEXT_ID.COMPLEX,566));
						    m_step = KickStep.ePopup;
						break;
						case (int)eRETURN_CODE.RET_E_KICK_OTHER:
							PopUpManager.Instance.Create(0);
							PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
							PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(eTEXT_ID.COMPLEX,544));
							m_step = KickStep.ePopup;
						break;
						case (int)eRETURN_CODE.RET_EN_TAI_F_TAI:
							PopUpManager.Instance.Create(0);
							PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
							PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(eTEXT_ID.COMPLEX,540));
							m_step = KickStep.ePopup;
						break;
						case (int)eRETURN_CODE.RET_E_NODATA_SSE:
						   PopUpManager.Instance.Create(0);
						   PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
						   PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(eTEXT_ID.COMPLEX,567));
						   m_step = KickStep.ePopup;
						break;
						case (int)eRETURN_CODE.RET_E_NODATA_E_PASSWORD:
						   PopUpManager.Instance.Create(0);
						   PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
						   PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(eTEXT_ID.COMPLEX,568));
						   m_step = KickStep.ePopup;
						break;
						default:
				            PopUpManager.Instance.Create(0);
							PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
							PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(eTEXT_ID.COMPLEX,548));
							m_step = KickStep.ePopup;
						break;
					}

					// The confirmation panel is hidden whatever the result was.
					m_cheakObj.SetActive(false);
				}							
				break;
				case KickStep.ePopup:
				// Leaves for the group_event scene once the popup reports a return value of 0 or
				// more.
				if(0 <= PopUpManager.Instance.m_returnData)
				{
					Application.LoadLevel ("group_event");
				}
				break;
		}
	}
	
	
	//追放する人のオブジェクト作成
	public void CreateKickItem()
	{
		// Creates one item per detail entry except the player's own, counting them in m_kick_num.
		m_kick_num = 0;
		m_kick_item = new GroupEventkickItem[GameStateManager.g_theaterDetailInfo.Length];

		for(int i = 0; i < GameStateManager.g_theaterDetailInfo.Length; i++)
		{
			// The player's own entry is skipped, so they cannot select themselves.
			if(GameStateManager.g_theaterDetailInfo[i].m_aolId != GameStateManager.GetAolId())
			{
				
				GameObject work;
				work = Instantiate(m_kick_item_prefab) as GameObject;
				work.transform.parent = m_kickItemGrid.transform;
				// Items are stacked 60 units apart going down, so the third created item sits at y
				// = -120.
				work.transform.localPosition = new Vector3(0,0 - 60 * m_kick_num,0);
				work.transform.localScale = Vector3.one;

				
				work.GetComponent<GroupEventkickItem>().SetDetailInfo(GameStateManager.g_theaterDetailInfo[i],GetComponent<GroupEventKickManager>());
				
				
				m_kick_item[m_kick_num] = work.GetComponent<GroupEventkickItem>();
				
				m_kick_num++;
			}
		}
	}
	

	/// <summary>
	/// Back button: in eMain it leaves the screen, in eCheak it returns to the list, and other
	/// steps ignore it.
	/// </summary>
	void PressReturn()
	{
		switch(m_step)
		{
			case KickStep.eMain:
				Application.LoadLevel ("group_event");
				break;
			case KickStep.eCheak:
			
				m_listObj.SetActive(true);
				m_cheakObj.SetActive(false);
				
				m_step = KickStep.eMain;
				break;
		}
	}
	
	/// <summary>
	/// Decide button: in eMain it moves to confirmation only if CanPush is true, in eCheak it sends
	/// m_kick_member and waits, and in eEnd it leaves the screen.
	/// </summary>
	void PressDecide()
	{
		switch(m_step)
		{
			case KickStep.eMain:
				if(this.CanPush())
				{
					m_cheakObj.SetActive(true);
					m_listObj.SetActive(false);
					
					m_step = KickStep.eCheak;
					
					CreateKickMember();
				}
				break;
			case KickStep.eCheak:
				GroupEvent_NW_Manager.GetInst().GroupEventKick(m_kick_member);
				
				m_step = KickStep.eWait;
				break;
			case KickStep.eEnd:
				 Application.LoadLevel ("group_event");
				break;
		}
	}
	
	//追放リスト作成
	public void CreateKickMember()
	{
		// Gathers checked items into a newline-separated name list for the confirmation label and
		// a comma-separated ID string, then splits and parses that string into m_kick_member, so
		// checked IDs 12 and 34 give "12,34" and then {12, 34}. PressDecide calls this only after
		// CanPush found a checked item.
		string		 idKick		= string.Empty;
		
		m_kick_member_name.text = string.Empty;
		
		for( int i=0 ; i < m_kick_num ; ++i )
		{
			if(m_kick_item[i].m_cheak_mark.activeSelf)
			{
				//ID
				if(idKick == string.Empty)
				{
					idKick += m_kick_item[i].m_detailInfo.m_aolId;
					
					m_kick_member_name.text += m_kick_item[i].m_detailInfo.m_handle;
				}
				else
				{
					idKick += "," + m_kick_item[i].m_detailInfo.m_aolId;
					
					m_kick_member_name.text += "\n" + m_kick_item[i].m_detailInfo.m_handle;
				}
			}
		}
		
		string [] idResult = idKick.Split (',');
		
		m_kick_member = new int[idResult.Length];
		
		for(int i = 0 ; i < idResult.Length ; i++)
		{	
			
			m_kick_member[i] = int.Parse(idResult[i]);
		}
	}
	
	/// <summary>
	/// Returns true as soon as any created item has its check mark active, and false when none is
	/// checked or no items exist.
	/// </summary>
	public bool CanPush()
	{
		for (int i = 0; i < m_kick_num; ++i)
		{
			if(m_kick_item[i].m_cheak_mark.activeSelf == true)
			{
				return true;
			}
		}
	
		return false;
	}
}

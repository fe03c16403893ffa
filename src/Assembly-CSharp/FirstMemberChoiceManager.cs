/*
 * Runs a per-frame state machine that fetches a member list, shows popups, lets the player fill
 * four member slots, sends the choice, then sets up and requests a live before loading another
 * scene. Update moves m_step forward one stage at a time by polling the network managers'
 * IsAccessEnd and PopUpManager's m_returnData. SelectFaceItem fills or clears slots and enables
 * the decide button only when every slot is filled. PressDecide sets a flag that Update turns into
 * a confirmation popup, and declining that popup returns to choosing.
 */
using UnityEngine;

public class FirstMemberChoiceManager : MonoBehaviour
{
	/// <summary>
	/// Stages of Update; most of them wait on a request or a popup answer before advancing.
	/// </summary>
	private enum ProtectCharaStep
	{
		Init,
		WaitGetList,
		WaitPopUp,
		WaitChoice,
		WaitConfirm,
		WaitProtectAPI,
		WaitLastPopUp,
		WaitGetUnit,
		WaitStart,
		WaitReGetListAPI,
		WaitRoginAPI
	}

	public GameObject[] m_ActiveOffObjects;

	public GameObject m_charaListRoot;

	public GameObject m_charaGrid;

	public GameObject m_charaPanel;

	public GameObject m_charaPref;

	public GameObject m_common;

	public GameObject m_decideBuuton;

	/// <summary>
	/// Set by PressDecide. While true, SelectFaceItem ignores taps. Cleared when the confirmation
	/// is declined.
	/// </summary>
	private bool m_bdecideList;

	public GameObject m_SortPoint;

	/// <summary>
	/// A null entry is an empty slot; the array length is the number of members that must be
	/// chosen.
	/// </summary>
	private GameObject[] m_selectObjects = new GameObject[4];

	private int m_choiceNum;

	private ProtectCharaStep m_step;

	private void Awake()
	{
	}

	/// <summary>
	/// The list and common UI stay hidden until the first popup is answered, and the counter starts
	/// at zero.
	/// </summary>
	private void Start()
	{
		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(SystemGlobalText.TEXT_TYPE.SELECT, 158));
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(SystemGlobalText.TEXT_TYPE.SELECT, 236));
		UpdateSyoukei(0);
		m_charaListRoot.SetActive(value: false);
		m_common.SetActive(value: false);
		for (int i = 0; i < m_ActiveOffObjects.Length; i++)
		{
			m_ActiveOffObjects[i].SetActive(value: false);
		}
	}

	private void Update()
	{
		switch (m_step)
		{
		// The decide button is disabled so nothing can be confirmed before every slot is filled.
		case ProtectCharaStep.Init:
			FirstUserSelectMember_NW_Manager.GetInst().GetMemberListAPI();
			m_step = ProtectCharaStep.WaitGetList;
			m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
			m_decideBuuton.GetComponent<BoxCollider>().enabled = false;
			break;
		case ProtectCharaStep.WaitGetList:
		{
			if (!FirstUserSelectMember_NW_Manager.GetInst().IsAccessEnd())
			{
				break;
			}
			PopUpManager.Instance.Create(5, -1);
			PopUpManager.Instance.ChangeLabel(new string[2]
			{
				SystemGlobalText.Instance.GetText(SystemGlobalText.TEXT_TYPE.LESSON, 159),
				SystemGlobalText.Instance.GetText(SystemGlobalText.TEXT_TYPE.LESSON, 160)
			});
			m_step = ProtectCharaStep.WaitPopUp;
			break;
		}
		case ProtectCharaStep.WaitPopUp:
			// -1 means the popup has no answer yet; any other value builds and shows the member
			// list.
			if (PopUpManager.Instance.m_returnData != -1)
			{
				CreateMemberItem(FirstUserSelectMember_NW_Manager.GetInst().GetMemberList());
				m_step = ProtectCharaStep.WaitChoice;
				m_charaListRoot.SetActive(value: true);
				m_common.SetActive(value: true);
			}
			break;
		case ProtectCharaStep.WaitChoice:
			// Needs both a full selection and a decide press. The button is disabled again so it
			// cannot be pressed while the confirmation is open.
			if (m_choiceNum == m_selectObjects.Length && m_bdecideList)
			{
				m_step = ProtectCharaStep.WaitConfirm;
				m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
				m_decideBuuton.GetComponent<BoxCollider>().enabled = false;
				PopUpManager.Instance.Create(0, -1);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.TEXT_TYPE.LESSON, 161));
			}
			break;
		case ProtectCharaStep.WaitConfirm:
		{
			// 1 counts as yes and 0 as no; any other value, such as -1, keeps waiting.
			if (PopUpManager.Instance.m_returnData == 1)
			{
				m_step = ProtectCharaStep.WaitProtectAPI;
				// Index 0 holds the earlier chosen character, and indexes 1 to 4 hold the slot
				// member ids or -1 for an empty slot. For example, picks with ids 12, 7, 30 and 5
				// give {g_InitialInputChoiceChara, 12, 7, 30, 5}.
				int[] array = new int[5] { 0, 0, 0, 0, 0 };
				array[0] = GameStateManager.g_InitialInputChoiceChara;
				for (int j = 1; j < array.Length; j++)
				{
					if (m_selectObjects[j - 1] != null)
					{
						UnitParameter param = m_selectObjects[j - 1].GetComponent<LessonFaceItem>().GetParam();
						array[j] = param.id;
					}
					else
					{
						array[j] = -1;
					}
				}
				FirstUserSelectMember_NW_Manager.GetInst().MemberSetAPI(array, 1);
			}
			else if (PopUpManager.Instance.m_returnData == 0)
			{
				// Clearing the flag lets SelectFaceItem accept taps again.
				m_step = ProtectCharaStep.WaitChoice;
				m_bdecideList = false;
				m_decideBuuton.GetComponent<UIButton>().isEnabled = true;
				m_decideBuuton.GetComponent<BoxCollider>().enabled = true;
				m_decideBuuton.GetComponent<UIButton>().isEnabled = true;
			}
			break;
		}
		case ProtectCharaStep.WaitProtectAPI:
			if (FirstUserSelectMember_NW_Manager.GetInst().IsAccessEnd())
			{
				m_step = ProtectCharaStep.WaitLastPopUp;
				PopUpManager.Instance.Create(5, -1);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.TEXT_TYPE.LESSON, 162));
			}
			break;
		case ProtectCharaStep.WaitLastPopUp:
			if (PopUpManager.Instance.m_returnData != -1)
			{
				HomeMenu_NW_Manager.GetInst().GetUnitData();
				m_step = ProtectCharaStep.WaitGetUnit;
			}
			break;
		// Fills g_LiveData with fixed live settings and a helper member, copies that member into
		// g_UnitData[0, 5], sets g_tutorial, then requests the live start.
		case ProtectCharaStep.WaitGetUnit:
			if (HomeMenu_NW_Manager.GetInst().IsAccessEnd())
			{
				GameStateManager.g_LiveData.UnitNo = 0;
				GameStateManager.g_LiveData.SongNo = 4;
				GameStateManager.g_LiveData.StageNo = 1;
				GameStateManager.g_LiveData.Difficulty = 1;
				GameStateManager.g_LiveData.GameId = 1;
				GameStateManager.g_LiveData.HelperData = default(MyPageInfo);
				GameStateManager.g_LiveData.HelperData.m_centerMemberParam.id = 1;
				GameStateManager.g_LiveData.HelperData.m_centerMemberParam.kind = 15;
				GameStateManager.g_LiveData.HelperData.m_centerMemberParam.accessory = 1;
				GameStateManager.g_LiveData.HelperData.m_centerMemberParam.akbFlag = true;
				GameStateManager.g_LiveData.HelperData.m_centerMemberParam.skeFlag = false;
				GameStateManager.g_LiveData.HelperData.m_centerMemberParam.nmbFlag = false;
				GameStateManager.g_LiveData.HelperData.m_centerMemberParam.hktFlag = false;
				GameStateManager.g_LiveData.HelperAOLId = 1;
				GameStateManager.g_LiveData.isFriend = true;
				GameStateManager.g_UnitData[0, 5] = GameStateManager.g_LiveData.HelperData.m_centerMemberParam;
				GameStateManager.g_tutorial = 18;
				m_step = ProtectCharaStep.WaitStart;
				Select_NW_Manager.GetInst().SetStartData(1, 1, 1);
				Select_NW_Manager.GetInst().RequestLiveStart();
			}
			break;
		case ProtectCharaStep.WaitStart:
			if (Select_NW_Manager.GetInst().IsAccessEnd())
			{
				m_step = ProtectCharaStep.WaitReGetListAPI;
				// The new stage does nothing, so this scene takes no further steps.
				GameStateManager.LoadLevel("Initial_input");
			}
			break;
		case ProtectCharaStep.WaitReGetListAPI:
			break;
		case ProtectCharaStep.WaitRoginAPI:
			_ = Title_NW_Manager.GetInst().IsAccessEnd();
			break;
		}
	}

	public void SelectFaceItem(GameObject obj)
	{
		// Selection is locked after decide is pressed.
		if (m_bdecideList)
		{
			return;
		}
		int num = 0;
		// Tapping a selected item deselects it, nulls its slot and recounts the filled slots.
		if (obj.GetComponent<LessonFaceItem>().check)
		{
			obj.GetComponent<LessonFaceItem>().ChangeState(isSelect: false);
			for (int i = 0; i < m_selectObjects.Length; i++)
			{
				if (m_selectObjects[i] == obj)
				{
					m_selectObjects[i] = null;
				}
				if (m_selectObjects[i] != null)
				{
					num++;
				}
			}
			UpdateSyoukei(num);
			if (num != m_selectObjects.Length)
			{
				m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
				m_decideBuuton.GetComponent<BoxCollider>().enabled = false;
			}
		}
		else
		{
			// The item goes into the first empty slot, and num counts the filled slots including
			// the new one. For example, slots [A, null, B, null] plus C give [A, C, B, null] and
			// num 3. If all slots are full, the tap only recounts.
			bool flag = false;
			for (int j = 0; j < m_selectObjects.Length; j++)
			{
				if (m_selectObjects[j] != null)
				{
					num++;
					continue;
				}
				if (!flag)
				{
					m_selectObjects[j] = obj;
					obj.GetComponent<LessonFaceItem>().ChangeState(isSelect: true);
					num++;
					flag = true;
				}
			}
			UpdateSyoukei(num);
			if (num == m_selectObjects.Length)
			{
				m_decideBuuton.GetComponent<UIButton>().isEnabled = true;
				m_decideBuuton.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Stores the count that the WaitChoice stage checks and shows it against the slot total.
	/// </summary>
	public void UpdateSyoukei(int num)
	{
		m_choiceNum = num;
		m_SortPoint.GetComponent<CharaSortPoint>().SetParamOnlyChoiceMember(num, m_selectObjects.Length);
	}

	public void CreateMemberItem(UnitParameter[] paraminfo)
	{
	}

	public void PressReturn()
	{
	}

	/// <summary>
	/// Update acts on this only when every slot is filled, which is also the only time the button
	/// is enabled.
	/// </summary>
	public void PressDecide()
	{
		m_bdecideList = true;
	}

	public void OwakarePressYes()
	{
	}

	public void OwakarePressNo()
	{
	}
}

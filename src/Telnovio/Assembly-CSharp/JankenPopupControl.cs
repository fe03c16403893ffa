/*
 * Drives a confirmation popup for the janken screen as a small state machine kept in the static
 * m_popUpStep. Open shows the popup and sets the step. Update then polls
 * PopUpManager.Instance.m_returnData each frame, moves between the continue, shop and send-mail
 * steps, and returns to e_NONE when done. Callers poll IsFinish and then IsContinue to learn
 * whether the player chose to continue and had enough stones.
 */
using System;
using UnityEngine;

public class JankenPopupControl : MonoBehaviour
{
	public enum POPUP_TYPE
	{
		e_NONE,
		e_CONTINUE,
		e_SHOP,
		e_SENDMAIL
	}

	public GameObject m_shopObject;

	private GameObject m_shopObjectInstance;

	/// <summary>
	/// Static, so Awake, Start and Open on any instance reset or overwrite the same step.
	/// </summary>
	public static JankenPopupControl.POPUP_TYPE m_popUpStep;

	private bool m_isContinue;

	private int m_useStone;

	private int m_continueTextID;

	private void Awake()
	{
		JankenPopupControl.m_popUpStep = JankenPopupControl.POPUP_TYPE.e_NONE;
		this.m_shopObjectInstance = null;
		this.m_isContinue = false;
	}

	private void Start()
	{
		JankenPopupControl.m_popUpStep = JankenPopupControl.POPUP_TYPE.e_NONE;
		this.m_isContinue = false;
	}

	/// <summary>
	/// useStone is the stone cost checked in Update; for e_SENDMAIL it is also formatted into the
	/// label.
	/// </summary>
	public void Open(JankenPopupControl.POPUP_TYPE type, int useStone, int commonTextID)
	{
		PopUpManager.Instance.Create(0, -1, false);
		this.m_continueTextID = commonTextID;
		JankenPopupControl.POPUP_TYPE pOPUP_TYPE = type;
		// Continue and shop show a select popup with plain text, and send-mail shows a confirm
		// popup with the cost inserted; e_NONE only creates the popup and sets the step.
		if (pOPUP_TYPE != JankenPopupControl.POPUP_TYPE.e_CONTINUE)
		{
			if (pOPUP_TYPE != JankenPopupControl.POPUP_TYPE.e_SHOP)
			{
				if (pOPUP_TYPE == JankenPopupControl.POPUP_TYPE.e_SENDMAIL)
				{
					PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
					string label = string.Format(SystemGlobalText.Instance.GetText(0, commonTextID), useStone);
					PopUpManager.Instance.ChangeLabel(label);
				}
			}
			else
			{
				PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.SELECT);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, commonTextID));
			}
		}
		else
		{
			PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.SELECT);
			PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, commonTextID));
		}
		JankenPopupControl.m_popUpStep = type;
		this.m_isContinue = false;
		this.m_useStone = useStone;
	}

	public bool IsFinish()
	{
		return JankenPopupControl.m_popUpStep == JankenPopupControl.POPUP_TYPE.e_NONE;
	}

	public bool IsContinue()
	{
		return this.m_isContinue;
	}

	private void Update()
	{
		if (JankenPopupControl.m_popUpStep == JankenPopupControl.POPUP_TYPE.e_CONTINUE)
		{
			// While a shop instance exists nothing else is checked; once it is deactivated it is
			// destroyed and the continue text is shown again.
			if (this.m_shopObjectInstance != null)
			{
				if (!this.m_shopObjectInstance.activeSelf)
				{
					UnityEngine.Object.Destroy(this.m_shopObjectInstance);
					this.m_shopObjectInstance = null;
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, this.m_continueTextID));
				}
			}
			else if (PopUpManager.Instance.m_returnData == 1)
			{
				// The cost is compared with the current stones: a cost of 5 continues with 5
				// stones, while with 4 stones it switches to the shop offer popup.
				if (this.m_useStone <= GameStateManager.g_stoneNum)
				{
					// The return value is reset to -1 here, before finishing with m_isContinue
					// set.
					PopUpManager.Instance.m_returnData = -1;
					JankenPopupControl.m_popUpStep = JankenPopupControl.POPUP_TYPE.e_NONE;
					this.m_isContinue = true;
				}
				else
				{
					PopUpManager.Instance.Create(0, -1, false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 247));
					JankenPopupControl.m_popUpStep = JankenPopupControl.POPUP_TYPE.e_SHOP;
				}
			}
			else if (PopUpManager.Instance.m_returnData == 0)
			{
				JankenPopupControl.m_popUpStep = JankenPopupControl.POPUP_TYPE.e_NONE;
				this.m_isContinue = false;
			}
		}
		else if (JankenPopupControl.m_popUpStep == JankenPopupControl.POPUP_TYPE.e_SHOP)
		{
			if (PopUpManager.Instance.m_returnData == 1)
			{
				// Opening the shop sets the step back to e_CONTINUE, so after the shop closes the
				// player is asked again and the stone check repeats.
				JankenPopupControl.m_popUpStep = JankenPopupControl.POPUP_TYPE.e_CONTINUE;
				this.m_shopObjectInstance = (UnityEngine.Object.Instantiate(this.m_shopObject) as GameObject);
				// The shop's child Camera gets depth 41 so it draws above cameras with lower
				// depth.
				this.m_shopObjectInstance.transform.FindChild("Camera").gameObject.GetComponent<Camera>().depth = 41f;
			}
			else if (PopUpManager.Instance.m_returnData == 0)
			{
				JankenPopupControl.m_popUpStep = JankenPopupControl.POPUP_TYPE.e_NONE;
				this.m_isContinue = false;
			}
		}
		else if (JankenPopupControl.m_popUpStep == JankenPopupControl.POPUP_TYPE.e_SENDMAIL && PopUpManager.Instance.m_returnData == 1)
		{
			JankenPopupControl.m_popUpStep = JankenPopupControl.POPUP_TYPE.e_NONE;
			this.m_isContinue = false;
		}
	}
}

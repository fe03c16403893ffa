/*
 * Runs the serial code entry screen as a state machine that advances once per frame. PressDecide
 * latches a decide press, and Update consumes it: an empty field shows a popup, and any other
 * input is sent through Serial_Code_NW_Manager, after which Update polls for the result. Result
 * codes 1, 2 and 3 each open a message popup. Once the popup is answered, a dialog list from the
 * response is shown if there is one, and then input is re-enabled. Leaving the screen plays the
 * out animations, and the next scene loads only after all of them finish.
 */
using UnityEngine;

public class SerialCodeManager : BaseManager
{
	private enum InputStep
	{
		enWait_Input = 0,
		enWait_CheckCode = 1,
		enWait_Messag = 2,
		enWait_Dialog = 3,
		eOUT_ANIMATION_WAIT = 4
	}

	private InputStep m_step;

	/// <summary>
	/// Set by PressDecide and read by Update in enWait_Input. Only InitInput clears it, at the end
	/// of a round.
	/// </summary>
	private bool m_pushDecide;

	public GameObject m_TextInput;

	public GameObject[] m_offButtons;

	public GameObject[] m_ActiveOffObj;

	public GameObject m_commonObj;

	public GameObject[] m_outAnimObjects;

	public string m_nextSceneName;

	public GameObject m_titleLabel;

	public GameObject m_infoLabel;

	public GameObject m_serialCodeAnim;

	public DialogWindowManager m_dialog;

	/// <summary>
	/// Locks or unlocks the text field and each button in m_offButtons together, so a second code
	/// cannot be entered while a request, popup or dialog is pending.
	/// </summary>
	private void SetEnableInput(bool enable)
	{
		m_TextInput.GetComponent<UIInput>().enabled = enable;
		for (int i = 0; i < m_offButtons.Length; i++)
		{
			m_offButtons[i].GetComponent<UIButton>().isEnabled = enable;
		}
	}

	private void InitInput()
	{
		m_pushDecide = false;
	}

	/// <summary>
	/// Hides each object in m_ActiveOffObj, fills the page title, bottom message and both labels
	/// from global text, registers this object with Common, and plays the in animation.
	/// </summary>
	private void Start()
	{
		for (int i = 0; i < m_ActiveOffObj.Length; i++)
		{
			m_ActiveOffObj[i].SetActive(false);
		}
		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0, 156));
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 230));
		m_commonObj.GetComponent<Common>().SetManagerObject(base.gameObject);
		m_titleLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 261);
		m_infoLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 262);
		m_serialCodeAnim.GetComponent<AnimationController>().PlayInAnimation();
	}

	private void Update()
	{
		switch (m_step)
		{
		case InputStep.enWait_Input:
			if (!m_pushDecide)
			{
				break;
			}
			// Input stays locked until the message or dialog step unlocks it again.
			SetEnableInput(false);
			// An empty field never reaches the server. It shows a popup and moves straight to the
			// message step.
			if (m_TextInput.GetComponent<UIInput>().value.Length == 0)
			{
				PopUpManager.Instance.Create(0, -1, false);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 263));
				PopUpManager.Instance.ChangeButtonType(2);
				m_step = InputStep.enWait_Messag;
			}
			else
			{
				Serial_Code_NW_Manager.GetInst().CodeInputAPI(m_TextInput.GetComponent<UIInput>().value);
				m_step = InputStep.enWait_CheckCode;
			}
			break;
		case InputStep.enWait_CheckCode:
		{
			// Polls every frame until the network access reports that it has ended.
			if (!Serial_Code_NW_Manager.GetInst().IsAccessEnd())
			{
				break;
			}
			// Result codes 1, 2 and 3 each show their own message in a popup with button type 2,
			// and the step then waits on that popup.
			switch (Serial_Code_NW_Manager.GetInst().IsErrorCode())
			{
			case 1:
				m_step = InputStep.enWait_Messag;
				PopUpManager.Instance.Create(0, -1, false);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 265));
				PopUpManager.Instance.ChangeButtonType(2);
				break;
			case 2:
				m_step = InputStep.enWait_Messag;
				PopUpManager.Instance.Create(0, -1, false);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 264));
				PopUpManager.Instance.ChangeButtonType(2);
				break;
			case 3:
				m_step = InputStep.enWait_Messag;
				PopUpManager.Instance.Create(0, -1, false);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 650));
				PopUpManager.Instance.ChangeButtonType(2);
				break;
			}
			break;
		}
		case InputStep.enWait_Messag:
			// Any value other than -1 from IsPopUpData is treated as the popup having been
			// answered.
			if (PopUpManager.Instance.IsPopUpData() != -1)
			{
				ThemeItemData[] dialogList = Serial_Code_NW_Manager.GetInst().GetDialogList();
				// The dialog list is shown only when it is non-empty and a dialog window is
				// assigned. Otherwise input is re-armed at once.
				if (dialogList != null && dialogList.Length > 0 && m_dialog != null)
				{
					m_dialog.SetList(dialogList);
					m_step = InputStep.enWait_Dialog;
					break;
				}
				m_step = InputStep.enWait_Input;
				InitInput();
				SetEnableInput(true);
			}
			break;
		case InputStep.enWait_Dialog:
			// Waits for the dialog window to finish before input is re-armed.
			if (m_dialog.IsEnd())
			{
				m_step = InputStep.enWait_Input;
				InitInput();
				SetEnableInput(true);
			}
			break;
		case InputStep.eOUT_ANIMATION_WAIT:
		{
			// The scene load waits until every out animation reports that it has ended, so a
			// single animation that is still running holds this step.
			bool allEnded = true;
			foreach (GameObject outAnimObject in m_outAnimObjects)
			{
				if (!outAnimObject.GetComponent<AnimationController>().IsAnimationEnd())
				{
					allEnded = false;
					break;
				}
			}
			if (allEnded)
			{
				GameStateManager.LoadLevel(m_nextSceneName, false);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Only latches the press. Update acts on it the next time it runs in enWait_Input.
	/// </summary>
	private void PressDecide()
	{
		SoundManager.Instance.PlaySE(0);
		m_pushDecide = true;
	}

	private void PressReturn()
	{
		SoundManager.Instance.PlaySE(2);
		ChangeScene("other_menu");
	}

	public override void ChangeScene(string sceneName)
	{
		// Honored only in enWait_Input. A return press during a request, popup, dialog or out
		// animation is dropped, not queued.
		if (m_step == InputStep.enWait_Input)
		{
			m_nextSceneName = sceneName;
			GameObject[] outAnimObjects = m_outAnimObjects;
			foreach (GameObject gameObject in outAnimObjects)
			{
				gameObject.GetComponent<AnimationController>().PlayOutAnimation();
			}
			m_step = InputStep.eOUT_ANIMATION_WAIT;
		}
	}
}

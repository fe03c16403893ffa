/*
 * Window for choosing how many hearts to vote. Open resets the input to 1, plays the in animation
 * and sets enPlay, and Update moves through play, wait, popup and out steps. PressDecide and
 * PressClose only raise flags that the enWait step reads. Input is checked against
 * GameStateManager.g_heartNum, a valid count is kept in m_voteNum and confirmed through a popup,
 * and the window deactivates itself when the out animation ends.
 */
using UnityEngine;

public class HeartVoteWindow : MonoBehaviour {
	/// <summary>
	/// Holds the confirmed count; written only after the input passes validation, and reset to 1 by
	/// Open.
	/// </summary>
	public int m_voteNum = 1;
	public bool m_bOK;
	public bool m_bCancel;
	public UIInput m_voteInput;
	public AnimationController m_anim;
	enum enStep
	{
		enInit,
		enPlay,
		enWait,
		enOut,
		enEnd,
		enErrorMessage,
		enConfirmMessage,
	} 
	

	/// <summary>
	/// Starts at enInit, which does nothing each frame until Open moves it to enPlay.
	/// </summary>
	enStep m_step;

	public UILabel m_text1;
	public UILabel m_text2;

	// Use this for initialization
	void Start () {

		m_text1.text = SystemGlobalText.Instance.GetText(0, 184);
		m_text2.text = SystemGlobalText.Instance.GetText(0, 186);
	}
	
	// Update is called once per frame
	void Update () {
		switch(m_step)
		{
		case enStep.enInit:
			break;
		case enStep.enPlay:
			if (m_anim.IsAnimationEnd())
			{
				m_step = enStep.enWait;
			}
			break;
		case enStep.enWait:
			if(m_bOK)
			{
				string str = m_voteInput.value;
				int result = -1;
				bool isNullOrEmpty = string.IsNullOrEmpty(str);
				bool bConv = false;
				if (false == isNullOrEmpty)
				{
					bConv = int.TryParse(str, out result);
				}
				if( bConv ){

					result = int.Parse(str);
				}
				// Rejects empty, non-numeric, zero or negative input and counts above the held
				// hearts. For example, with 5 hearts "6" fails and "5" passes; the first three
				// cases share one message and the over-limit case uses another.
				if (isNullOrEmpty
				    || bConv == false
				    || result <= 0
				    || result > GameStateManager.g_heartNum)
				{
					PopUpManager.Instance.Create(0);
					if (isNullOrEmpty)
					{
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 486));
					}else if (bConv == false) {
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 486));
					}else if (result <= 0) {
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 486));
					}else{
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 185));
					}
					PopUpManager.Instance.ChangeButtonType(2);
					PopUpManager.Instance.DestroyPopUpBG();
					m_step = enStep.enErrorMessage;
				}else{

					m_voteNum = result;
					m_step = enStep.enConfirmMessage;
					PopUpManager.Instance.Create(0);
					PopUpManager.Instance.ChangeLabel(string.Format(SystemGlobalText.Instance.GetText(0, 187), m_voteNum));
					PopUpManager.Instance.DestroyPopUpBG();
				}

			
			}else if(m_bCancel)
			{
				m_step = enStep.enOut;
				m_anim.PlayOutAnimation();
			}
			break;
		case enStep.enOut:
			if (m_anim.IsAnimationEnd())
			{
				m_step = enStep.enEnd;
				gameObject.SetActive(false);
			}
			break;
		case enStep.enEnd:
			break;
		case enStep.enErrorMessage:
			// Any answer to the error popup returns to input; both flags are cleared so the same
			// OK press is not validated again.
			if (PopUpManager.Instance.m_returnData != -1)
			{
				m_step = enStep.enWait;
				m_bOK = false;
				m_bCancel = false;
			}
			break;
		case enStep.enConfirmMessage:
			// 1 accepts the vote and starts closing, 0 returns to input with cleared flags, and
			// any other value keeps waiting.
			if (PopUpManager.Instance.m_returnData == 1)
			{
				m_step = enStep.enOut;
				m_anim.PlayOutAnimation();
			}else if (PopUpManager.Instance.m_returnData == 0)
			{
				m_step = enStep.enWait;
				m_bOK = false;
				m_bCancel = false;
			}
			break;
		}
	}

	public void Open()
	{
		gameObject.SetActive(true);
		m_voteInput.value = "1";
		m_voteNum = 1;
		m_anim.PlayInAnimation();
		m_step = enStep.enPlay;
		m_bOK = false;
		m_bCancel = false;
	}

	public void PressDecide(){

		m_bOK = true;
		SoundManager.Instance.PlaySE(0);
	}

	public void PressClose()
	{
		m_bCancel = true;
		SoundManager.Instance.PlaySE(0);
	}
}

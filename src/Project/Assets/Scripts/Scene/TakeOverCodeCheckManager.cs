using UnityEngine;

/// <summary>
/// 引き継ぎコード入力画面( takeover_code_check ): 入力できるかをサーバーに確認し、入れたコードでデータを引き継ぎ、
/// 引き継いだ AOL ID を保存して元の画面( GameStateManager.g_takeOverCheckNextName )に戻る
/// </summary>
public class TakeOverCodeCheckManager : MonoBehaviour
{
	private enum eStep
	{
		eWaitCheck,			//入力できるかの確認待ち
		eInput,				//入力待ち
		eWaitPopUp,			//ポップアップを閉じるまで( 閉じたら入力待ち )
		eWaitClosedPopUp,	//入力できない旨のポップアップを閉じるまで( 閉じたら戻る )
		eWaitTakeOver,		//引き継ぎの通信待ち
	}

	public UIInput m_codeInput;

	private eStep m_step;
	private string m_guid;	//引き継ぎに送った guid( 引き継げたときに保存する )

	void Start()
	{
		m_step = eStep.eWaitCheck;
		InitialInput_NW_Manager.GetInst().CheckDispCodeAPI();
	}

	void Update()
	{
		switch (m_step)
		{
		case eStep.eWaitCheck:
			if (InitialInput_NW_Manager.GetInst().IsAccessEnd())
			{
				if (InitialInput_NW_Manager.GetInst().IsDispCode())
				{
					m_step = eStep.eInput;
				}
				else
				{
					//引き継ぎコードの入力は受け付けていない
					OpenPopUp(SystemGlobalText.Instance.GetText(3, 230));
					m_step = eStep.eWaitClosedPopUp;
				}
			}
			break;
		case eStep.eWaitPopUp:
			if (0 <= PopUpManager.Instance.IsPopUpData())
			{
				m_step = eStep.eInput;
			}
			break;
		case eStep.eWaitClosedPopUp:
			if (0 <= PopUpManager.Instance.IsPopUpData())
			{
				Back();
			}
			break;
		case eStep.eWaitTakeOver:
			if (InitialInput_NW_Manager.GetInst().IsAccessEnd())
			{
				if (InitialInput_NW_Manager.GetInst().GetTakeOverAolID() < 0)
				{
					//引き継げなかった: 返ってきたメッセージを出して入力に戻る( 何も保存しない )
					OpenPopUp(GameStateManager.g_errorMessage);
					m_step = eStep.eWaitPopUp;
					break;
				}
				//引き継いだ AOL ID でタイトルからログインする
				PlayerPrefs.SetString("guid", m_guid);
				PlayerPrefs.SetInt("aolId", InitialInput_NW_Manager.GetInst().GetTakeOverAolID());
				GameStateManager.SetAolId(InitialInput_NW_Manager.GetInst().GetTakeOverAolID());
				Back();
			}
			break;
		}
	}

	//決定ボタン
	private void PushDecide()
	{
		if (m_step != eStep.eInput)
		{
			return;
		}
		SoundManager.Instance.PlaySE(EnSE.Tap);
		if (m_codeInput.value.Length == 0)
		{
			//未入力
			OpenPopUp(SystemGlobalText.Instance.GetText(3, 16));
			m_step = eStep.eWaitPopUp;
			return;
		}
		m_guid = System.Guid.NewGuid().ToString();
		InitialInput_NW_Manager.GetInst().TakeOverAPI(m_codeInput.value, m_guid);
		m_step = eStep.eWaitTakeOver;
	}

	//戻るボタン
	private void PushBack()
	{
		if (m_step == eStep.eInput)
		{
			SoundManager.Instance.PlaySE(EnSE.Cancel);
			Back();
		}
	}

	private void OpenPopUp(string text)
	{
		PopUpManager.Instance.Create(0, -1, false);
		PopUpManager.Instance.ChangeLabel(text);
		PopUpManager.Instance.ChangeButtonType(2);
	}

	private void Back()
	{
		GameStateManager.LoadLevel(string.IsNullOrEmpty(GameStateManager.g_takeOverCheckNextName) ? "Title" : GameStateManager.g_takeOverCheckNextName);
	}
}

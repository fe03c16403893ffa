/*
 * Runs one network access as a per-frame state machine. DownloadStart sets e_INIT and a request
 * count of 2; Update then calls StartLoad_NW_Manager's InvateCode and polls IsAccessEnd while in
 * e_LOADING. e_SET advances the load type, marks every request complete and moves to e_END.
 * IsSuccess is true only in e_END with completion equal to the request count.
 */
using UnityEngine;

public class Download_StayData : MonoBehaviour
{
	public enum E_LOADTYPE
	{
		e_NONE = 0,
		e_INVITELOAD,
		
		e_ELEMENT_MAX,
	}

	public enum E_STEP
	{
		e_NONE = 0,
		e_INIT,		//初期アクセス
		e_LOADING,	//Loading
		e_SET,		//セット
		e_ERROR,	//エラー
		e_END,		//ダウンロード終了
	}

	public int			m_iDownloadNum;	//リクエスト数
	public int			m_iCompleteNum;	//完了数

	public E_STEP		m_eStep;
	public E_LOADTYPE	m_eLoadType;

	// 成功ならtrue
	public bool	IsSuccess
	{
		get
		{
			return (m_iCompleteNum == m_iDownloadNum) && (m_eStep == E_STEP.e_END);
		}
	}

	//--------------------------------------------------------
	// ダウンロードするアセット数
	public int	RequestCount
	{
		get
		{
			return m_iDownloadNum;
		}
	}
	
	//---------------------------------------------------------
	// 解凍したアセット数
	public int	CompleteCount
	{
		get
		{
			return m_iCompleteNum;
		}
	}

	//---------------------------------------------------------
	// ダウンロードスタート
	public void DownloadStart()
	{
		this.m_eStep = E_STEP.e_INIT;
		this.m_eLoadType = E_LOADTYPE.e_INVITELOAD;

		this.m_iDownloadNum = 2;
	}

	//常駐
	void Awake()
	{
		m_iCompleteNum = 0;
	}

	void Update()
	{
		switch (m_eStep)
		{
			case E_STEP.e_INIT:
				InitCase();
				break;
			case E_STEP.e_LOADING:
				LoadingCase();
				break;
			case E_STEP.e_SET:
				SetCase();
				break;
			case E_STEP.e_ERROR:
				ErrorCase();
				break;
			case E_STEP.e_END:
				//なにもしない
				break;
		}
	}

	void InitCase()
	{
		StartLoad_NW_Manager.GetInst().InvateCode();
		
		m_eStep = E_STEP.e_LOADING;
	}

	void LoadingCase()
	{
		if (StartLoad_NW_Manager.GetInst().IsAccessEnd())
		{
			m_eStep = E_STEP.e_SET;
		}
	}

	void SetCase()
	{
		//エラーなし！
		m_eLoadType = (E_LOADTYPE)((int)m_eLoadType + 1);
		
		m_eStep = E_STEP.e_END;
		// Completion is set in one step, so CompleteCount jumps from 0 straight to 2.
		m_iCompleteNum = m_iDownloadNum;
	}

	void ErrorCase()
	{
		// Waits until the popup reports a result, then restarts from the initial access.
		if (PopUpManager.Instance.IsPopUpData() <= 0)
			return;
	
		m_eStep = E_STEP.e_INIT;
	}
	
	// ポップアップ表示
	protected void DispPopup(string msg)
	{
		PopUpManager.Instance.Create(0, -1, false);
		PopUpManager.Instance.ChangeLabel(msg);
		PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
	}
}

using UnityEngine;

//*************************************************************************************
//
//画面ごとのAPI通信管理クラスの基底
//
//  StartAccess()からSetAccessDelegate()でAPIをNetwork_Managerに積み、
//  通信の成功/失敗でアクセスステップを終了にする
//
//*************************************************************************************

public class Network_NW_ManagerBase : MonoBehaviour
{
	//アクセスステップ
	public enum eAccessStep
	{
		eInit,			//未アクセス
		eAccess,		//通信中
		eEnd_Success,	//成功で終了
		eEnd_Error,		//失敗で終了
	}

	protected	eAccessStep		m_eAccessStep	=	eAccessStep.eInit;

	//通信が終わったか
	public	bool	IsAccessEnd()
	{
		return	m_eAccessStep == eAccessStep.eEnd_Success || m_eAccessStep == eAccessStep.eEnd_Error;
	}

	//APIに結果の受け取り先を設定して通信を要求する
	protected	void	SetAccessDelegate( Network_NW_Base scrNetwork )
	{
		scrNetwork.SetDelegate_Success( gameObject , "OnAccessSuccess" );
		scrNetwork.SetDelegate_Error( gameObject , "OnAccessError" );
		Network_Manager.GetInst().Request( scrNetwork );
	}

	private	void	OnAccessSuccess( Network_Message_Base scrMessage )
	{
		m_eAccessStep	=	eAccessStep.eEnd_Success;
	}

	private	void	OnAccessError( Network_Message_Base scrMessage )
	{
		m_eAccessStep	=	eAccessStep.eEnd_Error;
	}
}

using UnityEngine;

//*************************************************************************************
//
//LP回復の通信管理
//
//*************************************************************************************

public class LP_Recavery_NW_Manager : Network_NW_ManagerBase
{
	//アクセスクラス
	LP_Recavery_NW	m_scrLP_Recavery_NW	=	new LP_Recavery_NW();

	//外部からアクセスするためのスタティック変数
	static LP_Recavery_NW_Manager g_srcInst = null;

	public void Awake()
	{
		//外部インターフェース用スタティック変数
		g_srcInst = this;

		m_eAccessStep = eAccessStep.eInit;
	}

	//インスタンス取出し
	public static LP_Recavery_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	//LP回復の要求
	public void RequestLP_Recavery_NW()
	{
		m_eAccessStep = eAccessStep.eAccess;
		SetAccessDelegate( m_scrLP_Recavery_NW );
	}

	//結果( 0:回復した それ以外:失敗 通信エラーも失敗 )
	public int GetReturnData()
	{
		if( m_eAccessStep != eAccessStep.eEnd_Success )
		{
			return 1;
		}
		return m_scrLP_Recavery_NW.m_result;
	}
}

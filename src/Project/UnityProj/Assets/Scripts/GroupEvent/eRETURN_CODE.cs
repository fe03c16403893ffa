using UnityEngine;

//劇場の操作( 追い出し )の結果コード: 通信結果 GROUPEVENT の RESULT( ほかの劇場操作の結果と同じく 1 が成功 )
public enum eRETURN_CODE
{
	RET_AP_GROUPEVENT_KICK		= 1,	//追い出し成功
	RET_E_KICK_DISABLE,				//追い出しできない
	RET_A_NODATA_ACCEPT,			//対象のメンバーがいない
	RET_E_KICK_OTHER,				//ほかの人が追い出し済み
	RET_EN_TAI_F_TAI,				//既に退場している
	RET_E_NODATA_SSE,				//劇場がない
	RET_E_NODATA_E_PASSWORD,		//認証できない
}

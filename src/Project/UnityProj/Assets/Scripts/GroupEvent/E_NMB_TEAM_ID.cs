using UnityEngine;

//TELREVIO のチーム( チームID: 曲選択と同じ番号 )
public enum E_NMB_TEAM_ID
{
	_NN	= 1,	//チーム N
	_TK	= 2,	//チーム M
	_BI	= 3,	//チーム BII
}

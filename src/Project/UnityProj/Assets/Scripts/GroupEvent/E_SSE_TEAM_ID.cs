using UnityEngine;

//ALBETOR のチーム( チームID: 曲選択と同じ番号 )
public enum E_SSE_TEAM_ID
{
	_SU	= 1,	//チーム S
	_KP	= 2,	//チーム KII
	_E	= 3,	//チーム E
}

using UnityEngine;

//TELNORA のチーム( チームID: 曲選択と同じ番号 )
public enum E_HKT_TEAM_ID
{
	_HTWO	= 1,	//チーム H
	_KT	= 2,	//チーム KIV
	_TB	= 3,	//チーム TII
}

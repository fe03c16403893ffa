using UnityEngine;

//PRIDELOR のチーム( チームID: 曲選択と同じ番号 )
public enum E_OSHI_TEAM_ID
{
	_Love	= 1,	//チーム A
	_Seifuku	= 2,	//チーム K
	_Rose	= 3,	//チーム B
	_Yosoyuki	= 4,	//チーム４
	_Tigir	= 5,	//チーム８
}

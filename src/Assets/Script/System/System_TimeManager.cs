using UnityEngine;

//*************************************************************************************
//
//時間管理
//
//*************************************************************************************

public static class System_TimeManager
{
	//前フレームからの経過時間(秒)
	public	static	float	GetDeltaTime()	{	return	Time.deltaTime;	}
}

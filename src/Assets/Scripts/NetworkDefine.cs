/*
 * Holds the network timeout limit as a mutable static, 120 by default.
 */
using UnityEngine;

class NetworkDefine
{
	public static float fTimeoutLimit = 120;		//通信タイムアウトの時間
}

using UnityEngine;

/// <summary>
/// マイページ イベントランク報酬ポップアップ.
/// </summary>
public class MyPage_GUI_EventRankRewardPopup : MonoBehaviour
{
	//	システムシート( 0 )の文言の番号
	public enum etext
	{
		POINT_UP_PRIZE_GET		= 1500,		//	次の報酬( 1行目 )
		POINT_UP_PRIZE_GET_2	= 1501,		//	次の報酬( 2行目 )
		POINT_UP_PRIZE_GET_3	= 1502,		//	次の報酬( 3行目 )
	}
}

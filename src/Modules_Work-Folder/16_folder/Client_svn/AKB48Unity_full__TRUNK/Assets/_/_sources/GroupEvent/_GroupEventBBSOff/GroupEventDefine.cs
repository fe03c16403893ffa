using UnityEngine;

//グループイベントの定数
public class GroupEventDefine
{
	//掲示板
	public class GroupEventBBSConst
	{
		public const int GROUP_EVENT_BBS_ERROR_NONE = 0;	//エラー無し( 通信結果の STATUS / ERROR が 0 )
	}
}

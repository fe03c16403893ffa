using System.Collections.Generic;

/// <summary>
/// ローカル通知(ELAN: Easy Local Android Notifications)の1件
/// 端末の通知は無いので、予約した通知を ID ごとに保持するだけ
/// </summary>
[System.Serializable]
public struct ELANNotification
{
	public string		title;			// タイトル
	public string		message;		// 本文
	public int			delay;			// 通知までの時間
	public EnumTimeType	delayTypeTime;	// delay の単位
	public int			ID;				// send() で振られた通知ID

	private static int							s_nextID	= 1;
	private static Dictionary<int, ELANNotification>	s_reserved	= new Dictionary<int, ELANNotification>();

	// 通知を予約する
	public void send()
	{
		ID = s_nextID++;
		s_reserved[ID] = this;
	}

	// 予約した通知を取り消す
	public void cancel(int id)
	{
		s_reserved.Remove(id);
	}
}

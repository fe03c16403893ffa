// Stand-in for the ELAN plug-in (Easy Local Android Notifications): no device here, so a sent notification is kept by its ID.
using System.Collections.Generic;

public enum EnumTimeType { SECOND, MINUTE, HOUR, DAY }

[System.Serializable]
public struct ELANNotification
{
	public string title;
	public string message;
	public int delay;
	public EnumTimeType delayTypeTime;
	public int ID;

	private static int g_nextID = 1;
	private static readonly Dictionary<int, ELANNotification> g_reserved = new Dictionary<int, ELANNotification>();

	public void send()
	{
		ID = g_nextID++;
		g_reserved[ID] = this;
	}

	public void cancel(int id)
	{
		g_reserved.Remove(id);
	}
}

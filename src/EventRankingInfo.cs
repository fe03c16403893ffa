/*
 * Holds one page of event ranking results as parsed from the server.
 */
using UnityEngine;

public class EventRankingInfo
{
	public int							iNowPage;
	public int							iPageMax;
	public int							iPageNum;
	public int							iCount;
	public EventRankingUserData[]		asList;

}

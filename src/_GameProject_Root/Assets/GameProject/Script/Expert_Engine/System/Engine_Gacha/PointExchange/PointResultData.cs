/*
 * Holds a player's point lots, each a count with an expiry time, and keeps a running total of all
 * counts.
 */
using System.Collections.Generic;

//ポイント詳細情報.
public class PointData
{
	public PointData()
	{
	}
	
	/// <summary>
	/// ポイント詳細情報.
	/// </summary>
	public sealed class Unit
	{
		public Unit( int pCnt, int endTime )
		{
			this.Count			= pCnt;
			this.EndTime		= endTime;
		}
		
		public int Count		{get;private set;}
		public int EndTime		{get;private set;}
	}
	
	#region プロパティ
	public List<PointData.Unit> List			{ get; private set; }
	public int 					HaveAllPoint	{ get; private set; }
	#endregion

	/// <summary>
	/// リストに追加
	/// </summary>
	/// <param name="pCnt">個数.</param>
	/// <param name="endTime">使用期限.</param>
	public void AddList( int pCnt, int endTime )
	{
		// List stays null until the first AddList, so readers must check it. For example, adding
		// 10 and then 5 leaves HaveAllPoint at 15.
		if( this.List == null )
		{
			this.List = new List<PointData.Unit>();
		}

		this.List.Add( new PointData.Unit( pCnt, endTime ) );

		this.HaveAllPoint += pCnt;
	}
}

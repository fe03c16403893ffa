/*
 * Tracks sent and received counts. Add folds in another instance's counts, AddJson appends the
 * current pair to a JSON array log and zeroes the counters, and MakeJson reports totals, averages
 * and the whole log.
 */
using UnityEngine;

public struct stPacketInfo
{
	public void Init()
	{
		iSend = 0;
		iRecv = 0;
	}
	
	public JSONObject MakeJson()
	{
		JSONObject wk = new JSONObject( JSONObject.Type.OBJECT );
		JSONObject log_ave = new JSONObject( JSONObject.Type.OBJECT );
		JSONObject total = new JSONObject( JSONObject.Type.OBJECT );
		
		float f = 0.0f;
		float s = 0.0f;
		
		for(int i = 0;i < sJson.list.Count;++i)
		{
			f += sJson[i].GetField( "UP" ).n;
			s += sJson[i].GetField( "DOWN" ).n;
		}
		
		// For a log with UP values of 100 and 300, TOTAL UP is "400" and AVE UP is "200". All
		// values are written as strings, and an empty log gives a 0/0 average of NaN.
		log_ave.AddField( "LOG_COUNT", ""+sJson.list.Count );
		log_ave.AddField( "UP", ""+(f/sJson.list.Count) );
		log_ave.AddField( "DOWN", ""+(s/sJson.list.Count) );
		
		total.AddField( "UP", ""+(f) );
		total.AddField( "DOWN", ""+(s) );
		
		wk.AddField( "TOTAL", total );
		wk.AddField( "AVE", log_ave );
		wk.AddField( "LOG", sJson );
		
		return wk;
	}
	public void AddJson()
	{
		if(sJson == null)
		{
			sJson = new JSONObject( JSONObject.Type.ARRAY );
		}
		
		JSONObject wk = new JSONObject( JSONObject.Type.OBJECT );
		
		wk.AddField( "UP", iSend );
		wk.AddField( "DOWN", iRecv );
		
		sJson.Add( wk );
		
		iSend = 0;
		iRecv = 0;
	}
	public void Add(stPacketInfo info)
	{
		iRecv += info.iRecv;
		iSend += info.iSend;
	}
	
	public void Clear()
	{
		if(sJson != null)
		{
			sJson.Clear();
		}
		iSend = 0;
		iRecv = 0;
	}
	
	/// <summary>
	/// Because this is a struct, copies share this array reference, so Clear on one copy empties
	/// the log that the others see.
	/// </summary>
	public JSONObject sJson;
	public int iSend;
	public int iRecv;
}

/*
 * Requests the music_announce_list API and passes a list of banner image paths and scene paths to
 * Select_NW_Manager.SetSelectBanner. InitNetwork sets the API name, SetFormParam sends the aol_id
 * and version fields, and Analysis builds the array from LIST.
 */
using UnityEngine;


public class GetSelectBanner_NW : Network_NW_Base
{
	
	
	
	//-----------------------------------------------------
	/// メンバ変数.
	//-----------------------------------------------------
	SAnnounceInfo[]	m_AnnounceList;	///	お知らせリスト.
	

	//=========================================================================
	//	Public.
	//=========================================================================
	public GetSelectBanner_NW() {}
	//=========================================================================
	//	Private.
	//=========================================================================
	#region ApiExec仮想関数.
	//-----------------------------------------------------
	/// オーバーライド.
	//-----------------------------------------------------
	/// 【通信】コンストラクタ時の初期化.
	protected override void InitNetwork() 
	{
        SetApiName("music_announce_list");
	}
	#endregion

	#region ApiExec仮想関数(通信関数).
	//-----------------------------------------------------
	/// オーバーライド（通信関数）.
	//-----------------------------------------------------
	/// 【通信】パラメータ設定.
	protected override void SetFormParam()
	{
		DebugPrint_Normal( "GetSelectBanner_NW : START" );
		AddField( "api_ver",			"" + GameDefine.sc_iAPIVersion	, false );
		AddField( "page" ,				"kouen"				, false );
		AddField( "func" ,				"music_announce_list", false );
		AddField( "aol_id",				GameStateManager.GetAolId() );
	}

	/// 【通信】データ解析.
	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );
		JSONObject apiData	= stData.jsonApiData.GetField("LIST");
		// Without LIST the method returns before calling SetSelectBanner, so the manager keeps its
		// previous banners.
		if( apiData == null )
		{	return;	}
		
		int	listNum		= apiData.Count;
		m_AnnounceList	= new SAnnounceInfo[ listNum ];
		
		string jsonStr	= apiData.print();
		
		// The test is made on the whole list text, so a single entry with IMAGE_PATH is enough to
		// take the path that fills every entry. If no entry has it, an empty array is sent instead
		// of listNum unfilled entries.
		if( jsonStr.IndexOf( "IMAGE_PATH" ) == -1 )
		{
			//バナー画像が無い
			m_AnnounceList	= new SAnnounceInfo[ 0 ];
		}
		else
		{
			/// データを保存.
			for( int i=0; i<listNum; i++ )
			{
				SetMainJsonObj( apiData[i] );
				
				m_AnnounceList[i].m_imagePass	= GetString( "IMAGE_PATH" );
				m_AnnounceList[i].m_linkPass	= GetString( "SCENE_PATH" );
			}
		}
		Select_NW_Manager.GetInst().SetSelectBanner( m_AnnounceList );
	}
	#endregion
}

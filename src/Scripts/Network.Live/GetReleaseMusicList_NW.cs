/*
 * Requests the release_music_list API and stores each MUSIC_LIST entry's grouping id, release
 * flag, unlock rank and type in the public m_releaseMusicList array. The array is rebuilt only
 * when MUSIC_LIST is present; otherwise the previous array is kept.
 */
using UnityEngine;



public class GetReleaseMusicList_NW : Network_NW_Base
{
	//=========================================================================
	//	Public.
	//=========================================================================
	public ReleaseMusicData[] m_releaseMusicList; 

	//=========================================================================
	//	Private.
	//=========================================================================
	#region ApiExec仮想関数.
	//-----------------------------------------------------
	/// オーバーライド.
	//-----------------------------------------------------
	/// 【通信】コンストラクタ時の初期化.
	protected override void InitNetwork() {}
	#endregion

	#region ApiExec仮想関数(通信関数).
	//-----------------------------------------------------
	/// オーバーライド（通信関数）.
	//-----------------------------------------------------
	/// 【通信】パラメータ設定.
	protected override void SetFormParam()
	{
		DebugPrint_Normal( "GetReleaseMusicList_NW : START" );
		AddField( "api_ver"	,		""+GameDefine.sc_iAPIVersion		, false );
		AddField( "page" ,			"kouen"			, false );
        AddField( "func" ,			"release_music_list", false );
        AddField( "aol_id",			GameStateManager.GetAolId() );
	}

	/// 【通信】データ解析.
	protected override void Analysis( stReceivedApiData stData )
	{
		JSONObject apiData	= stData.jsonApiData.GetField("MUSIC_LIST");
		
		// Here the array size comes from the list's own Count. The root object is never made the
		// main object, because only entry fields are read.
		if(!Util_JSON.IsNull(apiData))
		{
			m_releaseMusicList = new ReleaseMusicData[apiData.Count];
			for(int i = 0; i < apiData.Count; i++)
			{
				SetMainJsonObj( apiData[i] );
				m_releaseMusicList[i].grouping_id = GetInt("GROUPING_ID");
				// Only an IS_RELEASE of exactly 1 counts as released; any other value gives false.
				m_releaseMusicList[i].isRelease = GetInt("IS_RELEASE") == 1 ;
				m_releaseMusicList[i].unlockRank = GetInt("OPEN_RANK");
                m_releaseMusicList[i].type = GetInt("TYPE");
			}
		}
	}
	#endregion
}

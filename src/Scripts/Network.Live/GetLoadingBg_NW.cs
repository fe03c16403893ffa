/*
 * Requests the get_loading_bg API and stores the results in GameStateManager: a tips display flag,
 * an error number and message, a resume string, and the list of loading background URLs together
 * with the indexes of those marked as priority. SetFormParam chooses get_type from the tutorial
 * state and the loaded scene. It then clears both tutorial values, so they affect only the request
 * being built.
 */
using UnityEngine;


public class GetLoadingBg_NW : Network_NW_Base
{
    ///< 規定エラーNo
    public int m_error { get; private set; }
    ///< 規定エラーメッセージ
    public string m_errorMsg { get; private set; }
	public string m_resume { get; private set; }


	//=========================================================================
	//	Public.
	//=========================================================================
	public GetLoadingBg_NW() {}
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
		DebugPrint_Normal( "GetLoadingBg_NW : START" );
		AddField( "api_ver",	""+GameDefine.sc_iAPIVersion	, false );
		AddField( "page" ,		"client"				, false );
		AddField( "func" ,		"get_loading_bg"		, false );
		
		// The checks run in order. The background tutorial flag gives type 2. In the FirstDownload
		// scene, tutorial mode 1 gives type 4, mode 2 gives type 5, and any other mode gives type
		// 1 with the selected group. All remaining cases give type 3. Only type 1 sends a group
		// other than 0.
		if( GameStateManager.g_liveBgTutorialCheck )
		{
			AddField( "get_type",	2);
			AddField( "group_id",	0);
		}
		else if( Application.loadedLevelName == "FirstDownload" && GameStateManager.g_firstDLTutorialMode == 1 )
		{
			AddField( "get_type",	4);
			AddField( "group_id",	0);
		}
		else if( Application.loadedLevelName == "FirstDownload" && GameStateManager.g_firstDLTutorialMode == 2 )
		{
			AddField( "get_type",	5);
			AddField( "group_id",	0);
		}
		else if( Application.loadedLevelName == "FirstDownload" )
		{
			AddField( "get_type",	1);
			AddField( "group_id",	(int)GameStateManager.g_selectedGroup );
		}
		else if( !GameStateManager.g_liveBgTutorialCheck)
		{
			AddField( "get_type",	3);
			AddField( "group_id",	0);
		}
		
		GameStateManager.g_liveBgTutorialCheck = false;
		GameStateManager.g_firstDLTutorialMode = 0;
	}

	/// 【通信】データ解析.
	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );
		// DISP_TIPS is searched for in the whole response text; when the key is absent,
		// g_tipsSongDrawFlag is left unchanged.
		if( stData.jsonApiData.ToString().IndexOf("DISP_TIPS") != -1)
		{
			if( GetInt( "DISP_TIPS" ) != 0)
			{
				GameStateManager.g_tipsSongDrawFlag = true;
			}
			else
			{
				GameStateManager.g_tipsSongDrawFlag = false;
			}
		}

        m_error = GetInt("ERROR");
        m_errorMsg = GetString("ERROR_MSG");
		m_resume = GetString("RESUME");

		GameStateManager.g_loadingBgName = null;
		#region サーバー側がnullを返してくる場合用処理.( ローディングが表示されない場合があるバグ対応 )
		JSONObject loadingBgList	= stData.jsonApiData.GetField("BG_LIST");
		// JsonNullCheak strips brackets, newlines and tabs from the list text. As a result, a
		// missing list, a literal null and arrays such as [] or [null] all count as having no
		// entries.
		int listNum = ( JsonNullCheak( loadingBgList ) )? 0 : loadingBgList.Count;

		string[] tmpBgName			= new string[ listNum ];
		int loadingBgNum			= 0;

		int loadingPrNum			= 0;
		int[] loadingPr				= new int[ listNum ];

		for(int i=0; i<listNum; i++)
		{
			SetMainJsonObj( loadingBgList[i] );
			if( string.IsNullOrEmpty( GetString( "BG_URL" ) ) )
			{
				// Stops at the first entry with an empty or missing BG_URL, so only the leading
				// run of entries is kept.
				break;
			}

			loadingBgNum++;
			tmpBgName[ i ]			= GetString( "BG_URL" );
			
			if( tmpBgName[ i ].IndexOf(":PRIORITY") != -1 )
			{
				tmpBgName[ i ]		= tmpBgName[ i ].Replace( ":PRIORITY", "" );

				// Stores positions in the kept name list, with the tag removed from the name. For
				// example, URLs a and b:PRIORITY give names a and b and priority indexes [1].
				loadingPr[ loadingPrNum ]	= i;
				loadingPrNum++;
			}
		}

		// When no background is kept, g_loadingBgName stays null and g_loadingBgPriority keeps its
		// earlier array.
		if( 0 < loadingBgNum )
		{
			GameStateManager.g_loadingBgName = new string[ loadingBgNum ];
			for(int i=0; i<loadingBgNum; i++)
			{
				GameStateManager.g_loadingBgName[i] = tmpBgName[ i ];
			}
			
			GameStateManager.g_loadingBgPriority = new int[ loadingPrNum ];
			for(int i=0; i<loadingPrNum; i++)
			{
				GameStateManager.g_loadingBgPriority[ i ] = loadingPr[ i ];
			}
		}
		#endregion
	}

	public bool JsonNullCheak( JSONObject json )
	{
		if( json == null )
		{
			return true;
		}

		string str = json.ToString();
		str = str.Replace( "[", "" );
		str = str.Replace( "]", "" );
		str = str.Replace( "\n", "" );
		str = str.Replace( "\t", "" );
		if( str == "null" || str == "" )
		{
			return true;
		}

		return false;
	}

	#endregion
}

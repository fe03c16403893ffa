/*
 * Asks the server for client-side definition values under defkey and stores them in value, or sets
 * value to null when the count is zero or less.
 */
using UnityEngine;

public class ClientGetDefine_NW : Network_NW_Base {

	public string[] value;
	public string defkey = string.Empty;


	protected override void InitNetwork()
	{
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("ClientGetDefine_NW : START");
		AddField("api_ver",""+GameDefine.sc_iAPIVersion);

		AddField("page","client");
		AddField("func","client_get_define");

		//必要な情報
		AddField("key",defkey);
	}


	protected override void Analysis( stReceivedApiData stData )
	{
		//jsonObjectを利用可能にする
		SetMainJsonObj(stData.jsonApiData);

		//取得した情報数
		int iNum = GetInt("VAL_CNT");
		// The count comes from the top-level object before SetMainJsonObj switches to each list
		// item.
		if (iNum > 0)
		{
			//Listを利用
			JSONObject jsonList = stData.jsonApiData.GetField("VAL_LST");

			//データ取得
			value = new string[iNum];
			for (int i = 0; i < iNum; i++)
			{
				SetMainJsonObj(jsonList[i]);

				//取得する値
				string strValue = GetString("VAL");
				// Empty values are skipped, so their slots in value stay null.
				if (string.IsNullOrEmpty(strValue)) continue;
				value[i] = GetString("VAL");
			}

		} else {
			value=null;
		}
	}

}

/// <summary>
/// Sends a mission-list request for the current aol id, made of page "mission", func "mission_list"
/// and the API version. It turns the reply into ThemeItemData entries for Theme_NW_Manager.
/// Analysis returns without touching the manager when LIST is absent. Otherwise it reads COUNT from
/// the top-level object, then points SetMainJsonObj at each LIST element so the Get calls read that
/// entry's fields. LOCKED fills read, a nonzero ICON_ID or CLEAR_FLAG becomes true, and each
/// "&lt;br&gt;" in DETAIL becomes a newline.
/// </summary>
public class GetThemeData_NW : Network_NW_Base
{
	public GetThemeData_NW() : base() { }

	protected override void InitNetwork()
	{
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("GetThemeData_NW : START");
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion);
		AddField("page", "mission");
		AddField("func", "mission_list");

		AddField("aol_id", GameStateManager.GetAolId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);

		JSONObject oList = stData.jsonApiData.GetField("LIST");

		if (oList == null)
			return;

		int iCoundOfList = GetInt("COUNT");

		ThemeItemData[] tmpThemes = new ThemeItemData[iCoundOfList];

		for (int i = 0; i < iCoundOfList; ++i)
		{
			ThemeItemData item = new ThemeItemData();

			SetMainJsonObj(oList[i]);
			// id
			item.id = GetInt("MISSION_ID");
			// title
			item.title = GetString("TITLE");
			// text
			item.text = GetString("DETAIL");
			// 既読フラグ
			item.read = GetBool("LOCKED");
			// ここからプレゼント情報
			item.presentData.ItemId1 = GetInt("ITEM_ID1");
			item.presentData.ItemId2 = GetInt("ITEM_ID2");
			item.presentData.ItemId3 = GetInt("ITEM_ID3");
			item.presentData.ItemImagePath = GetString("IMAGE_PATH");
			// 稀少か
			item.m_groupEventCheck = GetInt("ICON_ID") != 0;

			item.presentData.ItemType = GetInt("ITEM_TYPE");
			item.presentData.Count = GetInt("ITEM_COUNT");
			// クリアしたかどうか
			item.getFlag = GetInt("CLEAR_FLAG") != 0 ? true: false;
			
			var escape = item.text.Replace("<br>", "\n");
			item.text = escape;

			tmpThemes[i] = item;
		}

		Theme_NW_Manager.GetInst().SetThemeList(tmpThemes);
	}
}

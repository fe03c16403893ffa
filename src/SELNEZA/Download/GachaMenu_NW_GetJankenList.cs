/*
 * Requests the janken list for one group and turns each LIST element into a stJankenPageInfo, read
 * back through GetJankenPageInfo along with the display and tab flags. SetGroupID supplies the
 * group_id that SetFormParam sends.
 */
using System.Text;
using Ionic.Zlib;

public class GachaMenu_NW_GetJankenList : Network_NW_Base
{
	private stJankenPageInfo[] m_jankenList;

	private int m_group_id;

	private bool m_ChangeTabFlag;

	/// <summary>
	/// Starts true, so IsEnable reports true until a reply containing LIST sets it from
	/// BUTTON_DISP.
	/// </summary>
	private bool m_enable = true;

	public stJankenPageInfo[] GetJankenPageInfo()
	{
		return this.m_jankenList;
	}

	public bool IsEnable()
	{
		return this.m_enable;
	}

	public bool IsChangeTab()
	{
		return this.m_ChangeTabFlag;
	}

	public void SetGroupID(int GroupID)
	{
		this.m_group_id = GroupID;
	}

	protected override void InitNetwork()
	{
		base.SetApiName("janken_list");
	}

	protected override void SetFormParam()
	{
		base.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		base.AddField("page", "janken", false);
		base.AddField("func", "janken_list", false);
		base.AddField("aol_id", GameStateManager.GetAolId());
		base.AddField("group_id", this.m_group_id);
		base.AddField("platform", GameDefine.GetPlatForm());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		this.SetMainJsonObj(stData.jsonApiData);
		JSONObject field = stData.jsonApiData.GetField("LIST");
		// Without LIST, m_jankenList stays null unless an earlier reply set it.
		if (field == null)
		{
			return;
		}
		this.m_enable = (this.GetInt("BUTTON_DISP") == 1);
		this.m_ChangeTabFlag = (this.GetInt("CHANGE_TAB") == 1);
		int @int = this.GetInt("COUNT");
		// The array is sized by the root COUNT, and each entry is built as a local value and then
		// stored whole.
		this.m_jankenList = new stJankenPageInfo[@int];
		for (int i = 0; i < @int; i++)
		{
			stJankenPageInfo stJankenPageInfo = default(stJankenPageInfo);
			this.SetMainJsonObj(field[i]);
			stJankenPageInfo.m_jankenType = this.GetInt("JANKEN_TYPE");
			stJankenPageInfo.m_useStone = this.GetInt("OTOISHI");
			stJankenPageInfo.m_bannerURL = this.GetString("IMAGE_PATH");
			if (this.IsExistKey("SCENE_PATH"))
			{
				stJankenPageInfo.m_webUrl = this.GetString("SCENE_PATH");
			}
			else
			{
				stJankenPageInfo.m_webUrl = null;
			}
			this.m_jankenList[i] = stJankenPageInfo;
		}
	}
}

/// <summary>
/// キャラクター バイバイ NW
/// </summary>
public class ByeChara_NW_ByeChara : Network_NW_Base 
{
	private int[] owakareCharaIds;

	private stByeCharaRewardInfo m_reward;

	protected override void InitNetwork()
	{
		SetApiName("character_remove");
	}

	public stByeCharaRewardInfo GetByeCharaRewardInfo()
	{
		return m_reward;
	}

	public void SetOwakareChara(int[] param)
	{
		// The array must be set before the request form is built, because SetFormParam reads it
		// without a check.
		owakareCharaIds = param;
	}

	protected override void SetFormParam()
	{
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion);
		AddField("page", "character");
		AddField("func", "character_remove");
		AddField("aol_id", GameStateManager.GetAolId());
		// Each slot becomes chara_seq1, chara_seq2 and so on, with -1 entries included, so the
		// field count equals the array length.
		for(int i = 0; i < owakareCharaIds.Length; i++)
		{
			AddField("chara_seq" + (i + 1), owakareCharaIds[i]);
		}
		AddField("platform", GameDefine.GetPlatForm());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		// On an error status m_reward keeps its previous values.
		if (IsApiStatusError(stData.iApiStatus) == true)
		{
			return;
		}

		SetMainJsonObj(stData.jsonApiData);

		m_reward.m_getHeart = GetInt("HEART");
		m_reward.m_getTicket= GetInt("TICKET");

	}
}

/*
 * Asks the janken_start API for the opponent member and a list of dummy member IDs. The request
 * sends the janken type and group read from GameStateManager, so both must be set before the
 * access starts.
 */
using UnityEngine;

public class JankenGacha_NW_JankenStart : Network_NW_Base {
	//メンバ変数
	private stJankenVsMemberInfo m_vsInfo;

    public stJankenVsMemberInfo GetVsMemberInfo()
	{
		return m_vsInfo;
	}

    //初期化
    protected override void InitNetwork()
    {
        SetApiName("janken_start");
    }

    protected override void SetFormParam()
    {
        DebugPrint_Normal("Option_NW_SetAvatar : START");

        AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion);
        AddField("page", "janken");
        AddField("func", "janken_start");
        AddField("janken_type", GameStateManager.g_sendJankenId);
		AddField( "aol_id", GameStateManager.GetAolId() );
		AddField("group_id", (int)GameStateManager.g_selectedGroup);
        AddField("platform", GameDefine.GetPlatForm());
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        //エラー時は終了
        if (IsApiStatusError(stData.iApiStatus)) return;
        SetMainJsonObj(stData.jsonApiData);

        m_vsInfo.m_memberID = GetInt("VS_MEMBER");
        m_vsInfo.m_kind     = GetInt("VS_VARIATION");
        m_vsInfo.m_Accessery= GetInt("VS_ACCESSORY");
        m_vsInfo.m_rarelity = GetInt("VS_RARITY");

        //対戦相手ダミーの取得(jsonの配列を使てみる);
        JSONObject	target	 = stData.jsonApiData.GetField("VS_DUMMY");
		// If VS_DUMMY is missing, the opponent fields are still updated, but m_dummyChara keeps
		// its previous array, or null on the first call.
		if( null == target ) return;

        // Exactly ten entries are read, whatever the size of the array in the reply.
        int dummy_num = 10;

        m_vsInfo.m_dummyChara = new int[dummy_num];
        for (int i = 0; i < dummy_num; i++) {
			SetMainJsonObj(target[i]);
            m_vsInfo.m_dummyChara[i] = GetInt("MEMBER_ID");
        }
    }
}

/// <summary>
/// フレンド申請に対する承認/拒否 通信クラス
/// </summary>
public class ApplyFriendRequest_NW : Network_NW_Base
{
    /// <summary>
    /// 初期化
    /// </summary>
    protected override void InitNetwork()
    {
    }
    /// <summary>
    /// JSONにセットするパラメータ
    /// </summary>
    protected override void SetFormParam()
    {
        DebugPrint_Normal("ApplyFriendRequest_NW : START");

        // Routing fields are added with the extra false argument; the user-specific ids below use
        // the two-argument form.
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion, false);
        AddField("page", "friend", false);
        //認証承認
        AddField("func", "friend_accept", false);

        AddField("aol_id", GameStateManager.GetAolId());
        // list_id and target_id come from the friend target Friend_NW_Manager currently holds, so
        // that target must be set before this request is sent.
        AddField("list_id", Friend_NW_Manager.GetInst().GetTargetId());
        AddField("target_id", Friend_NW_Manager.GetInst().GetTargetAolId());
    }

    /// <summary>
    /// データ解析（各通信クラスでOverride）
    /// </summary>
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);

        // RESULT is read from the JSON object set just above.
        int iResult = GetInt("RESULT");
        // Any RESULT outside 1 to 8 leaves the message as "ERROR".
        string sMessage = "ERROR";

        switch (iResult)
        {
            case 1:    // 通信成功
                sMessage = SystemGlobalText.Instance.GetText(0, 193);
                break;
            case 2:    // 通信失敗
                sMessage = SystemGlobalText.Instance.GetText(0, 311);
                break;
            case 3:    //そもそも相手から認証が来ていない（ゲームをreloadするとこうなる）
                sMessage = SystemGlobalText.Instance.GetText(0, 194);
                break;
            case 4:    //相手方のフレンド件数が上限に達している
                sMessage = SystemGlobalText.Instance.GetText(0, 206);
                break;
            case 5:    //自分のフレンド件数が上限に達している
                sMessage = SystemGlobalText.Instance.GetText(0, 311);
                break;
            case 6:    //APIバージョンが一致していないのでゲームを再起動しろ
                sMessage = SystemGlobalText.Instance.GetText(0, 345);
                break;
            case 7:    //その他エラー
                sMessage = SystemGlobalText.Instance.GetText(0, 312);
                break;
            case 8:    //メンテ中です
                sMessage = SystemGlobalText.Instance.GetText(0, 195);
                break;
        }

        // Every outcome, success or failure, reaches Friend_NW_Manager only as this message
        // string.
        Friend_NW_Manager.GetInst().SetReturnMessage(sMessage);
    }
}

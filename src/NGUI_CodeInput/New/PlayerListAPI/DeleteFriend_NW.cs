/// <summary>
/// フレンドを削除 通信クラス
/// </summary>
public class DeleteFriend_NW : Network_NW_Base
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
        DebugPrint_Normal("DeleteFriend_NW : START");

        // Same routing fields as the accept request, differing only in func.
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion, false);
        AddField("page", "friend", false);
        //フレンド削除
        AddField("func", "friend_remove", false);

        AddField("aol_id", GameStateManager.GetAolId());
        // Both ids are read from Friend_NW_Manager's current target, which must be set before
        // sending.
        AddField("list_id", Friend_NW_Manager.GetInst().GetTargetId());
        AddField("target_id", Friend_NW_Manager.GetInst().GetTargetAolId());
    }

    /// <summary>
    /// データ解析（各通信クラスでOverride）
    /// </summary>
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);

        int iResult = GetInt("RESULT");
        // Any RESULT outside 1 to 7 keeps this "ERROR" text.
        string sMessage = "ERROR";

        // Several failure codes share one text, so the caller cannot tell them apart from the
        // message.
        switch (iResult)
        {
            case 1:    // 通信成功
                sMessage = SystemGlobalText.Instance.GetText(0, 198);
                break;
            case 2:    // 通信失敗
                sMessage = SystemGlobalText.Instance.GetText(0, 313);
                break;
            case 3:    //メンテ中です
                sMessage = SystemGlobalText.Instance.GetText(0, 195);
                break;
            case 4:    //相手からフレンド削除出来ない
                sMessage = SystemGlobalText.Instance.GetText(0, 313);
                break;
            case 5:    //自分からフレンド削除出来ない
                sMessage = SystemGlobalText.Instance.GetText(0, 313);
                break;
            case 6:    //APIが異なる、ゲームを再起動しろ
                sMessage = SystemGlobalText.Instance.GetText(0, 345);
                break;
            case 7:    //その他エラー
                sMessage = SystemGlobalText.Instance.GetText(0, 313);
                break;
        }

        // The result is passed on only as a message string, not as the numeric code.
        Friend_NW_Manager.GetInst().SetReturnMessage(sMessage);
    }
}

/*
 * Sends the three unit-formation requests (member list, unit list, formation update) through the
 * inherited access-step fields, and keeps one network object for each request kind. Callers reach
 * the single instance through GetInst once Awake has run. They start a request with one of the
 * Request methods and later read results through GetResult, GetId, GetLiveBonusData or
 * GetTutorialBaseID. These readers cast entries of the same preallocated array that the requests
 * use.
 */
using UnityEngine;

public class UnitChange_NW_Manager : Network_NW_ManagerBase {

    //保存しているリクエストの公開用
    public enum eAccessKind
    {
        /// <summary>
        /// Each member's integer value is used directly as an index into m_scrNetworkList, so this
        /// order must match that array's order.
        /// </summary>
        eGetMemberList,
        eGetUnitList,
        eSetUnit
    }
    //ユニットお披露目用変数
    public LiveBonusData[] m_liveBonusData;

    /// <summary>
    /// Assigned in Awake; if more than one instance wakes, the last one to run is the one GetInst
    /// returns.
    /// </summary>
    private static UnitChange_NW_Manager g_srcInst;

    //クラス内のクラスデータの保存
    private Network_NW_Base[] m_scrNetworkList = { new GetMember_NW(), new GetUnitData_NW(), new SetUnit_NW() };

    //部署IDの保存
    private int m_unitSetId = 0;

    //リクエストの種類
    private eAccessKind m_eAccessKind_Now;

    //リクエストの種類は初期化
    public void Awake () {
        g_srcInst = this;

        InitAccess();
    }

    //クラスのインスタンスの公開
    public static UnitChange_NW_Manager GetInst()
    {
        return g_srcInst;
    }

    // 通信準備
    private void InitAccess()
    {
        //リクエストの初期化
        m_eAccessStep = eAccessStep.eInit;
    }
    //ユニット編成の編成リクエスト
    public void StartAccess(eAccessKind eKind)
    {
        //リクエストの種類(引数)を設定
        m_eAccessStep = eAccessStep.eAccess;

        m_eAccessKind_Now = eKind;

        switch (m_eAccessKind_Now)
        {
            case eAccessKind.eGetMemberList:
            case eAccessKind.eGetUnitList:
            case eAccessKind.eSetUnit:
                // The enum value becomes the array index; for example, eSetUnit (2) selects the
                // SetUnit_NW object.
                SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);

                break;
            default:
                // Reached only by an integer cast to eAccessKind outside the three members; no
                // delegate is set and the step ends as an error.
                m_eAccessStep = eAccessStep.eEnd_Error;
                break;
        }
    }

    //ユニット一覧取得リクエスト
    public void RequestUnitList()
    {
        StartAccess(eAccessKind.eGetUnitList);
    }

    //所属メンバー一覧取得リクエスト
    public void RequestCharaList()
    {
        StartAccess(eAccessKind.eGetMemberList);
    }

    //編成更新リクエスト
    public void RequestUpdateCharaList(int num)
    {
        //編成IDの保存
        m_unitSetId = num;
        // The id is stored before the request starts, so GetId returns this number whether or not
        // the request succeeds.
        StartAccess(eAccessKind.eSetUnit);
    }

    //編成結果
    public int GetResult()
    {
        // Index 2 always holds a SetUnit_NW, so the cast holds; the result is read from the same
        // object that eSetUnit requests use.
        SetUnit_NW NW = (SetUnit_NW)m_scrNetworkList[(int)eAccessKind.eSetUnit];
        return NW.m_result;
    }

    //編成成功時のユニットの取得
    public int GetId()
    {
        return m_unitSetId;
    }

    //ボーナス情報
    public LiveBonusData[] GetLiveBonusData()
    {
        GetMember_NW NW = (GetMember_NW)m_scrNetworkList[(int)eAccessKind.eGetMemberList];
        return NW.GetBonusData();
    }

    //チュートリアル用のベースIDの取得
    public int GetTutorialBaseID()
    {   
      GetMember_NW NW = (GetMember_NW)m_scrNetworkList[(int)eAccessKind.eGetMemberList];
      return NW.GetTutorialBaseId();
    }
}

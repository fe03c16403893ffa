//****************************************************************************
/// <summary>
/// レベル間ロード用クラス
/// </summary>
//****************************************************************************
using UnityEngine;
using System.Collections;



/// ロード時用メッセージクラス
static public class LoadManager{

    /// アウトプット定義構造体
    static public OutputData[] outPutData = null;

    /// ユーザ情報
    static public JSONObject UserData = null;

    /// レスポンスデータ（中身）
    static public JSONObject[] inPutData = null;

    /// レスポンス(全部)
    static public JSONObject[] inPutDataAll = null;

    /// パラメーター
    static public Hashtable[] outPutStr = new Hashtable[0];

    /// 次のシーン名
    static public string nextSceneName = null;

    /// プラットフォームID
    static public int aolId = 0;

    /// プラットフォーム種類
    static public string platform = null;

    /// APIバージョン
    static public string apiVer = null;

    /// ページ
    static public string[] apiPage = null;

    /// 機能
    static public string[] apiFunc = null;

}

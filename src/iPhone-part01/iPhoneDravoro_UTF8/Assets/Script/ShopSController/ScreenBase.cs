using UnityEngine;

/// <summary>
/// ShopSController等の画面コントローラから生成される画面の基底クラス
/// 子オブジェクトの取得( GetScript )と破棄( Dispose )はViewBaseのもの
/// </summary>
public class ScreenBase : ViewBase
{
}

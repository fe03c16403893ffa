/// <summary>
/// 通信タイプ( ローカル保存データ＆API＆アセット )
/// </summary>
public enum ENetworkType
{
	eLocal = 0,
	eApi,
	eAsset,
}

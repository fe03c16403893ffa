/// <summary>
/// 通信状態
/// </summary>
public enum ENetworkKind
{
	eIdle = 0,
	eConnect,
	eEnd,
}

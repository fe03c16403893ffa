/// <summary>
/// MCLRUCacheの1件( キーと値 )
/// </summary>
public class CacheItem<TKey, TValue>
{
	public TKey Key { get; private set; }
	public TValue Value { get; private set; }

	public CacheItem(TKey key, TValue value)
	{
		Key = key;
		Value = value;
	}
}

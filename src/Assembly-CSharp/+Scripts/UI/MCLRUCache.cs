using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 容量を超えたら最も使われていない物から捨てるキャッシュ( LRU )
/// </summary>
public class MCLRUCache<TKey, TValue>
{
	private readonly uint m_capacity;
	private readonly LinkedList<CacheItem<TKey, TValue>> m_order = new LinkedList<CacheItem<TKey, TValue>>();	// 先頭が最近使った物
	private readonly Dictionary<TKey, LinkedListNode<CacheItem<TKey, TValue>>> m_items = new Dictionary<TKey, LinkedListNode<CacheItem<TKey, TValue>>>();

	public MCLRUCache(uint capacity)
	{
		m_capacity = capacity;
	}

	public int Count { get { return m_items.Count; } }

	// 今あるキー( 最近使った順 )
	public TKey[] Keys { get { return m_order.Select(item => item.Key).ToArray(); } }

	public bool Exist(TKey key) { return key != null && m_items.ContainsKey(key); }

	// 参照した物は最近使った物になる
	public TValue this[TKey key]
	{
		get
		{
			LinkedListNode<CacheItem<TKey, TValue>> node = m_items[key];
			m_order.Remove(node);
			m_order.AddFirst(node);
			return node.Value.Value;
		}
	}

	public void Add(TKey key, TValue value)
	{
		Remove(key);
		m_items[key] = m_order.AddFirst(new CacheItem<TKey, TValue>(key, value));
		while (m_capacity < m_items.Count)
		{
			Remove(m_order.Last.Value.Key);
		}
	}

	public void Remove(TKey key)
	{
		LinkedListNode<CacheItem<TKey, TValue>> node;
		if (!m_items.TryGetValue(key, out node)) return;
		m_items.Remove(key);
		m_order.Remove(node);
		DisposeItem(node.Value);
	}

	public void Clear()
	{
		foreach (TKey key in Keys) Remove(key);
	}

	// 捨てる時の後始末
	protected virtual void DisposeItem(CacheItem<TKey, TValue> item) { }
}

// Stand-in for the in-app purchase plug-in (InAppPurchase, GoodsData): there is no store here, so a purchase answers
// unpaid and the store knows no products. Only a test's own call (SetStoreForTest) may open a store that
// knows products and takes payment. Answers come on the next frame, as the store's messages did.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>A product of the store, or a purchase of one.</summary>
public class GoodsData
{
	public string productId;
	public string price;
	public string json;			// the purchase's receipt
	public string signature;
}

public class InAppPurchase : MonoBehaviour
{
	public static event Action<List<GoodsData>, List<GoodsData>> queryInventorySuccess;
	public static event Action<string> queryInventoryFailed;
	public static event Action<string, string> paymentSuccess;
	public static event Action<string> paymentFailed;
#pragma warning disable CS0067	// no one cancels here: there is no store dialog to cancel
	public static event Action<string> paymentCancelled;
#pragma warning restore CS0067
	public static event Action<string, string, string> paymentCompleteAwaitVerify;
	public static event Action<GoodsData> consumeSuccess;
	public static event Action<string> consumeFailed;

	// What the store knows: productId -> price. Empty and unpaid unless a test sets it.
	private static Dictionary<string, string> g_products = new Dictionary<string, string>();
	private static bool g_paid;
	private static readonly List<GoodsData> g_owned = new List<GoodsData>();
	private static int g_orderCount;

	private readonly Queue<Action> m_answers = new Queue<Action>();
	private bool m_started;

	/// <summary>For tests only: the products that the store knows (id -> price), and whether purchases are paid.
	/// Null products and false give back the stand-in's own state: no products, unpaid.</summary>
	public static void SetStoreForTest(Dictionary<string, string> products, bool paid)
	{
		g_products = products != null ? new Dictionary<string, string>(products) : new Dictionary<string, string>();
		g_paid = paid;
		g_owned.Clear();
	}

	public void init()
	{
		m_started = true;
	}

	public void stopPurchase()
	{
		m_started = false;
		m_answers.Clear();
	}

	/// <summary>Answers with the asked products that the store knows, and the purchases not yet consumed.</summary>
	public void getProductList(string[] skus)
	{
		if (!m_started) { Answer(() => queryInventoryFailed?.Invoke("purchase service not started")); return; }
		List<GoodsData> available = new List<GoodsData>();
		foreach (string sku in skus)
		{
			string price;
			if (g_products.TryGetValue(sku, out price)) available.Add(new GoodsData { productId = sku, price = price });
		}
		List<GoodsData> unconsumed = new List<GoodsData>(g_owned);
		Answer(() => queryInventorySuccess?.Invoke(available, unconsumed));
	}

	/// <summary>Unpaid here: the purchase fails, unless a test has opened a paying store that knows the product.</summary>
	public void purchaseProduct(string productId, string developerPayload)
	{
		if (!m_started) { Answer(() => paymentFailed?.Invoke("purchase service not started")); return; }
		if (!g_paid) { Answer(() => paymentFailed?.Invoke("not paid: no store here")); return; }
		if (!g_products.ContainsKey(productId)) { Answer(() => paymentFailed?.Invoke("unknown product: " + productId)); return; }
		string orderId = "order." + (++g_orderCount);
		GoodsData goods = new GoodsData
		{
			productId = productId,
			price = g_products[productId],
			json = JsonSerializer.Serialize(new Dictionary<string, string> { { "orderId", orderId }, { "productId", productId }, { "developerPayload", developerPayload } }),
			signature = string.Empty,
		};
		g_owned.Add(goods);
		Answer(() =>
		{
			paymentSuccess?.Invoke(productId, orderId);
			paymentCompleteAwaitVerify?.Invoke(productId, goods.json, goods.signature);
		});
	}

	/// <summary>Consumes an owned purchase of the product.</summary>
	public void consumeProduct(string productId)
	{
		GoodsData goods = g_owned.Find(g => g.productId == productId);
		if (goods == null) { Answer(() => consumeFailed?.Invoke("not owned: " + productId)); return; }
		g_owned.Remove(goods);
		Answer(() => consumeSuccess?.Invoke(goods));
	}

	private void Answer(Action answer)
	{
		m_answers.Enqueue(answer);
	}

	private void Update()
	{
		while (m_answers.Count > 0) m_answers.Dequeue()();
	}
}

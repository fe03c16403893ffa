// Stand-in for the Unity engine's WWW, WWWForm and Caching: real HTTP (GET, form POST, headers) through HttpClient.
// A request runs in the background; isDone waits for it, so that a run takes the same frames each time.
// The cache remembers, for this run, what LoadFromCacheOrDownload has fetched.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		/// <summary>The fields, url-encoded as a form post sends them.</summary>
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", m_fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); }
		}
	}

	public class WWW : IDisposable
	{
		private static readonly HttpClient g_client = new HttpClient(new HttpClientHandler { UseCookies = false }) { Timeout = TimeSpan.FromSeconds(60) };
		private readonly Task m_task;
		private byte[] m_bytes;
		private string m_error;
		private Dictionary<string, string> m_headers = new Dictionary<string, string>();
		public string url { get; private set; }

		public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] postData, Hashtable headers)
			: this(url, postData, headers?.Cast<DictionaryEntry>().ToDictionary(e => e.Key.ToString(), e => e.Value?.ToString())) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && request.Content != null)
					{
						request.Content.Headers.Remove("Content-Type");
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
					else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			}
			m_task = Send(request);
		}

		private async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await g_client.SendAsync(request))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync();
					Dictionary<string, string> headers = new Dictionary<string, string>();
					headers["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (var h in response.Headers.Concat(response.Content.Headers)) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					m_headers = headers;
					if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
			{
				m_error = e.Message;
			}
		}

		public bool isDone { get { return m_task.Wait(TimeSpan.FromSeconds(60)); } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return progress; } }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes ?? new byte[0] : new byte[0]; } }
		public int size { get { return bytes.Length; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? m_headers : new Dictionary<string, string>(); } }
		/// <summary>The downloaded bundle; after a failed download, one that holds nothing.</summary>
		public AssetBundle assetBundle { get { return new AssetBundle { name = url, m_bytes = error == null ? bytes : null }; } }
		/// <summary>A texture made from the downloaded image (its size, and its data when it is a PNG).</summary>
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2) { name = url };
				t.Decode(bytes);
				return t;
			}
		}
		public Texture2D textureNonReadable { get { return texture; } }
		public AudioClip audioClip { get { return new AudioClip { name = url }; } }
		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW(url);
			Caching.Remember(url, version, www);
			return www;
		}
	}

	public static class Caching
	{
		private static readonly Dictionary<string, KeyValuePair<int, WWW>> g_cached = new Dictionary<string, KeyValuePair<int, WWW>>();
		public static bool ready { get { return true; } }
		/// <summary>Seconds an unused bundle stays cached: held, nothing here expires within a run.</summary>
		public static int expirationDelay { get; set; } = 12960000;
		internal static void Remember(string url, int version, WWW www) { g_cached[url] = new KeyValuePair<int, WWW>(version, www); }
		/// <summary>True when LoadFromCacheOrDownload has fetched this version of the url without error.</summary>
		public static bool IsVersionCached(string url, int version)
		{
			return g_cached.TryGetValue(url, out KeyValuePair<int, WWW> entry) && entry.Key == version && entry.Value.isDone && string.IsNullOrEmpty(entry.Value.error);
		}
		public static bool CleanCache() { g_cached.Clear(); return true; }
	}
}

// Stand-in for the game's HTTP server: the encrypted master file, the API (aol/aol.php) and the assets, served from data/.
// Each API post is answered with data/<page>/<func>.json (or <func>.<field>.<value>.json for a posted field's value), or with the game's "failed function" reply when there is none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace GameServer
{
	public class GameServer : IDisposable
	{
		// The client's own placeholder values (SplashManager, 01_Splash.cs) for deriving the master file's AES key and IV.
		const string CipherPassword = "YOUR_CIPHER_PASSWORD";
		const string CipherSalt = "YOUR_CIPHER_SALT";

		static readonly Regex SafeName = new Regex("^[A-Za-z0-9_]+$");

		HttpListener listener;
		string dataFolder;

		public string BaseUrl { get; private set; }

		// The decoded "json" field of each API post, in the order received; lock on it to read it while the server runs.
		public List<Dictionary<string, string>> Posts { get; } = new List<Dictionary<string, string>>();

		// The assets asked for that data/assets/ does not hold (a download or a time stamp), in the order asked; lock on it to read it.
		public List<string> Missing { get; } = new List<string>();

		public static GameServer Start(string dataFolder = null)
		{
			var server = new GameServer();
			server.dataFolder = dataFolder ?? Path.Combine(AppContext.BaseDirectory, "data");
			for (int attempt = 0; ; attempt++) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				var listener = new HttpListener();
				string url = "http://127.0.0.1:" + port + "/";
				listener.Prefixes.Add(url);
				try {
					listener.Start();
				} catch (HttpListenerException) {
					listener.Close();
					if (attempt >= 4) throw;
					continue;
				}
				server.listener = listener;
				server.BaseUrl = url;
				break;
			}
			Task.Run(server.Serve);
			return server;
		}

		public void Dispose()
		{
			try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
		}

		void Serve()
		{
			while (true) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return;	// stopped
				}
				Task.Run(() => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			try {
				string path = context.Request.Url.AbsolutePath;
				string method = context.Request.HttpMethod;
				if (method == "GET" && path == "/master.txt") {
					Reply(context, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(EncryptMaster()));
				} else if (method == "GET" && path == "/sp_debug_server_list.txt") {
					// The debug server list (ServerSelectManager): one server a line, encrypted as the master file.
					Reply(context, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(Encrypt("alias=stand-in,api=" + BaseUrl + ",asset=" + BaseUrl + "assets/")));
				} else if (method == "POST" && path == "/aol/info.php") {
					string body;
					using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
					Reply(context, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(LastModified(body)));
				} else if (method == "POST" && path == "/aol/aol.php") {
					string body;
					using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
					Reply(context, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(Api(body)));
				} else if (method == "GET" && path.StartsWith("/assets/")) {
					string relative = Uri.UnescapeDataString(path.Substring("/assets/".Length));
					string file = Path.Combine(dataFolder, "assets", relative);
					if (!relative.Contains("..") && Directory.Exists(file)) Reply(context, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(Index(file)));
					else if (relative.Contains("..") || !File.Exists(file)) {
						lock (Missing) Missing.Add(relative);
						Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
					}
					else Reply(context, 200, "application/octet-stream", File.ReadAllBytes(file));
				} else {
					Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				}
			} catch (Exception e) {
				try { Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
			}
		}

		// A folder's index page, as a web server lists one: a link a line, folders ending in '/'.
		static string Index(string folder)
		{
			var page = new StringBuilder("<html><body>\n<a href=\"../\">Parent Directory</a>\n");
			foreach (string dir in Directory.GetDirectories(folder).OrderBy(name => name, StringComparer.Ordinal)) page.Append("<a href=\"" + Path.GetFileName(dir) + "/\">" + Path.GetFileName(dir) + "/</a>\n");
			foreach (string file in Directory.GetFiles(folder).OrderBy(name => name, StringComparer.Ordinal)) page.Append("<a href=\"" + Path.GetFileName(file) + "\">" + Path.GetFileName(file) + "</a>\n");
			return page.Append("</body></html>").ToString();
		}

		static void Reply(HttpListenerContext context, int status, string contentType, byte[] bytes)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		// The master file's text, encrypted the way the client decrypts it (SplashManager.afterUFO), as Base64.
		string EncryptMaster()
		{
			return Encrypt("api=" + BaseUrl + "\nasset=" + BaseUrl + "assets/");
		}

		string Encrypt(string text)
		{
			// The client's Rfc2898DeriveBytes (SHA1, 1000 iterations) gives the key, then the IV, from one PBKDF2 stream.
			byte[] derived = Rfc2898DeriveBytes.Pbkdf2(CipherPassword, Encoding.UTF8.GetBytes(CipherSalt), 1000, HashAlgorithmName.SHA1, 256 / 8 + 128 / 8);
			using (var aes = Aes.Create()) {
				aes.Key = derived[..(256 / 8)];
				aes.IV = derived[(256 / 8)..];
				byte[] plain = Encoding.UTF8.GetBytes(text);
				using (var encryptor = aes.CreateEncryptor()) {
					return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
				}
			}
		}

		// An API post: record its "json" field, answer data/<page>/<func>.json or the game's failed-function reply (-4).
		string Api(string body)
		{
			var post = new Dictionary<string, string>();
			foreach (string pair in body.Split('&')) {
				int equals = pair.IndexOf('=');
				if (equals < 0 || Unescape(pair.Substring(0, equals)) != "json") continue;
				try {
					using (var document = JsonDocument.Parse(Unescape(pair.Substring(equals + 1)))) {
						foreach (var property in document.RootElement.EnumerateObject()) {
							var value = property.Value;
							post[property.Name] = value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
						}
					}
				} catch (JsonException) { }
			}
			lock (Posts) Posts.Add(post);
			string page, func;
			post.TryGetValue("page", out page);
			post.TryGetValue("func", out func);
			if (page != null && func != null && SafeName.IsMatch(page) && SafeName.IsMatch(func)) {
				// A reply that a posted field decides (a ten-draw's gacha_type) is in data/<page>/<func>.<field>.<value>.json.
				foreach (var field in post) {
					string variant = Path.Combine(dataFolder, page, func + "." + field.Key + "." + field.Value + ".json");
					if (SafeName.IsMatch(field.Key) && SafeName.IsMatch(field.Value) && File.Exists(variant)) return File.ReadAllText(variant, Encoding.UTF8);
				}
				string file = Path.Combine(dataFolder, page, func + ".json");
				if (File.Exists(file)) return File.ReadAllText(file, Encoding.UTF8);
			}
			return JsonSerializer.Serialize(new Dictionary<string, object> { { "STATUS", -4 }, { "MESSAGE", "no data for " + page + "/" + func } });
		}

		// The asset time stamp (LastModifiedVersion.CallLastModifiedAPI): the form field "D" names the asset's path under the
		// asset folder; the answer is its file's last write time in Unix seconds, or 0 when there is none (a malformed post answers 500).
		string LastModified(string body)
		{
			foreach (string pair in body.Split('&')) {
				int equals = pair.IndexOf('=');
				if (equals < 0 || Unescape(pair.Substring(0, equals)) != "D") continue;
				using (var document = JsonDocument.Parse(Unescape(pair.Substring(equals + 1)))) {
					string asset = document.RootElement.GetProperty("path").GetString();
					string folder = Path.Combine(dataFolder, "assets");
					if (asset.Contains("..") || !Directory.Exists(folder)) return "0";
					foreach (string file in Directory.EnumerateFiles(folder, Path.GetFileName(asset), SearchOption.AllDirectories)) {
						if (file.Replace('\\', '/').EndsWith("/" + asset)) return new DateTimeOffset(File.GetLastWriteTimeUtc(file)).ToUnixTimeSeconds().ToString();
					}
					lock (Missing) Missing.Add(asset);
				}
			}
			return "0";
		}

		static string Unescape(string text)
		{
			return Uri.UnescapeDataString(text.Replace('+', ' '));
		}
	}
}

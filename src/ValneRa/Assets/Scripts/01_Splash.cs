/*
 * Runs the splash screen. SplashManager steps through a phase machine once per frame. It first
 * compares local time with fixed moments and may jump to a stop or end scene. It then queues a
 * SplashRequest on the SplashLoader attached to the same object and waits for it. SplashLoader
 * sends queued requests one at a time through WWW and carries cookies forward in its shared header
 * table. The response body is decrypted by afterUFO and parsed into the API and asset paths, and
 * after a scene-out animation the Title scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;
using Ionic.Zlib;

/// <summary>
/// Sends queued requests one at a time. www holds the request in flight and also serves as the busy
/// flag, so the other requests wait in queRequest in arrival order.
/// </summary>
public class SplashLoader : MonoBehaviour {
	private const string STATUS = "STATUS";
	private const string SET_COOKIE = "SET-COOKIE";
	private const string HTTP_STATUS_CODE_INDEX = "code";
	private const string HTTP_STATUS_DESCRIPTION_INDEX = "description";
	/// <summary>
	/// Turns a status line such as "HTTP/1.1 200 OK" into code "200" and description "OK". A
	/// description with digits or other punctuation fails the match and leaves the request's status
	/// fields empty.
	/// </summary>
	private const string HTTP_STATUS_REGEX = "^HTTP\\/[01\\.]+ (?<code>[0-9]{3}) (?<description>[A-Za-z\\(\\)\\- ]+)";

	Queue<SplashRequest> queRequest = null;
	WWW www = null;
	/// <summary>
	/// Headers sent with later requests. It holds only a Cookie entry, and while it is non-empty
	/// every request is sent as a POST.
	/// </summary>
	public Hashtable hsHeaders = null;
	private string dummy = "dummy";

	/// <summary>
	/// Both collections are recreated on every enable, so re-enabling the component drops pending
	/// requests and the stored cookie.
	/// </summary>
	void OnEnable() {
		hsHeaders = new Hashtable ();
		queRequest = new Queue<SplashRequest>();
	}
	/// <summary>
	/// リクエストをキューに詰める
	/// </summary>
	/// <param name="oRequest"></param>
	public void Call(SplashRequest oRequest) {
		// A request made before OnEnable has run is dropped, because the queue does not exist yet.
		if(queRequest != null)
		{
			queRequest.Enqueue(oRequest);
		}
	}

	void Update() {
		// StartCoroutine runs Execute up to its first yield at once, so www is assigned before the
		// next frame checks it. That keeps at most one request in flight.
		if(www == null && 0 < queRequest.Count)
		{
			SplashRequest oRequest = queRequest.Dequeue();
			StartCoroutine(Execute(oRequest));
		}
	}

	IEnumerator Execute(SplashRequest oRequest) {
		// リクエストパラメータのチェック
		if(oRequest == null || oRequest.stURL == null || oRequest.stURL.Length == 0)
		{
			// A request without a URL is discarded and its www stays null, so its isDone never
			// becomes true.
			yield break;
		}
		if((oRequest.dcParams != null && 0 < oRequest.dcParams.Count) || 0 < hsHeaders.Count)
		{
			// パラメータが存在している場合はFORM作成
			WWWForm oForm = new WWWForm();
			if(oRequest.dcParams != null)
			{
				foreach (string stKey in oRequest.dcParams.Keys)
				{
					oForm.AddField(stKey, oRequest.dcParams[stKey]);
				}
			}

			if (0 < hsHeaders.Count) {
				// Adds a field so that the body posted with the stored headers has at least one
				// entry, even when the request itself has no parameters.
				oForm.AddField (dummy, string.Empty);
				www = new WWW(oRequest.stURL, oForm.data, hsHeaders);
			} else {
				www = new WWW(oRequest.stURL, oForm);
			}
		} else
		{
			www = new WWW(oRequest.stURL);
		}
		// All SplashRequest getters read through this reference, so from here on isDone reflects
		// the transfer.
		oRequest.www = www;

		yield return www;
		if(www != null)
		{
			// リクエスト終了
			if(www.responseHeaders.ContainsKey(STATUS))
			{
				// HTTPステータスを解析する
				Match oMatch = Regex.Match(www.responseHeaders[STATUS], HTTP_STATUS_REGEX, RegexOptions.IgnoreCase);
				if(oMatch.Success)
				{
					oRequest.http_code = oMatch.Groups[HTTP_STATUS_CODE_INDEX].Value;
					oRequest.http_description = oMatch.Groups[HTTP_STATUS_DESCRIPTION_INDEX].Value;
				}
			}
			// On iPhone player builds this block is skipped, so hsHeaders is never filled from
			// responses there.
			if( Application.platform != RuntimePlatform.IPhonePlayer )
			{
				if(www.responseHeaders.ContainsKey(SET_COOKIE))
				{
					string stHeader = string.Empty;
					string stJoint = string.Empty;
					// "sid=abc; path=/; HttpOnly" splits into three parts. The path= part is
					// dropped, giving "sid=abc; HttpOnly". The test is case-sensitive, so "Path="
					// is kept.
					string[] astCookie = www.responseHeaders[SET_COOKIE].ToString().Split(new string[]{"; "}, System.StringSplitOptions.None);
					for( int i = 0; i < astCookie.Length; i++ )
					{
						if (!astCookie[i].StartsWith ("path=", StringComparison.Ordinal)) {
							stHeader += stJoint + astCookie[i];
							stJoint = "; ";
						}
					}
					if(0 < stHeader.Length)
					{
						hsHeaders["Cookie"] = stHeader;
					}
					else
					{
						// A Set-Cookie made only of path= parts clears every stored header. After
						// that, requests without parameters go back to plain GET.
						hsHeaders.Clear();
					}
				}
			}
			oRequest.isFinished = true;
		}
		// Clearing www lets Update start the next queued request. The SplashRequest keeps its own
		// reference, so its results stay readable.
		www = null;
	}
}

/// <summary>
/// ePhase moves at most one step per frame. changeSceneState records the scene that the time check
/// chose: 0 Title, 1 GameStop, 2 GameEndScene.
/// </summary>
public class SplashManager : MonoBehaviour {
	enum Phase{
		Check,
		LoadStart,
		LoadWait,
		Success,
		ErrorDialog1,
		ErrorDialogWait1,
		ErrorDialog2,
		ErrorDialogWait2,
		SceneOutAnim,
		NextScene,
		End,
	};

	/// <summary>
	/// m_fWaitTime grows only in SceneOutAnim and is never reset, so this is the time spent in that
	/// phase before the animation starts.
	/// </summary>
	const float cfTimeOut = 3.0f;
	float m_fWaitTime = 0.0f;
	int m_iRetryCount;

	SplashLoader oSplashLoader = null;
	SplashRequest oRequest = null;
	bool m_isTitleBgload = false;

	public GameObject m_buttonObject;
	public GameObject m_sceneout;

	Phase ePhase = Phase.Check;
	int changeSceneState = 0;

	void Awake(){
		m_buttonObject.SetActive (false);
	}

	void Update () {
		switch (ePhase) {
		case Phase.Check:
			// Three fixed moments are tested in order. Before the first, the state is 0; from the
			// first to the second it is 1; from the second to the third it is 0 again; from the
			// third on it is 2.
			DateTime dtNow = DateTime.Now;

			DateTime dtRan1 = new DateTime(2018,3, 26, 13, 0, 0);
			TimeSpan ts1 = dtRan1 - dtNow;

			changeSceneState = 0;
			if (ts1.TotalSeconds <= 0) {
				changeSceneState = 1;

				DateTime dtRan2 = new DateTime (2018, 4, 1, 0, 0, 0);
				TimeSpan ts2 = dtRan2 - dtNow;
				if (ts2.TotalSeconds <= 0) {
					changeSceneState = 0;

					DateTime dtRan3 = new DateTime (2018, 6, 1, 0, 0, 0);
					TimeSpan ts3 = dtRan3 - dtNow;
					if (ts3.TotalSeconds <= 0) {
						changeSceneState = 2;
					}
				}
			}
			switch (changeSceneState) {
			case 1:
				// メンテ画面へ
				GameStateManager.LoadLevel ("GameStop", false);
				break;
			case 2:
				// 終了画面へ
				GameStateManager.LoadLevel ("GameEndScene", false);
				break;
			}

			// With a master path and a SplashLoader present, the download starts. With no master
			// path, the splash just plays out. Without a loader, the check repeats next frame.
			if (changeSceneState == 0) {
				if (string.IsNullOrEmpty (GameDefine.sc_strServerPath_Master) == false) {
					oSplashLoader = GetComponent<SplashLoader> ();
					if (oSplashLoader != null) {
						ePhase = Phase.LoadStart;
					}
				} else {
					ePhase = Phase.SceneOutAnim;
				}
			}
			break;
		case Phase.LoadStart:
			// リクエストを作成
			if (oRequest != null) {
				oRequest.Dispose ();
				oRequest = null;
			}
			DateTime dtNow2 = DateTime.Now;
			// Appends "?time=" and 17 digits of local time down to milliseconds, so each request
			// URL differs. The combined string is stored back into sc_strServerPath_Master.
			oRequest = new SplashRequest (GameDefine.sc_strServerPath_Master = GameDefine.sc_strServerPath_Master + "?time=" + dtNow2.ToString ("yyyyMMddHHmmssfff"));
			oSplashLoader.Call (oRequest);
			ePhase = Phase.LoadWait;
			break;
		case Phase.LoadWait:
			// isDone stays false until SplashLoader starts this request, so time spent in the
			// queue is waited out here too. The first three failures show the reload dialog; the
			// fourth shows the congestion dialog.
			if (oRequest.isDone) {
				if (0 < oRequest.error.Length) {
					if (++m_iRetryCount <= 3) {
						ePhase = Phase.ErrorDialog1;
					} else {
						ePhase = Phase.ErrorDialog2;
					}
				} else {
					ePhase = Phase.Success;
				}
			}
			break;
		case Phase.Success:
			// Master取得完了
			SetURL (oRequest.ufo);
			if ((GameDefine.sc_strServerPath_API.Substring (0, 7) == "http://") && (GameDefine.sc_strServerPath_Assets.Substring (0, 7) == "http://"))
				ePhase = Phase.SceneOutAnim;
			break;
		case Phase.ErrorDialog1:
			PopUpManager.Instance.Create (0, -1, false);
			PopUpManager.Instance.ChangeLabel ("通信中に読み込みエラーが発生しました。\n再読み込みいたします。");
			PopUpManager.Instance.ChangeButtonType (2);
			ePhase = Phase.ErrorDialogWait1;
			break;
		case Phase.ErrorDialogWait1:
			if (PopUpManager.Instance.m_returnData != -1) {
				ePhase = Phase.LoadStart;
			}
			break;
		case Phase.ErrorDialog2:
			PopUpManager.Instance.Create (0, -1, false);
			PopUpManager.Instance.ChangeLabel ("通信回線が混雑しているようです。\n大変申し訳ありませんがしばらく\n時間をおいてリトライしてください。");
			PopUpManager.Instance.ChangeButtonType (2);
			ePhase = Phase.ErrorDialogWait2;
			break;
		case Phase.ErrorDialogWait2:
			if (PopUpManager.Instance.m_returnData != -1) {
				// The reset gives the player three more reload attempts before this dialog appears
				// again.
				m_iRetryCount = 0;
				ePhase = Phase.LoadStart;
			}
			break;
		case Phase.SceneOutAnim:
			m_fWaitTime += System_TimeManager.GetDeltaTime ();
			if (cfTimeOut <= m_fWaitTime) {
				m_sceneout.SetActive (true);
				m_sceneout.GetComponent<Animation> ().Play ("scene_out");
				ePhase = Phase.NextScene;
			}
			break;
		case Phase.NextScene:
			if (m_sceneout.GetComponent<Animation> ().IsPlaying ("scene_out") == false) {
				ePhase = Phase.End;
			}
			break;
		case Phase.End:
			// Only state 0 loads Title here, because states 1 and 2 changed scene during Check.
			if (oRequest != null) {
				oRequest.Dispose ();
				oRequest = null;
			}
			

			// ゲーム全体に対するフレームレートを設定
			Application.targetFrameRate = 30;
			// オプションの設定をロードする
			OptionManager.Init();
			switch(changeSceneState){
			case 0:
				// タイトルへ
				GameStateManager.LoadLevel ("Title", false);
				break;
			}

			break;
		}


	}

	/// <summary>
	/// Parses "key=value" lines with LF or CRLF endings. Both paths are cleared first, so a missing
	/// key leaves its path empty. A line must split into exactly two parts: "api=abc" sets the API
	/// path, but a value containing another '=' is skipped. The method always returns true.
	/// </summary>
	bool SetURL (string stSource){
		string [] sUrls = stSource.Replace ("\r", string.Empty).Split ('\n');
		GameDefine.sc_strServerPath_API = string.Empty;
		GameDefine.sc_strServerPath_Assets = string.Empty;
		for (int i = 0; i < sUrls.Length; i++) {
			string[] sUrl = sUrls [i].Split ('=');
			if (sUrl.Length == 2) {
				switch (sUrl [0]) {
				case "api":
					GameDefine.sc_strServerPath_API = sUrl [1];
					break;
				case "asset":
					GameDefine.sc_strServerPath_Assets = sUrl [1];
					break;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Once at least one second has built up in SceneOutAnim, jumps the timer to cfTimeOut so the
	/// animation starts next frame. Earlier calls do nothing.
	/// </summary>
	void Decide () {
		if (m_fWaitTime < 1.0f) {
			return;
		}

		m_fWaitTime = cfTimeOut;
	}

	/// <summary>
	/// Returns Base64 of the AES-encrypted UTF-8 text. With RijndaelManaged defaults (256-bit key,
	/// 128-bit block, CBC, PKCS7), 32 key bytes and 16 IV bytes are derived. The output is padded
	/// to a multiple of 16 bytes.
	/// </summary>
	public static string beforeCutter(string MegaLunch){
		// 暗号化文字列
		const string CipherString = "YOUR_CIPHER_PASSWORD";
		// AES暗号化オブジェクト生成
		var aes = new RijndaelManaged();
		// AES暗号オブジェクトに必要な部分をセットして、取り出し
		byte[] pwdBytes, ivBytes;
		GetConfigDataFromInitialData(CipherString, aes.KeySize, out pwdBytes, aes.BlockSize, out ivBytes);
		// AES暗号オブジェクトのキーをセット
		aes.Key = pwdBytes;
		// 初期化ベクタをセット
		aes.IV = ivBytes;
		// 暗号化対象テキストをバイト配列で表す
		byte[] bytesEnc = System.Text.Encoding.UTF8.GetBytes(MegaLunch);
		byte[] bytesDec;
		// AES暗号オブジェクトから対称暗号オブジェクトを取り出し、暗号化する
		using (var enc = aes.CreateEncryptor()) {
			bytesDec = enc.TransformFinalBlock(bytesEnc, 0, bytesEnc.Length);
		}
		// 暗号化したデータをBase64文字で表し、出力
		return System.Convert.ToBase64String(bytesDec);
	}


	/// <summary>
	/// Undoes beforeCutter, since the same derivation gives the same key and IV. Input that is not
	/// Base64 throws FormatException, and data that does not decrypt cleanly can throw
	/// CryptographicException.
	/// </summary>
	public static string afterUFO(string UFO){
		// 復号化文字列
		const string CipherString = "YOUR_CIPHER_PASSWORD";
		// AES暗号化オブジェクト生成
		var aes = new RijndaelManaged();
		// AES暗号オブジェクトに必要な部分をセットして、取り出し
		byte[] pwdBytes, ivBytes;
		GetConfigDataFromInitialData(CipherString, aes.KeySize, out pwdBytes, aes.BlockSize, out ivBytes);
		// AES暗号オブジェクトのキーをセット
		aes.Key = pwdBytes;
		// 初期化ベクタをセット
		aes.IV = ivBytes;
		// 復号化対象テキストをバイト配列で表す
		byte[] bytesEnc = System.Convert.FromBase64String(UFO);
		byte[] bytesDec;
		// AES暗号オブジェクトから対称暗号オブジェクトを取り出し、復号化する
		using (var dec = aes.CreateDecryptor()) {
			bytesDec = dec.TransformFinalBlock(bytesEnc, 0, bytesEnc.Length);
		}
		return System.Text.Encoding.UTF8.GetString(bytesDec);

	}

	/// <summary>
	/// Takes the key and IV from one PBKDF2 stream with 1000 iterations; the sizes are given in
	/// bits. The IV is the run of bytes after the key, so changing either size or the call order
	/// changes both.
	/// </summary>
	static void GetConfigDataFromInitialData(string datastore,int defineEngine, out byte[] bitDataController, int energyCharge,out byte[] dddddd) {
		byte[] result = System.Text.Encoding.UTF8.GetBytes("YOUR_CIPHER_SALT");
		// 関数PBKDF2による鍵導出
		var pbkdf2 = new Rfc2898DeriveBytes(datastore, result);
		pbkdf2.IterationCount = 1000;
		bitDataController = pbkdf2.GetBytes(defineEngine / 8); // 鍵
		dddddd = pbkdf2.GetBytes(energyCharge / 8);     // 初期化ベクタ
	}

	IEnumerator LoadTopBgWait(){
		yield return AssetBundleCtrl.sInstance.requestAsset (DataBase.GetTitleBg ());
		while (AssetBundleCtrl.sInstance.isLoading (DataBase.GetTitleBg ())) {
			yield return null;
		}
		m_isTitleBgload = true;
	}

}

/// <summary>
/// SplashLoader fills www, the status fields and isFinished. While www is unset, every getter
/// returns null, 0 or an empty string, so the request can be polled before it starts.
/// </summary>
public class SplashRequest {
	public string stURL = null;
	public Dictionary< string, string > dcParams = null;

	public WWW www = null;

	public bool isFinished = false;

	public string http_code = string.Empty;
	public string http_description = string.Empty;
	public SplashRequest(string stURL) {
		this.stURL = stURL;
	}
	public SplashRequest(string stURL, Dictionary< string, string > dcParams) {
		this.stURL = stURL;
		// An empty dictionary is stored as null, so it does not by itself make the request a POST.
		this.dcParams = dcParams != null && dcParams.Count > 0 ? dcParams : null;
	}
	public AssetBundle assetBundle {
		get {
			return this.www == null ? null : this.www.assetBundle;
		}
	}
	public AudioClip audioClip {
		get {
			return this.www == null ? null: this.www.audioClip;
		}
	}
	public byte[] bytes {
		get {
			return this.www == null ? null : this.www.bytes;
		}
	}
	public string error {
		get {
			// Never null, so callers can test error.Length directly.
			return this.www == null || this.www.error == null ? string.Empty : this.www.error;
		}
	}
	public bool isDone {
		get {
			return this.www != null && this.www.isDone;
		}
	}
	public float progress {
		get {
			return this.www == null ? 0f : this.www.progress;
		}
	}
	public Dictionary<string, string> responseHeaders {
		get {
			return this.www == null ? null : this.www.responseHeaders;
		}
	}
	public int size {
		get {
			return this.www == null ? 0 : this.www.size;
		}
	}
	public string text {
		get {
			return this.www == null ? null : this.www.text;
		}
	}
	public Texture2D texture {
		get {
			return this.www == null ? null : this.www.texture;
		}
	}
	public Texture2D textureNonReadable {
		get {
			return this.www == null ? null : this.www.textureNonReadable;
		}
	}
	public float uploadProgress {
		get {
			return this.www == null ? 0f : this.www.uploadProgress;
		}
	}
	public string url {
		get {
			return this.www == null || this.www.text == null ? string.Empty : this.www.url;
		}
	}
	/// <summary>
	/// cutter encrypts the response text with beforeCutter; ufo decrypts it with afterUFO.
	/// </summary>
	public string cutter {
		get {
			return this.www == null ? null : SplashManager.beforeCutter(this.www.text);
		}
	}
	public string ufo{
		get {
			return this.www == null ? null : SplashManager.afterUFO(this.www.text);
		}
	}
	/// <summary>
	/// After this, every getter returns its empty value and isDone is false.
	/// </summary>
	public void Dispose() {
		if(this.www != null) {
			this.www.Dispose();
			this.www = null;
		}
	}
}

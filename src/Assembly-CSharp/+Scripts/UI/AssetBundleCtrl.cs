using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using UnityEngine;

public class AssetBundleCtrl : MonoBehaviour
{
	private const int ASSET_CACHE_MAX = 1024;
	
	private enum EState
	{
		eNone,
		eLoading,
		eComplete,
		eCancel,
	}
	private class ObjectInfo
	{
		public EState state;
		public UnityEngine.Object obj;
		public List<string> subObjectPathList;
		public List<UnityEngine.Object> objectList;
		public int refCount;

		public ObjectInfo()
		{
		}

		public void Init()
		{
			state = EState.eLoading;
			obj = null;
			subObjectPathList = new List<string>();
			objectList = new List<UnityEngine.Object>();
			refCount = 0;
		}
	}

	public Texture2D m_tLoadingTexture;// ローディングアイコン用テクスチャ

	private class AssetCache : MCLRUCache<string, ObjectInfo>
	{
		public AssetCache(uint capacity) : base(capacity) { }
		
		protected override void DisposeItem(CacheItem<string, ObjectInfo> item)
		{
			if(item.Value.obj)
			{
				item.Value.obj = null;
			}
		}
	}
	private AssetCache m_aObjectRefs = new AssetCache(ASSET_CACHE_MAX);//!< ダウンロード済みアセットのファイル名＆キャッシュしたアセットのインスタンスの配列.

	private bool m_bLoad;//今現在ダウンロードアセットのありか.

	private int mRequestCnt;

	public List<string> m_vLoadListByScene = new List<string>();//Scene単体でロードしたアセットバンドルリスト.
	
	public static AssetBundleCtrl sInstance;


	private Hashtable m_vVersionList = new Hashtable();

	public int ReqCount { get { return mRequestCnt; } }
	
	public Texture2D LoadingTexture { get { return m_tLoadingTexture; } }


	public void RegistVersionInfo(string key, int version)
	{
		m_vVersionList[key] = version;
	}

	public int getModifiedVersion(string path, long unixtime)
	{
		int ver = 10;
		string str = PlayerPrefs.GetString(path);
		if(!string.IsNullOrEmpty(str))
		{
			long serverunixtime = 0;
			int localver = 10;
			string pattern = "(?<unixtime>.*?):(?<version>.*?)$";
			Regex reg = new Regex(pattern);
			Match m = reg.Match(str);
			if(m.Success)
			{
				serverunixtime = long.Parse(m.Groups["unixtime"].Value);
				localver = int.Parse(m.Groups["version"].Value);
			}
			ver = localver;
			if(serverunixtime < unixtime)
			{
				ver = localver+1;
				PlayerPrefs.SetString(path, unixtime.ToString()+":"+ver.ToString());
			}
		}
		else
		{
			PlayerPrefs.SetString(path, unixtime.ToString()+":"+ver.ToString());
		}

		return ver;
	}

	public int cacheSize { get { return m_aObjectRefs.Count; } }
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void Awake()
	{
		//シングルトン実装.
		if( sInstance != null )
		{
			Destroy(this.gameObject);
			return;
		}
		//破棄しない
		DontDestroyOnLoad(this.gameObject);
		m_vLoadListByScene = new List<string>();
		sInstance = this;
	}
	
	void OnDestroy()
	{
	}
	
	public bool isLoading()
	{
		return m_bLoad;
	}
	
	public bool isLoading(string path)
	{
		if(m_bLoad == false) return false;
		if(m_aObjectRefs.Exist(path))
		{
			ObjectInfo mtInfo = m_aObjectRefs[path];
			return (EState.eLoading == mtInfo.state) ? true : false;
		}
		return true;
	}

	public bool IsCanceled(string path)
	{
		if(m_aObjectRefs.Exist(path))
		{
			ObjectInfo mtInfo = m_aObjectRefs[path];
			return (EState.eCancel == mtInfo.state) ? true : false;
		}
		return false;
	}

	public bool requestAsset(string path, string[] subAsset = null)
	{
		// キャッシュの最大数を超えたら古いキャッシュを削除
		if (m_aObjectRefs.Count >= ASSET_CACHE_MAX) 
		{
			foreach(string key in m_aObjectRefs.Keys) 
			{
				ObjectInfo info = m_aObjectRefs[key];
				if (info.state == EState.eComplete && info.refCount == 0) 
				{
					m_aObjectRefs.Remove(key);
					if (0 >= m_aObjectRefs.Count)
					{
						m_bLoad = false;
					}
					break;
				}
			}
		}
		if(m_aObjectRefs.Exist(path) == false)
		{
			List<string> argList = new List<string>();
			argList.Add(path);
			if(subAsset != null) {
				foreach(string str in subAsset) {
					argList.Add(str);
				}
			}
			StartCoroutine("Download", argList.ToArray());
		}
		return true;
	}
	
	public UnityEngine.Object[] getResource(string path)
	{
		if(m_aObjectRefs.Exist(path))
		{
			ObjectInfo mtInfo = m_aObjectRefs[path];
			if(mtInfo.state == EState.eComplete)
			{
				mtInfo.refCount++;
				return mtInfo.objectList.ToArray();
			}
		}
		return null;
	}

	public bool IsLoadedResource(string path)
	{
		if(m_aObjectRefs.Exist(path) && m_aObjectRefs[path].state == EState.eComplete)
		{
			return true;
		}
		return false;
	}

	public void Unload(string path, bool isRemove = true)
	{
		if(m_aObjectRefs.Exist(path))
		{
			if(m_aObjectRefs[path].state == EState.eLoading)
			{
				m_aObjectRefs[path].state = EState.eCancel;
				return;
			}
			if(0 < m_aObjectRefs[path].refCount)
			{
				--m_aObjectRefs[path].refCount;
			}
			if(0 >= m_aObjectRefs[path].refCount)
			{
				if(isRemove)
				{
					m_aObjectRefs.Remove(path);
				}
			}
		}
		if(0 >= m_aObjectRefs.Count)
		{
			m_bLoad = false;
		}
	}

	public void ForceUnload(string path, bool isRemove = true)
	{
		if(m_aObjectRefs.Exist(path))
		{
			if(m_aObjectRefs[path].state == EState.eLoading)
			{
				m_aObjectRefs[path].state = EState.eCancel;
				return;
			}
			//強制Unload.
			if(isRemove)
			{
				m_aObjectRefs.Remove(path);
			}
		}
		if(0 >= m_aObjectRefs.Count)
		{
			m_bLoad = false;
		}
	}
	
	public void UnloadSceneAssets(bool unload = false)
	{
		if(unload)
		{
			foreach(string path in m_vLoadListByScene)
			{
				ForceUnload(path, true);
			}
		}
		m_vLoadListByScene.Clear();
	}

	public bool UnloadAll(string[] exceptList)
	{
		bool res = false;
		string[] keys = m_aObjectRefs.Keys;
		foreach(string path in keys)
		{
			bool notfound = true;
			foreach(string except in exceptList)
			{
				if(path.CompareTo(except) == 0)
				{
					notfound = false;
					break;
				}
			}
			if(notfound)
			{
				m_aObjectRefs.Remove(path);
				res = true;
			}
		}
		return res;
	}

	public void UnloadAll()
	{
		Cancel();
		m_aObjectRefs.Clear();
		
		m_bLoad = false;
	}
	public void Cancel()
	{
		string[] keys = m_aObjectRefs.Keys;
		for(int i = 0; i < keys.Length; ++i)
		{
			if(m_aObjectRefs[keys[i]].state == EState.eLoading)
			{
				m_aObjectRefs[keys[i]].state = EState.eCancel;
			}
		}
	}

	public void Cancel(string path)
	{
		if(m_aObjectRefs.Exist(path) && m_aObjectRefs[path].state == EState.eLoading)
		{
			m_aObjectRefs[path].state = EState.eCancel;
		}
	}
	

	public void UnloadLiveData()
	{
		string[] keys = m_aObjectRefs.Keys;
		for(int i = 0; i < keys.Length; ++i)
		{
			if(0 <= keys[i].IndexOf("Stage/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], true);
			}
			else if(0 <= keys[i].IndexOf("Character/Motion/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], true);
			}
			else if(0 <= keys[i].IndexOf("UI/stage_bg/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], true);
			}
			else if(0 <= keys[i].IndexOf("UI/member_photol/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], true);
			}
			else if(0 <= keys[i].IndexOf("UI/tutorial/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], true);
			}
		}
	}

	public void UnloadAlbumData()
	{
		string[] keys = m_aObjectRefs.Keys;
		for(int i = 0; i < keys.Length; ++i)
		{
			if(0 <= keys[i].IndexOf("UI/chara_face/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], false);
			}
			else if(0 <= keys[i].IndexOf("UI/member_photol/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], false);
			}
			else if(0 <= keys[i].IndexOf("UI/member_cont/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], false);
			}
			else if(0 <= keys[i].IndexOf("UI/member_face/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], false);
			}
			else if(0 <= keys[i].IndexOf("UI/cahracter_stand/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], false);
			}
			else if(0 <= keys[i].IndexOf("UI/chara/") && m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				Unload(keys[i], false);
			}
		}
	}

	public void UnloadCharaFace()
	{
		string[] keys = m_aObjectRefs.Keys;
		for(int i = 0; i < keys.Length; ++i)
		{
			if(m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				if(keys[i].IndexOf("UI/chara_face/") >= 0)
				{
					ForceUnload(keys[i], true);
				}
				if(keys[i].IndexOf("UI/member_cont/") >= 0)
				{
					ForceUnload(keys[i], true);
				}
			}
		}
		
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public void UnloadModelData()
	{
		string[] keys = m_aObjectRefs.Keys;
		for(int i = 0; i < keys.Length; ++i)
		{
			if(m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				if(keys[i].IndexOf("Character/") >= 0)
				{
					if(keys[i].IndexOf("Character/Head/ched") >= 0)
					{
						ForceUnload(keys[i], true);
					}
					else if(keys[i].IndexOf("Character/Body/cbdy") >= 0)
					{
						ForceUnload(keys[i], true);
					}
					else if(keys[i].IndexOf("Character/Accessories/cacc") >= 0)
					{
						ForceUnload(keys[i], true);
					}
					else if(keys[i].IndexOf("Character/Motion/mot_othm") >= 0)
					{
						ForceUnload(keys[i], true);
					}
					else if(keys[i].IndexOf("Character/FaceTextData/Discrete/discrete_othm") >= 0)
					{
						ForceUnload(keys[i], true);
					}
				}
			}
		}
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public void UnloadBadge()
	{
		string[] keys = m_aObjectRefs.Keys;
		for (int i = 0; i < keys.Length; ++i)
		{
			if (m_aObjectRefs[keys[i]].state == EState.eComplete)
			{
				if(keys[i].IndexOf("UI/badge/badge") >= 0)
				{
					ForceUnload(keys[i], true);
				}
			}
		}
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	void OnLevelWasLoaded(int level)
	{
		Cancel();
	}
	
    IEnumerator Download(string[] arg)
	{
		string path = arg[0];
		if(m_aObjectRefs.Exist(path))
		{
			yield break;
		}
		mRequestCnt++;

		ObjectInfo mtInfo = new ObjectInfo();
		mtInfo.Init();
		mtInfo.state = EState.eLoading;
		if(1 < arg.Length)
		{
			for(int i = 1; i < arg.Length; ++i)
			{
				if(!string.IsNullOrEmpty(arg[i]))
				{
					mtInfo.subObjectPathList.Add(arg[i]);
				}
			}
		}

		//ファイルダウンロードのためのロードしているフラグをON.
		m_bLoad = true;
		m_aObjectRefs.Add(path, mtInfo);//ダウンロード済み情報に追加しておく.

		///////////////////////////////
		//リクエストバージョンの取得
		int version = 1;
		//member_photo and title
		if( path.IndexOf("UI/member_phot/") >= 0   ||   path.IndexOf("UI/title/") >= 0  )
		{
			long t_llUnixTime = (long)0;
			do
			{
				yield return StartCoroutine(LastModifiedVersion.CallLastModifiedAPI(path, LastModifiedVersion.AssetType.AssetBundle));
				t_llUnixTime = GameStateManager.dcAssetTimeStamp[path];
				if(t_llUnixTime != 0)
				{
					break;
				}
				string errMsg = "ダウンロードに失敗しました";
				errMsg += "通信環境のよいところで再度お試しください";
				yield return StartCoroutine(DispPopup(errMsg));
			}while(true);
			version = getModifiedVersion(path, t_llUnixTime);
		}
		else if(m_vVersionList.ContainsKey(path))
		{
			version = (int)m_vVersionList[path];
		}

		string url;
		url = GameDefine.GetServerPath_Asset();
		url = url + path + GameDefine.sc_strAssetFileNameSuffix;
		string urlBase = url;
		do
		{
			DateTime nowTime = DateTime.Now;
			url = urlBase + "?time=" + nowTime.ToString("yyyyMMddHHmmssfff");
			url = url + "?sec=" + AolIdCoding(GameStateManager.GetAolId(), nowTime);
			while(! Caching.ready) yield return null;
			using(WWW www = WWW.LoadFromCacheOrDownload(url, version))
			{
				bool cancel = false;
				while (!www.isDone && www.error == null) {
					if(!m_aObjectRefs.Exist(path) || mtInfo.state == EState.eCancel) {
						Unload(path);
						www.Dispose();
						cancel = true;
						break;
					}
					yield return true;
				}
				if(cancel) {
					Unload(path);
					break;
				}
				
				if(www.error != null)
				{
					string errMsg = "ダウンロードに失敗しました";
					errMsg += "通信環境のよいところで再度お試しください";
					www.Dispose();
					yield return StartCoroutine(DispPopup(errMsg));
				}
				else
				{
					mtInfo.obj = www.assetBundle.mainAsset;
					mtInfo.objectList.Add(www.assetBundle.mainAsset);
					if(0 < mtInfo.subObjectPathList.Count)
					{
						for(int i = 0; i < mtInfo.subObjectPathList.Count; ++i)
						{
							if (Application.HasProLicense()) {
								AssetBundleRequest req = www.assetBundle.LoadAsync(mtInfo.subObjectPathList[i], typeof(UnityEngine.Object));
								yield return req;
								mtInfo.objectList.Add(req.asset);
							} else {
								mtInfo.objectList.Add(www.assetBundle.Load(mtInfo.subObjectPathList[i]));
							}
						}
					}
					mtInfo.state = EState.eComplete;
					www.assetBundle.Unload(false);
					www.Dispose();
					break;
				}
			}
		}while(true);
		mRequestCnt--;
		if( mRequestCnt == 0 )
			m_bLoad = false;

		yield break;
	}
	
	protected void DownloadError(string message = "アセットバンドルエラー\nオープニングに戻ります")
	{
		GameStateManager.g_errorMessage = message;
		GameStateManager.LoadLevel("Error", false);
	}
	
	private IEnumerator DispPopup(string msg)
	{
		PopUpManager.Instance.Create(0, -1, true);	//enterは戻るとき.
		PopUpManager.Instance.ChangeLabel(msg);
		PopUpManager.Instance.ChangeButtonType(2);	//リトライのみ.
		while(0 >= PopUpManager.Instance.IsPopUpData())//PopUpが消えるまで.
		{
			yield return true;
		}
	}


	string AolIdCoding(int aolid, DateTime time)
	{
		int type = 1294843;
		int rnd = UnityEngine.Random.Range(1000000, 10000000);
		int tim = time.Minute *100000 + time.Second *1000 + time.Millisecond;
		string retsrt = (aolid + type + rnd + tim).ToString () + rnd.ToString ("d7");
		byte[] buffer = System.Text.Encoding.UTF8.GetBytes(retsrt);
		retsrt = Convert.ToBase64String(buffer);
		return retsrt;
	}
}

/*
 * Loads character, body and accessory models and textures for six unit slots from two asset
 * bundles, stores them in static arrays, then loads the "Live" scene. Start takes character IDs
 * from the current unit and body and accessory numbers from the song. Update runs a step machine:
 * in the model step and then the texture step it starts one LoadAssetBundle coroutine. Once that
 * bundle is ready, Update calls LoadFbx or LoadTexture once per frame for slot m_getCount until
 * all six slots are filled. TestModelAssetCheck.g_assetBundleCheck is raised around bundle access
 * for the timeout watcher.
 */
using UnityEngine;
using System.Collections;

public class TestModelAsset : MonoBehaviour
{
	/// <summary>
	/// Slot count, used to size every static array and to end each per-frame loading loop.
	/// </summary>
	public const int CHARACTER_MAX = 6;
	string m_startLoadUrl;
	string m_loadUrl;
	string m_endLoadUrl;
	int m_songNo;

	int[] m_charaNo;
	int m_bodyNo;
	int m_acNo;

	public static GameObject[] g_charcterGameObjects;
	public static GameObject[] g_bodyGameObjects;
	public static GameObject[] g_acGameObjects;

	/// <summary>
	/// Holds 11 face textures per slot.
	/// </summary>
	public static Texture[,] g_charcterTextureList;
	public static Texture[] g_bodyTextures;
	public static Texture[] g_acTextures;

	enum MODELSTEPTYPE
	{
		e_FBX,
		e_TEXTURE,
		e_SCRIPT,
		e_END
	}
	/// <summary>
	/// Current step, which advances from e_FBX to e_TEXTURE to e_SCRIPT.
	/// </summary>
	MODELSTEPTYPE m_step;

	enum LOADTYPE
	{
		e_START,
		e_END
	}
	/// <summary>
	/// Stays e_START while a download coroutine runs. Update starts a download only in e_END, so
	/// each step begins at most one download.
	/// </summary>
	LOADTYPE m_loadType;

	/// <summary>
	/// Set by LoadAssetBundle once m_bundle is ready, and cleared on each step change so the next
	/// step downloads its own bundle.
	/// </summary>
	bool m_startCheckFlag;
	AssetBundle m_bundle;

	/// <summary>
	/// Slot loaded on this frame, from 0 to CHARACTER_MAX-1.
	/// </summary>
	int m_getCount;

	void Start()
	{
		m_charaNo = new int[CHARACTER_MAX];
		m_bodyNo = 0;
		m_acNo = 0;

		g_charcterGameObjects = new GameObject[CHARACTER_MAX];
		g_bodyGameObjects = new GameObject[CHARACTER_MAX];
		g_acGameObjects = new GameObject[CHARACTER_MAX];

		g_charcterTextureList = new Texture[CHARACTER_MAX,11];
		g_bodyTextures = new Texture[CHARACTER_MAX];
		g_acTextures = new Texture[CHARACTER_MAX];
		
		m_step = MODELSTEPTYPE.e_FBX;
		m_startCheckFlag = false;

        m_loadType = LOADTYPE.e_END;

        if (GameStateManager.g_LiveData.SongNo != 0)
        {
            m_songNo = GameStateManager.g_LiveData.SongNo;
        }
        else
        {
            // Song 0 is treated as song 1, and that value is written back into the live data.
            m_songNo = 1;
            GameStateManager.g_LiveData.SongNo = 1;
        }

		//キャラクター差し替え
		for (int charcterCount = 0; charcterCount < CHARACTER_MAX; charcterCount++)
		{
            // An empty slot (id 0) falls back to character 1, and the fallback is written back
            // into the shared unit data.
            if (GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, charcterCount].id != 0)
            {
                m_charaNo[charcterCount] = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, charcterCount].id;
            }
            else
            {
                m_charaNo[charcterCount] = 1;
                GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, charcterCount].id = 1;
            }
		}

		//衣装差し替え
		if (m_songNo == 1)
		{
			// Songs 1 to 13 map to fixed body and accessory numbers. Songs 6 and 7 share one pair,
			// and any other song leaves both numbers at 0.
			m_bodyNo = 1;
			m_acNo = 14;
		}
		else if (m_songNo == 2)
		{
			m_bodyNo = 2;
			m_acNo = 2;
		}
		else if (m_songNo == 3)
		{
			m_bodyNo = 3;
			m_acNo = 3;
		}
		else if (m_songNo == 4)
		{
			m_bodyNo = 4;
			m_acNo = 4;
		}
		else if (m_songNo == 5)
		{
			m_bodyNo = 5;
			m_acNo = 5;
		}
		else if (m_songNo == 6)
		{
			m_bodyNo = 6;
			m_acNo = 6;
		}
		else if (m_songNo == 7)
		{
			m_bodyNo = 6;
			m_acNo = 6;
		}
		else if (m_songNo == 8)
		{
			m_bodyNo = 22;
			m_acNo = 18;
		}
        else if (m_songNo == 9)
        {
            m_bodyNo = 19;
            m_acNo = 28;
        }
		else if (m_songNo == 10)
		{
			m_bodyNo = 11;
			m_acNo = 19;
		}
		else if (m_songNo == 11)
		{
			m_bodyNo = 12;
			m_acNo = 11;
		}
		else if (m_songNo == 12)
		{
			m_bodyNo = 13;
			m_acNo = 12;
		}
		else if (m_songNo == 13)
		{
			m_bodyNo = 14;
			m_acNo = 10;
		}

		//ダウンロード先URL
        m_startLoadUrl = GameDefine.GetServerPath_Asset();
        // The bundle URL is the server path, then the step's name, then this suffix, so the model
        // step loads "Prefabs.Android.unity3d" under the server path.
        m_endLoadUrl = ".Android.unity3d";
	}

	void Update()
	{
        switch(m_step)
        {
            case MODELSTEPTYPE.e_FBX :
                m_loadUrl = "Prefabs";
                if(!m_startCheckFlag)
                {
                    if(m_loadType == LOADTYPE.e_END)
                    {
                        StartCoroutine(LoadAssetBundle(m_startLoadUrl + m_loadUrl + m_endLoadUrl));
                    }
                }
                else
                {
                    LoadFbx();
                }
                break;
            case MODELSTEPTYPE.e_TEXTURE :
                m_loadUrl = "Textures";
                if(!m_startCheckFlag)
                {
                    if(m_loadType == LOADTYPE.e_END)
                    {
                        StartCoroutine(LoadAssetBundle(m_startLoadUrl + m_loadUrl + m_endLoadUrl));
                    }
                }
                else
                {
                    LoadTexture();
                }
                break;

            case MODELSTEPTYPE.e_SCRIPT :
                m_loadUrl = "Scripts";
                // The script step downloads nothing; like e_END, it loads the "Live" scene.
                GameStateManager.LoadLevel("Live",false);
                break;
			 case MODELSTEPTYPE.e_END :
				GameStateManager.LoadLevel("Live",false);
                break;
        }
	}

	IEnumerator LoadAssetBundle(string url)
	{
        m_loadType = LOADTYPE.e_START;
		// Version 1 is passed, so a cached copy of that version is reused instead of being
		// downloaded again.
		WWW www = WWW.LoadFromCacheOrDownload(url, 1);
        TestModelAssetCheck.g_assetBundleCheck = true;
		yield return www;
        TestModelAssetCheck.g_assetBundleCheck = false;

		// On a download error or missing bundle, the "error" scene is loaded and m_loadType stays
		// e_START, so Update starts no further download.
		m_bundle = www.error == null ? www.assetBundle : null;
		if(m_bundle == null)
		{
			www.Dispose();
			GameStateManager.LoadLevel("error",false);
			yield break;
		}
        m_loadType = LOADTYPE.e_END;
		m_startCheckFlag = true;
		www.Dispose();
	}

	void LoadFbx()
	{
        // Asset names are a prefix, a three-digit zero-padded number and "_00". For example,
        // character 7 loads "ched007_00".
        TestModelAssetCheck.g_assetBundleCheck = true;
		//キャラ差し替え
		g_charcterGameObjects[m_getCount] = (GameObject)m_bundle.Load("ched" + string.Format("{0:000}",m_charaNo[m_getCount]) + "_00", typeof(GameObject));
		//衣装差し替え（素体）
		g_bodyGameObjects[m_getCount] = (GameObject)m_bundle.Load("cbdy" + string.Format("{0:000}",m_bodyNo) + "_00", typeof(GameObject));
		//装飾（衣装物）
		g_acGameObjects[m_getCount] = (GameObject)m_bundle.Load("cacc" + string.Format("{0:000}",m_acNo) + "_00", typeof(GameObject));

        TestModelAssetCheck.g_assetBundleCheck = false;

		// If any of the three models is missing, Start reinitialises all fields and static arrays
		// before the error scene loads. Unload(false) drops the bundle but keeps assets already
		// loaded from it.
		if(g_charcterGameObjects[m_getCount] == null || g_bodyGameObjects[m_getCount] == null || g_acGameObjects[m_getCount] == null)
		{
			//readにエラーなのでエラー画面へ
			Start();
			m_getCount = 0;
			m_bundle.Unload(false);							
            GameStateManager.LoadLevel("error",false);
		}
		else
		{
			m_getCount++;
			// After the sixth slot, the bundle is unloaded with its loaded objects kept, and the
			// texture step begins with its own download.
			if(CHARACTER_MAX <= m_getCount)
			{
				m_getCount = 0;
				m_step = MODELSTEPTYPE.e_TEXTURE;
				m_startCheckFlag = false;
				m_bundle.Unload(false);
			}
		}
	}

	void LoadTexture()
	{
        TestModelAssetCheck.g_assetBundleCheck = true;
		//テクスチャ読み込み
		for(int i = 0; i < 11;i++)
		{
			// Face textures are numbered from 01, so character 7 loads "ched007_00_face01" through
			// "ched007_00_face11".
			g_charcterTextureList[m_getCount,i] = (Texture)m_bundle.Load("ched" + string.Format("{0:000}",m_charaNo[m_getCount]) + "_00_face" + string.Format("{0:00}",(i + 1)), typeof(Texture));
			//ただしくない名前だとエラー画面↑
			if(g_charcterTextureList[m_getCount,i] == null)
			{
				GameStateManager.LoadLevel("error",false);
				return;
			}
		}
		//ボディーテクスチャー
        g_bodyTextures[m_getCount] = (Texture)m_bundle.Load("cbdy" + string.Format("{0:000}",m_bodyNo) + "_00", typeof(Texture));
		//衣装テクスチャー
		g_acTextures[m_getCount] = (Texture)m_bundle.Load("cacc" + string.Format("{0:000}",m_acNo) + "_00", typeof(Texture));

        TestModelAssetCheck.g_assetBundleCheck = false;

		if(g_bodyTextures[m_getCount] == null || g_acTextures[m_getCount] == null)
		{
			//readエラーしたので、エラー画面へ
			GameStateManager.LoadLevel("error",false);
		}
		else
		{
			m_getCount++;
			// After all six slots the step becomes e_SCRIPT, which loads the "Live" scene on the
			// next Update.
			if(CHARACTER_MAX <= m_getCount)
			{
				m_getCount = 0;
				m_step = MODELSTEPTYPE.e_SCRIPT;
				m_startCheckFlag = false;
				m_bundle.Unload(false);						
			}
		}
	}

}

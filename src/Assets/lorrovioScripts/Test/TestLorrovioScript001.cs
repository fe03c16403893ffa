/*
 * Runs a debug asset browser as a phase machine driven from Update. It loads a server list, lets
 * the user pick a server with IMGUI buttons, then lists an HTTP folder under that server's asset
 * root and previews the Texture2D main assets of .unity3d bundles. Each phase subscribes its Rx
 * pipelines into oCompositeDisposable when that container is empty. A phase change or a folder
 * move empties it, so the next Update rebuilds them. OnGUI feeds one shared subject that the
 * drawing callbacks observe. Bundle loads and cache releases pass through two queues, handled one
 * item at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using System.Linq;
using System;
using System.Text.RegularExpressions;

public class TestLorrovioScript001 : ObservableMonoBehaviour
{
    /// <summary>
    /// Update moves through Initialize, LoadServerList, SelectServer and FolderBrowse in that
    /// order; any reported exception switches to Error, and MAX has no case in the switch.
    /// </summary>
    public enum EPhase
    {
        None = 0,
        Initialize,
        LoadServerList,
        SelectServer,
        FolderBrowse,
        Error,
        MAX
    }
    public EPhase ePhase = EPhase.Initialize;
    /// <summary>
    /// Phase that Update last acted on; it starts at None, so the first Update sees a change and
    /// resets the subscriptions.
    /// </summary>
    public EPhase eOldPlhase;

    /// <summary>
    /// Text that EndArea shows at the bottom of every screen; ExceptionProcess overwrites it and
    /// failed bundle loads append to it.
    /// </summary>
    private string stInformation = string.Empty;
	private List<ServerInfo> lsServer = new List<ServerInfo>();
    /// <summary>
    /// Holds every subscription of the current phase; an empty container is the signal for a phase
    /// to subscribe. A disposed CompositeDisposable disposes anything added to it later, so
    /// ResetObserver swaps in a new one.
    /// </summary>
    private CompositeDisposable oCompositeDisposable;
    private ServerInfo oCurrentServerInfo;
    private Vector2 v2Scroll = Vector2.zero;
    /// <summary>
    /// Created lazily by OnGUIAsObservable and kept across phases; only the subscriptions to it are
    /// disposed.
    /// </summary>
    private Subject<Unit> onGUI;

    /// <summary>
    /// Cache keyed by bundle URL without its query; a null value marks a URL already requested, so
    /// it is not queued again.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> dcObject = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Bundle URLs waiting to load; the head stays queued until its load finishes, so it also tells
    /// the GUI which row shows [Loading ...].
    /// </summary>
    private Queue<string> queAssetRequest = new Queue<string>();
    /// <summary>
    /// Cache keys waiting to be unloaded; the GUI queues at most one while this is non-empty.
    /// </summary>
    private Queue<string> queReleaseRequest = new Queue<string>();

    /// <summary>
    /// Folder names pushed as the user opens them; reversed and joined, they form the path below
    /// aolasset/.
    /// </summary>
    private Stack<string> skFolder = new Stack<string>();

    private void OnEnable()
    {
        // Each enable gets a fresh container, because OnDisable disposes the old one and nulls it.
        oCompositeDisposable = new CompositeDisposable();
    }
    private void OnDisable()
    {
        if (oCompositeDisposable != null)
        {
            oCompositeDisposable.Dispose();
            oCompositeDisposable = null;
        }
    }
    private void Update()
    {
        // A phase set anywhere, including inside GUI or Rx callbacks, takes effect here: the old
        // subscriptions are dropped before the new phase subscribes below in the same frame.
        if (ePhase != eOldPlhase)
        {
            eOldPlhase = ePhase;

            ResetObserver();
        }

        switch(ePhase)
        {
            case EPhase.Initialize:
                {
                    // Going back from FolderBrowse lands here, so the server list and the folder
                    // path are rebuilt from scratch.
                    lsServer.Clear();
                    skFolder.Clear();
                    ePhase = EPhase.LoadServerList;
                }break;
            case EPhase.LoadServerList:
                {
                    // Subscribes only once per phase; the download subscription keeps the
                    // container non-empty while it runs.
                    if (oCompositeDisposable.Count == 0)
                    {
                        ObservableWWW.Get(GameDefine.sc_strDebugServerListPath)
                            .Do(_ =>
                            {
                            })
                                .SelectMany(x =>
                                {
                                    // Each line loses its spaces and has '=' turned into ',', so
                                    // "alias = dev, api = A, asset = B" becomes
                                    // "alias,dev,api,A,asset,B".
                                    return SplashManager.afterUFO(x).Replace("\r", string.Empty).Trim().Replace(" ", string.Empty).Replace("=", ",").Split('\n').ToObservable();
                                })
                                    .Select(x =>
                                    {
                                        return x.Split(',');
                                    })
                                        .Where(x =>
                                        {
                                            // A line that does not split into exactly
                                            // alias,value,api,value,asset,value is dropped without
                                            // an error.
                                            return x.Length == 6 && x[0] == "alias" && x[2] == "api" && x[4] == "asset";
                                        })
                                            .Select(x =>
                                            {
                                                return new ServerInfo(x[1], x[3], x[5]);
                                            })
                                                .Subscribe(x =>
                                                {
                                                    lsServer.Add(x);
                                                }, ex =>
                                                {
                                                    ExceptionProcess(ex);
                                                }, () =>
                                                {
                                                    // The phase moves on only when the download stream
                                                    // completes; by then every parsed server is in
                                                    // lsServer.
                                                    ePhase = EPhase.SelectServer;
                                                })
                                                    .AddTo(oCompositeDisposable);
                    }
                }break;
            case EPhase.SelectServer:
                {
                    if (oCompositeDisposable.Count == 0)
                    {
                        // Redrawn on every OnGUI event. Clicking a server stores it and its paths
                        // in GameDefine, and the phase change then disposes this subscription on
                        // the next Update.
                        OnGUIAsObservable()
                            .Subscribe(_ =>
                            {
                                BeginArea();

                                BeginScroll();
                                foreach (ServerInfo oServerInfo in lsServer)
                                {
                                    if (GUILayout.Button(string.Format("[{0}] api={1}, asset={2}", oServerInfo.alias, oServerInfo.api, oServerInfo.asset)))
                                    {
                                        oCurrentServerInfo = oServerInfo;
                                        GameDefine.sc_strServerPath_Master = string.Empty;
                                        GameDefine.sc_strServerPath_API = oServerInfo.api;
                                        GameDefine.sc_strServerPath_Assets = oServerInfo.asset;
                                        ePhase = EPhase.FolderBrowse;
                                    }
                                }
                                EndScroll();

                                EndArea();
                            })
                                .AddTo(oCompositeDisposable);
                    }
                }break;
            case EPhase.FolderBrowse:
                {
                    if (oCompositeDisposable.Count == 0)
                    {
                        // These locals are captured by the closures below and live only as long as
                        // this phase's subscriptions; each rebuild after a reset starts paging,
                        // scale and loading state from these defaults.
                        List<string> lsButton = new List<string>();
                        string[] arrFolder = skFolder.ToArray();
                        // Stack.ToArray lists the newest item first: pushing "a/" then "b/" gives
                        // ["b/","a/"], and reversing turns that into the path "a/b/".
                        Array.Reverse(arrFolder);
                        string stURL = oCurrentServerInfo.asset + GameDefine.sc_strVersion + GameDefine.sc_strAssetOffset + "aolasset/" + string.Join(string.Empty, arrFolder);
                        float fScale = 0.5f;
                        float fCountPerPage = 50;
                        int iPage = 0;
                        bool bLoading = false;

                        // サーバーからブラウズ対象のURLの一覧を読み込む
                        ObservableWWW.Get(stURL)
                            .Do(_ =>
                            {
                            })
                                .SelectMany(x =>
                                {
                                    // The listing is read line by line, so only a line holding
                                    // exactly one anchor adds an entry.
                                    return x.Replace("\r", string.Empty).Trim().Split('\n').ToObservable();
                                })
                                    .Select(x =>
                                    {
                                        // Matches an anchor with a quoted or bare href and
                                        // captures its link text; only the text group is used.
                                        return Regex.Matches(x, @"<a\s+[^>]*href\s*=\s*(?:(?<quot>[""'])(?<url>.*?)\k<quot>|(?<url>[^\s>]+))[^>]*>(?<text>.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                                    })
                                        .Where(x =>
                                        {
                                            return x.Count == 1 && x[0].Success;
                                        })
                                            .Select(x =>
                                            {
                                                return x[0];
                                            })
                                                .Subscribe(x => 
                                                {
                                                    // Stores the link text, not the href. The GUI
                                                    // appends this text to stURL to build the entry URL,
                                                    // and a trailing '/' marks it as a folder.
                                                    lsButton.Add(x.Groups["text"].Value);
                                                }, ex =>
                                                {
                                                    ExceptionProcess(ex);
                                                })
                                                    .AddTo(oCompositeDisposable);

                        // GUIを更新する
                        OnGUIAsObservable()
                            .Subscribe(_ =>
                            {
                                BeginArea();

                                // Going back to Initialize reloads the server list and clears the
                                // folder path.
                                if (GUILayout.Button("[サーバー選択へ戻る]"))
                                {
                                    ePhase = EPhase.Initialize;
                                }

                                GUILayout.Label("URL: " + stURL);
                                GUILayout.Label("====================");

                                // ページング
                                fScale = GUILayout.HorizontalSlider(fScale, 0.05f, 2f);

                                uint iMonoUsed = Profiler.GetMonoUsedSize();
                                uint iMonoHeap = Profiler.GetMonoHeapSize();
                                uint iTotalAllocated = Profiler.GetTotalAllocatedMemory();
                                uint iTotalReserved = Profiler.GetTotalReservedMemory();

                                // With 30000 KB used out of a 40000 KB heap, the rate is 75.0%.
                                // fTotalRate above 70 also triggers cache release at the end of
                                // this callback.
                                float fMonoRate = 100.0f * (float)iMonoUsed / (float)iMonoHeap;
                                float fTotalRate = 100.0f * (float)iTotalAllocated / (float)iTotalReserved;

                                string stMemoryInfo = 
                                    string.Format("cache: {0}\nmono: {1}/{2} kb({3:f1}%)\ntotal:{4}/{5} kb({6:f1}%)\n",
                                                    dcObject.Count,
                                                    iMonoUsed / 1024,
                                                    iMonoHeap / 1024,
                                                    fMonoRate,
                                                    iTotalAllocated / 1024,
                                                    iTotalReserved / 1024,
                                                    fTotalRate);
                                GUILayout.Label(stMemoryInfo);

                                // Pages hold 50 entries each, so 120 entries give CeilToInt(2.4) =
                                // 3 pages; an empty list still shows one page.
                                int iPageCount = Mathf.CeilToInt(lsButton.Count / fCountPerPage);
                                if (iPageCount < 1)
                                {
                                    iPageCount = 1;
                                }
                                GUILayout.BeginHorizontal();
                                GUILayout.Label(string.Format("Page {0} / {1} ( {2} records )", iPage + 1, iPageCount, lsButton.Count));
                                if (GUILayout.Button("最初") && iPage > 0)
                                {
                                    iPage = 0;
                                }
                                if (GUILayout.Button("前頁") && iPage > 0)
                                {
                                    iPage--;
                                }
                                if (GUILayout.Button("次頁") && iPage < iPageCount - 1)
                                {
                                    iPage++;
                                }
                                if (GUILayout.Button("最後") && iPage < iPageCount - 1)
                                {
                                    iPage = iPageCount - 1;
                                }
                                // The slider's range reaches iPageCount itself, so its value is
                                // clamped back to the last page index.
                                iPage = (int)GUILayout.HorizontalSlider(iPage, 0, iPageCount);
                                if (iPage >= iPageCount)
                                {
                                    iPage = iPageCount - 1;
                                }
                                GUILayout.EndHorizontal();

                                GUILayout.Label("====================");

                                List<string> lsButtonTmp = new List<string>();
                                BeginScroll();
                                // For 120 entries, page index 1 covers entries 50 to 99, and the
                                // last page stops at the end of the list.
                                for (int i = iPage * (int)fCountPerPage; i < (iPage + 1) * (int)fCountPerPage && i < lsButton.Count; i++)
                                {
                                    string stURLButton = lsButton[i];
                                    string stURLTmp = stURL + stURLButton;
                                    // The parent button appears only below the root. Popping and
                                    // resetting makes the next Update rebuild this phase for the
                                    // shorter path.
                                    if (skFolder.Count > 0 && stURLButton.IndexOf("Parent Directory") >= 0 && GUILayout.Button(stURLButton))
                                    {
                                        skFolder.Pop();

                                        ResetObserver();
                                    }
                                    // 下位フォルダを探す
                                    if (stURLButton.LastIndexOf('/') == stURLButton.Length - 1 && GUILayout.Button(stURLButton))
                                    {
                                        skFolder.Push(stURLButton);

                                        ResetObserver();
                                    }

                                    Texture2D oTexture = null;
                                    UnityEngine.Object oAsset;
                                    if (stURLButton.IndexOf(".unity3d") >= 0)
                                    {
                                        // 取得要求が投入されていでいなければ新規に要求する
                                        if (!dcObject.ContainsKey(stURLTmp) && queAssetRequest.Count == 0)
                                        {
                                            dcObject[stURLTmp] = null;
                                            queAssetRequest.Enqueue(stURLTmp);
                                        }
                                        else if (dcObject.TryGetValue(stURLTmp, out oAsset) && null != oAsset && typeof(Texture2D) == oAsset.GetType())
                                        {
                                            oTexture = (Texture2D)oAsset;
                                        }

                                        if (null != oTexture)
                                        {
                                            GUILayout.Label(stURLButton);

                                            Texture2D oImage = (Texture2D)oTexture;
                                            // The drawn height follows the slider, so a texture
                                            // 256 pixels tall at scale 0.5 is drawn 128 high.
                                            GUIStyle oStyle = new GUIStyle() { fixedHeight = oTexture.height * fScale };
                                            GUILayout.Label(oImage, oStyle);

                                            GUILayout.Label("--------------------");
                                        }
                                        else
                                        {
                                            GUILayout.Label(stURLButton + (queAssetRequest.Count > 0 && queAssetRequest.Peek() == stURLTmp ? " [Loading ...]" : string.Empty));
                                        }
                                    }

                                    // Every URL on the current page is recorded, bundle or not, so
                                    // cache entries in view are never picked for release.
                                    lsButtonTmp.Add(stURLTmp);
                                }
                                EndScroll();

                                EndArea();

                                // 解放要求を投入する
                                if (70.0f < fTotalRate && queReleaseRequest.Count == 0)
                                {
                                    foreach (KeyValuePair<string, UnityEngine.Object> oElement in dcObject)
                                    {
                                        if (!lsButtonTmp.Contains(oElement.Key))
                                        {
                                            queReleaseRequest.Enqueue(oElement.Key);
                                            break;
                                        }
                                    }
                                }
                            })
                                .AddTo(oCompositeDisposable);

                        // アセット取得要求が投入されていればアセットを取得する
                        UpdateAsObservable()
                            .Where(_ =>
                            {
                                // bLoading stops a second download from starting while the head
                                // request is still in flight.
                                return queAssetRequest.Count > 0 && !bLoading;
                            })
                                .Select(_ =>
                                {
                                    bLoading = true;
                                    return queAssetRequest.Peek();
                                })
                                    .SelectMany(x =>
                                    {
                                        // The timestamp query makes each request URL different; it
                                        // is cut off again at '?' when the asset is stored.
                                        return ObservableWWW.GetWWW(x + "?time=" + DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                                    })
                                        .Subscribe(x =>
                                        {
                                            try
                                            {
                                                if (string.IsNullOrEmpty(x.error))
                                                {
                                                    if (null != x.assetBundle)
                                                    {
                                                        // Only the main asset is kept. Unload(false) frees
                                                        // the bundle itself but leaves the objects already
                                                        // loaded from it alive.
                                                        dcObject[x.url.Substring(0, x.url.IndexOf('?'))] = x.assetBundle.mainAsset;
                                                        x.assetBundle.Unload(false);
                                                    }
                                                }
                                                else
                                                {
                                                    // A failed load is reported but not retried, and its
                                                    // cache entry stays null.
                                                    stInformation += string.Format("{0}\n", x.error);
                                                }
                                            }
                                            catch(Exception ex)
                                            {
                                                ExceptionProcess(ex);
                                            }
                                            finally
                                            {
                                                x.Dispose();
                                            }

                                            // The head is removed only after the load, whether it
                                            // succeeded or not, so the [Loading ...] label stays
                                            // on it until then.
                                            if (queAssetRequest.Count > 0)
                                            {
                                                queAssetRequest.Dequeue();
                                            }
                                            bLoading = false;
                                        }, ex =>
                                        {
                                            // Errors raised by the download stream go to
                                            // ExceptionProcess, which switches the screen to
                                            // Error.
                                            ExceptionProcess(ex);
                                        })
                                            .AddTo(oCompositeDisposable);

                        // 解放要求が投入されているのであればアセットを解放する
                        UpdateAsObservable()
                            .Where(_ =>
                            {
                                return queReleaseRequest.Count > 0;
                            })
                                .Select(_ =>
                                {
                                    return queReleaseRequest.Peek();
                                })
                                    .Subscribe(x =>
                                    {
                                        UnityEngine.Object oAsset = null;
                                        if (dcObject.TryGetValue(x, out oAsset))
                                        {
                                            dcObject.Remove(x);
                                            // The entry leaves the cache before its asset is
                                            // unloaded; the request is dequeued only when its key
                                            // was found.
                                            Resources.UnloadAsset(oAsset);
                                            queReleaseRequest.Dequeue();
                                        }
                                    })
                                        .AddTo(oCompositeDisposable);
                    }
                }break;
			case EPhase.Error:
				{
                    // Error draws only the framed area; EndArea adds the stored message.
                    if (oCompositeDisposable.Count == 0)
                    {
                        OnGUIAsObservable()
                            .Subscribe(_ =>
                            {
                                BeginArea();

                                EndArea();
                            }, ex =>
                            {
                                ExceptionProcess(ex);
                            }, () =>
                            {
                                ePhase = EPhase.MAX;
                            })
                                .AddTo(oCompositeDisposable);
                    }
                }break;
        }

        // base.Update drives the UpdateAsObservable streams that serve the asset and release
        // queues.
        base.Update();
    }

    /// <summary>
    /// Disposing the container cancels the current phase's downloads and GUI callbacks; the new
    /// empty container makes the current phase subscribe again on the next Update.
    /// </summary>
    private void ResetObserver() 
    {
        if (oCompositeDisposable != null)
        {
            oCompositeDisposable.Dispose();
            oCompositeDisposable = null;
            oCompositeDisposable = new CompositeDisposable();
        }
    }

    private void DrawArea()
    {
        BeginArea();

        EndArea();
    }

    private void BeginArea()
    {
        // A full-screen area inset by 8 pixels and headed by the phase name; every BeginArea must
        // be closed by EndArea.
        GUILayout.BeginArea(new Rect(8, 8, Screen.width - 16, Screen.height - 16));

        GUILayout.Label(string.Format("■■■ {0} ■■■\n\n", ePhase.ToString()));
    }

    private void BeginScroll()
    {
        // One scroll position is shared by the server list and the folder list, and it is kept
        // across redraws.
        this.v2Scroll = GUILayout.BeginScrollView(v2Scroll);
    }

    private void EndScroll()
    {
        GUILayout.EndScrollView();
    }

    private void EndArea()
    {
        // Any stored error text is drawn last, before the area closes.
        if (!string.IsNullOrEmpty(stInformation))
        {
            GUILayout.Label(string.Format("----------\n{0}", stInformation));
        }

        GUILayout.EndArea();
    }

    private void ExceptionProcess(Exception ex)
    {
        // Replaces earlier messages with this exception's message and stack trace, then adds the
        // URL and error text for WWW failures. The phase switch makes Update drop all
        // subscriptions.
        stInformation = ex.Message + "\n" + ex.StackTrace + "\n";

        if (typeof(WWWErrorException) == ex.GetType())
        {
            stInformation += ((WWWErrorException)ex).WWW.url + "\n";
            stInformation += ((WWWErrorException)ex).WWW.error + "\n";
        }

        ePhase = EPhase.Error;
    }

	public void OnGUI() 
	{
		// Nothing is pushed until some phase has asked for the subject.
		if (onGUI != null) 
		{
			onGUI.OnNext (Unit.Default);
		}
	}
	public IObservable<Unit> OnGUIAsObservable()
	{
		return onGUI ?? (onGUI = new Subject<Unit>());
	}
}

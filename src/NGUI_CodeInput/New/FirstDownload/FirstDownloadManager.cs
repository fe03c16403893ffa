/*
 * Runs the first-download screen as a per-frame state machine in LateUpdate, driven by m_eStep.
 * Start launches coroutines that wait for the asset cache and the background network. Then the
 * gzipped asset list header is fetched and parsed, and the downloader components are created.
 * Their downloads run one after another: asset bundles, combined non-bundles, then non-bundles.
 * Each frame the slider and percentage label show an eased progress value built from the
 * downloaders' counts. When the shown progress reaches 100%, an optional tutorial request is sent,
 * the out animation plays and the scene changes, while any download error jumps to the Error
 * scene.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;



/// <summary>
/// FirstDownload画面でのデータ管理クラス
/// </summary>
public class FirstDownloadManager : MonoBehaviour
{
	#region 定数

	/// <summary>
	/// Concurrency value passed to every DownloadStart call in LateUpdate.
	/// </summary>
	const int scSYNC_MAX = 1;
    #endregion

    #region



    /// <summary>
    /// Total expected file count, summed in PopupCaution; UpdateProgress subtracts the downloaders'
    /// skip counts from it before dividing.
    /// </summary>
    public int m_iFileCount;
	public int m_iCompCount;
	/// <summary>
	/// m_fProgress is the real completed ratio; m_fDispProgress trails it and is what the slider
	/// and label show, so the eEND step waits on the shown value reaching 1.
	/// </summary>
	public float m_fProgress;
	public float m_fDispProgress;
	/// <summary>
	/// Header file name placed between "AssetList/" and ".gz" in the URL built by DownloadHeader.
	/// </summary>
	public string m_sHeaderPath;

	/// <summary>
	/// These path lists start empty. They are handed to the list downloader through SetInfo in
	/// PopupCaution and passed on to their own downloaders once the eLIST step succeeds.
	/// </summary>
	public List<stFirstDownloadInfo> m_vCombNonAssetBundlePathList = new List<stFirstDownloadInfo>();
    public List<stFirstDownloadInfo> m_vNonAssetBundlePathList = new List<stFirstDownloadInfo>();
	public List<stFirstDownloadInfo> m_vAssetBundlePathList = new List<stFirstDownloadInfo>();
	/// <summary>
	/// One entry per header record read in DownloadHeader; its count and each entry's iFileNum feed
	/// m_iFileCount.
	/// </summary>
	public List<stAssetListInfo> m_vAssetListPathList = new List<stAssetListInfo>();

	public UISlider m_sProgressSlider;
	public UILabel m_sProgressText;


	/// <summary>
	/// The downloaders are added as components in PopupCaution just before the step becomes eLIST,
	/// so the LateUpdate cases that use them run only after they exist.
	/// </summary>
	private Download_AssetList m_sListDownload;
	public Download_CombNonAssetBundle m_sCombNonBundleDownload;
    private Download_NonAssetBundle m_sNonBundleDownload;
	private Download_AssetBundle m_sBundleDownload;
	private Download_StayData m_sStayData;
	public EDownloadStep m_eStep;

	public GameObject[] m_AnimationObj;
	
	private bool m_bDispPopup; //リスト差があったら表示する
	/// <summary>
	/// Version read from the header file; it is saved as a string under scHEADER_TIMESTAMP_KEY only
	/// in the eNEXT step, so an interrupted run shows the notice popup again on the next launch.
	/// </summary>
	private DateTime m_sHeaderTimeStamp;
	private DateTime m_sStartTime;
	private readonly string scHEADER_TIMESTAMP_KEY = "ASSET_LIST_HEADER";
	/// <summary>
	/// Set by CacheReady once Caching.ready is true; the eCacheReady step waits for it.
	/// </summary>
	private bool m_cacheEnd;

	/// <summary>
	/// 初回ダウンロードプロセス
	/// </summary>
	public enum EDownloadStep
	{
		eNONE = 0,		/** なにもしていない */
		eURL,
		eVerCheck,
		eCacheTime,
		eTitleMember,
		eFadeWait,
		eCacheReady,
		DownloadList,	/** アセットリストDL開始するまで */
		eLIST,			/** アセットリストDL */
		eTEXT,			/** テキストDL */
		eASSETBUNDLE,	/** アセットバンドルDL */
		eCOMBNONASSETBUNDLE,
        eNONASSETBUNDLE,/** 非アセットバンドルDL */
		eSTAY,			/** ステージデータ一斉DL */
		eEND,			/** DL終了報告まで */
		eOUT,			/** アウトアニメーション時 */
		eNEXT,			/** ステージセレクト遷移直前 */
		eTutorialWait,	/** チュートリアル中 */
		eError,			/** エラー */
	}
    #endregion

    #region MonoBehaviour実装
    /// <summary>
    /// 開始関数
    /// </summary>
    void Start()
    {
		// CacheReady and BgControlStart run side by side; the state machine leaves eNONE only when
		// BgControlStart sets eFadeWait, and then still waits for the in animation and for
		// m_cacheEnd.
		StartCoroutine(CacheReady());

		PlayInAnimation();
		
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlayOption(1);
		StartCoroutine( BgControlStart() );
	}

	/// <summary>
	/// Starts the background control on the same GameObject and polls each frame until its network
	/// work ends, then hands control to LateUpdate by setting eFadeWait.
	/// </summary>
	private IEnumerator BgControlStart() {
		FirstDownloadBgControl bgControl = gameObject.GetComponent<FirstDownloadBgControl>();

		// 起動
		bgControl.StartBg();

		// 通信待ち
		while( !( bgControl.IsEndNW() ) ){
			yield return null;
		}


		m_eStep = EDownloadStep.eFadeWait;
		yield break;
	}
    /// <summary>
    /// 更新関数
    /// </summary>
    void LateUpdate()
	{
		// Hides the network indicator every frame while this screen runs; eNEXT turns it back on
		// before leaving.
		Network_Manager.GetInst().DispIndicator = false;
		// Shows the value from the previous UpdateProgress call, e.g. 0.4567 is shown as "45.67%".
		m_sProgressSlider.value = m_fDispProgress;
		m_sProgressText.text = string.Format("{0}%", (m_fDispProgress * 100.0f).ToString("F2"));
		switch( m_eStep )
		{
			case EDownloadStep.eNONE:
				break;
			case EDownloadStep.eFadeWait:
				if (IsFadeAnimationEnd()) {
					m_eStep = EDownloadStep.eCacheReady;
				}
				break;
			case EDownloadStep.eCacheReady:
				if(m_cacheEnd) {
					// The DownloadList step only idles until PopupCaution, at the end of this
					// coroutine, sets eLIST.
					StartCoroutine( DownloadList() );
					m_eStep = EDownloadStep.DownloadList;
				}
				break;
			case EDownloadStep.DownloadList:
				//待機
				break;
			case EDownloadStep.eLIST:
				UpdateProgress();
				// Error is checked before success, and again after Finish because Finish itself
				// can leave the downloader in an error state; each download step repeats this
				// pattern.
				if (m_sListDownload.IsError) {
					DownloadError(m_sListDownload.ErrorDetail);
					break;
				}
				else if( m_sListDownload.IsSuccess ) {
					m_sListDownload.Finish();
					if (m_sListDownload.IsError) {
						DownloadError(m_sListDownload.ErrorDetail);
						break;
					}
					// Hands the path lists to their downloaders; their downloads start later, one
					// at a time.
					m_sBundleDownload.SetInfo( m_vAssetBundlePathList );
					m_sNonBundleDownload.SetInfo( m_vNonAssetBundlePathList );
					m_sCombNonBundleDownload.SetInfo(m_vCombNonAssetBundlePathList);
					m_eStep = EDownloadStep.eTEXT;
					}
				break;
			case EDownloadStep.eTEXT:
				UpdateProgress();
				// eTEXT does no waiting: it starts the bundle download and moves on in the same
				// frame.
				m_sBundleDownload.DownloadStart( scSYNC_MAX );
				m_eStep = EDownloadStep.eASSETBUNDLE;
				break;
			case EDownloadStep.eASSETBUNDLE:
				UpdateProgress();
				if (m_sBundleDownload.IsError) {
					DownloadError(m_sBundleDownload.ErrorDetail);
					break;
				}
				else if( m_sBundleDownload.IsSuccess ) {
					m_sBundleDownload.Finish();
					if (m_sBundleDownload.IsError) {
						DownloadError(m_sBundleDownload.ErrorDetail);
						break;
					}
					// The combined non-bundle download starts only after bundles finish, and the
					// plain non-bundle one only after that, so these three downloads run in
					// sequence.
					m_sCombNonBundleDownload.DownloadStart( scSYNC_MAX );
					m_eStep = EDownloadStep.eCOMBNONASSETBUNDLE;
					}
				break;
			case EDownloadStep.eCOMBNONASSETBUNDLE:
				UpdateProgress();
				if (m_sCombNonBundleDownload.IsError) {
					DownloadError(m_sCombNonBundleDownload.ErrorDetail);
					break;
				}
				else if(m_sCombNonBundleDownload.IsSuccess) {
					m_sCombNonBundleDownload.Finish();
					if (m_sCombNonBundleDownload.IsError) {
						DownloadError(m_sCombNonBundleDownload.ErrorDetail);
						break;
					}
					m_sNonBundleDownload.DownloadStart(scSYNC_MAX);
					m_eStep = EDownloadStep.eNONASSETBUNDLE;
				}
				break;
			case EDownloadStep.eNONASSETBUNDLE:
				UpdateProgress();
				if (m_sNonBundleDownload.IsError) {
					DownloadError(m_sNonBundleDownload.ErrorDetail);
					break;
				}
				else if( m_sNonBundleDownload.IsSuccess ) {
					m_sNonBundleDownload.Finish();
					if (m_sNonBundleDownload.IsError) {
						DownloadError(m_sNonBundleDownload.ErrorDetail);
						break;
					}
					m_eStep = EDownloadStep.eSTAY;
				}
				break;
			case EDownloadStep.eSTAY:
				// eSTAY starts nothing; it refreshes progress once and moves to eEND.
				UpdateProgress();
				m_eStep = EDownloadStep.eEND;
				break;
			case EDownloadStep.eEND:
				// Resets the group-change flag only if the list downloader actually ran a
				// download; this repeats every frame while eEND waits.
				if(m_sListDownload.IsRunDownLoad) {
					PlayerPrefs.SetInt(PlayerPrefsDefine.KEY_GROUP_CHANGE, 0);
				}
				UpdateProgress();
				// Waits for the eased shown progress, not the real value, to reach 1, so the bar
				// visibly fills before leaving.
				if( 1.0f <= m_fDispProgress )
				{
					// When g_tutorial is 67 or 68 a skip-type tutorial step is posted and
					// eTutorialWait waits for that request before the out animation; otherwise the
					// out animation starts at once.
					if (GameStateManager.g_tutorial == 67)
					{
						// For 67 the value becomes 74 only when not skipping; for 68 it becomes
						// 75, or 69 when skipping.
						if (!GameStateManager.g_isSkipTutorial)
						{
							GameStateManager.g_tutorial = 74;
						}

						TutorialData nextStepData = new TutorialData();
						nextStepData.simpliyStep = ETutorialSimpliyStep.eEndFirstDownload;
						nextStepData.type = ETutorialType.eSkip;
						Title_NW_Manager.GetInst().SetTutorialStepAPI(nextStepData);
						m_eStep = EDownloadStep.eTutorialWait;
						break;
					}
					if (GameStateManager.g_tutorial == 68)
					{
						GameStateManager.g_tutorial = 75;
						TutorialData nextStepData = new TutorialData();
						nextStepData.simpliyStep = ETutorialSimpliyStep.eEndSecondDownload;
						nextStepData.type = ETutorialType.eSkip;
						if (GameStateManager.g_isSkipTutorial)
						{
							GameStateManager.g_tutorial = 69;
						}
						Title_NW_Manager.GetInst().SetTutorialStepAPI(nextStepData);
						m_eStep = EDownloadStep.eTutorialWait;
						break;
					}
					PlayOutAnimation();
					m_eStep = EDownloadStep.eOUT;
				}
				break;
			case EDownloadStep.eTutorialWait:
				if (Title_NW_Manager.GetInst().IsAccessEnd())
				{
					PlayOutAnimation();
					m_eStep = EDownloadStep.eOUT;
				}
				break;
			case EDownloadStep.eOUT:
				if( IsCompleteAnimation()) {
					m_eStep = EDownloadStep.eNEXT;
				}
				break;
			case EDownloadStep.eNEXT:
				SoundManager.Instance.LoadSE (false);
				DateTime endTime = DateTime.Now;
				var diff = endTime - m_sStartTime;

				Network_Manager.GetInst().DispIndicator = true;
				Resources.UnloadUnusedAssets();
				// The header version is saved only here, after everything finished; DownloadHeader
				// compares against it next time to decide on the notice popup.
				PlayerPrefs.SetString(scHEADER_TIMESTAMP_KEY, m_sHeaderTimeStamp.ToString());
				SoundManager.Instance.StopOption();
				// Leaves through the "Dummy" scene, with the real destination stored in
				// g_dummyNextSceneName.
				GameStateManager.g_dummyNextSceneName = GameStateManager.g_firstDLNextName;
				GameStateManager.LoadLevel( "Dummy" );
				break;
		}

	}
    /// <summary>
    /// プログレス更新
    /// </summary>
    void UpdateProgress()
	{
		// Example: 120 expected files with 20 skipped gives all = 100; with 40 completed,
		// m_fProgress = 0.4.
		int all = m_iFileCount;
		all -= m_sNonBundleDownload.SkipCount;
		all -= m_sCombNonBundleDownload.SkipCount;
		all -= m_sBundleDownload.SkipCount;

		// Completed work comes from every downloader plus the global text loads.
		int compCnt = m_sListDownload.CompleteCount;
		compCnt += m_sNonBundleDownload.CompleteCount;
		compCnt += m_sCombNonBundleDownload.CompleteCount;
		compCnt += m_sStayData.CompleteCount;
		compCnt += m_sBundleDownload.CompleteCount;
		compCnt += SystemGlobalText.Instance.LoadNum;

		m_iCompCount = compCnt;

		if( 0 < all )
		{
				m_fProgress = (float)compCnt / (float)all;
		}
		else	//0除算防止
		{
				// With nothing left to download, progress counts as complete.
				m_fProgress = 1.0f;
		}

		if(m_fProgress > m_fDispProgress) {
			// The shown value moves 10% of the remaining gap per frame, at least 0.001, never past
			// the real value or 1. E.g. shown 0.5, real 0.8: step 0.03 gives 0.53; shown 0.795,
			// real 0.8: step 0.001 gives 0.796.
			m_fDispProgress = Math.Min(Math.Min(m_fDispProgress + Math.Max((m_fProgress - m_fDispProgress) * 0.1f, 0.001f), m_fProgress), 1);
		}
		else {
			// If the real value drops, the shown value drops with it at once instead of easing.
			m_fDispProgress = m_fProgress;
		}
	}

    #endregion

	/// <summary>
	/// ダウンロード
	/// </summary>
	IEnumerator DownloadList()
	{
		// The header must be parsed first, because PopupCaution counts files from
		// m_vAssetListPathList and reads m_bDispPopup.
		yield return StartCoroutine(DownloadHeader());

		//アセットリストバージョン(タイムスタンプ)で利用規約を表示するかどうか決める
		StartCoroutine( PopupCaution() );
	}
    /// <summary>
    /// リストのDLとバージョンチェック
    /// </summary>
    IEnumerator DownloadHeader()
	{
		string path;
		string url;
		path = m_sHeaderPath;
		// キャッシュ使用するのか分からず。一応入れておく
		url = GameDefine.GetServerPath_Asset() + "AssetList/" + path + ".gz?time=" + DateTime.Now.ToString("yyyyMMddHHmmssfff");

		byte[] dt = null;

		// Retries without limit: each failure shows a one-button popup and, once it is dismissed,
		// requests the same URL again.
		while( true ) {
			string errMsg = string.Empty;
			WWW www = new WWW( url );
			yield return www;
			if( !string.IsNullOrEmpty( www.error ) ){
				errMsg = "ファイルのダウンロードに失敗しました\n";
				errMsg += "通信環境のよいところで再度お試しください";
				www.Dispose();
				yield return StartCoroutine( DispPopup( errMsg ) );
			}
			else {
				dt = www.bytes;
				www.Dispose();
				break;
			}
		}

		// おそらくテキストなので直接使用する
		JSONObject json = new JSONObject( Encoding.UTF8.GetString( Ionic.Zlib.GZipStream.UncompressBuffer( dt ) ) );
		// TimeStampの更新お知らせダイアログ制御の為に取得日時ではなくファイルに記録された日時を参照する
		string dateText = Util_JSON.GetString ( json, "version" );
		json = json.GetField("data");
		//アセットリストのダウンロード
		for(int i = 0; i < json.list.Count; i++)
		{
			stAssetListInfo info = new stAssetListInfo();
			info.sFilePath = Util_JSON.GetString( json[i], "FILE_NAME" );
			info.iFileNum  = (int)Util_JSON.GetNumber( json[i], "IMPORT_FILE_NUM" );
			info.eFileType = (stAssetListInfo.EDownloadType)Util_JSON.GetNumber( json[i], "ASSET_TYPE" );
			// DateTime.Parse uses the current culture and throws on text it cannot parse.
			info.sTimeStamp = DateTime.Parse( Util_JSON.GetString( json[i], "TIMESTAMP" ) );
			m_vAssetListPathList.Add(info);
		}

		string lastDownload = PlayerPrefs.GetString( scHEADER_TIMESTAMP_KEY );
		m_sHeaderTimeStamp = DateTime.Parse( dateText );
		// The notice popup shows on a first run (no saved key) or when the header version is newer
		// than the one saved after the last completed download.
		if( string.IsNullOrEmpty( lastDownload ) )	//キーが存在しない
		{
			m_bDispPopup = true;
		}
		else
		{
			DateTime old = DateTime.Parse( lastDownload );
			m_bDispPopup = ( old < m_sHeaderTimeStamp );
		}

		long unixtime = UnixTime.ToUnixTime( m_sHeaderTimeStamp );
		// The Unix-time value is stored as an int under its own key right away, unlike
		// scHEADER_TIMESTAMP_KEY, which waits for eNEXT.
		PlayerPrefs.SetInt( PlayerPrefsDefine.KEY_ASSET_HEADER_TIMESTAMP, (int)unixtime );
	}
    /// <summary>
    /// 利用規約表示
    /// </summary>
    IEnumerator PopupCaution()
	{
		//必要なデータ
		m_sListDownload = gameObject.AddComponent<Download_AssetList>();
		m_sNonBundleDownload = gameObject.AddComponent<Download_NonAssetBundle>();
		m_sBundleDownload = gameObject.AddComponent<Download_AssetBundle>();
		m_sStayData = gameObject.AddComponent<Download_StayData>();
		m_sCombNonBundleDownload = gameObject.AddComponent<Download_CombNonAssetBundle>();

		m_sListDownload.SetInfo(m_vAssetListPathList, m_vNonAssetBundlePathList, m_vAssetBundlePathList, m_vCombNonAssetBundlePathList);
		// Sum of list files, stay-data requests, combined non-bundle requests, global text loads
		// and every entry's iFileNum. Example: 2 lists with iFileNum 30 and 50, plus 5, 3 and 10
		// gives 2+5+3+10+80 = 100.
		m_iFileCount = m_vAssetListPathList.Count;
		m_iFileCount += m_sStayData.RequestCount;
		m_iFileCount += m_sCombNonBundleDownload.RequestCount;
		m_iFileCount += SystemGlobalText.Instance.LoadMax;
		foreach(stAssetListInfo info in m_vAssetListPathList) {
			m_iFileCount += info.iFileNum;
		}

		string content = "必要なファイルをダウンロードします。\n通信環境のいい場所で行ってください。\n";
		// No download begins until the user presses the popup's button.
		if(m_bDispPopup) {
			PopUpManager.Instance.Create(0, -1, true);
			PopUpManager.Instance.ChangeLabel(content);
			PopUpManager.Instance.ChangeButtonType(2);
			while (PopUpManager.Instance.IsPopUpData() <= 0) {
				yield return true;
			}
		}

		// Setting eLIST hands control back to LateUpdate, which now polls the list downloader.
		m_sStartTime = DateTime.Now;
		m_sListDownload.DownloadStart();
		m_eStep = EDownloadStep.eLIST;
		yield break;
	}
    /// <summary>
    /// DL失敗時
    /// </summary>
    void DownloadError(string message = "エラーが発生しました\nオープニングに戻ります")
	{
		//ひとまずエラーページに飛ばす
		GameStateManager.g_errorMessage = message;
		// LateUpdate callers always pass the downloader's ErrorDetail; the default text applies
		// only when no argument is given.
		GameStateManager.LoadLevel("Error");
	}

	/// <summary>
	/// Shows a one-button popup and yields each frame until PopUpManager reports popup data above
	/// zero.
	/// </summary>
	IEnumerator DispPopup( string msg )
	{
		PopUpManager.Instance.Create(0, -1, true);
		PopUpManager.Instance.ChangeLabel(msg);
		PopUpManager.Instance.ChangeButtonType(2);//ボタンを出す
		while( PopUpManager.Instance.IsPopUpData() <= 0 ) {
			yield return true;
		}
	}

	#region アニメーション関連
    /// <summary>
    /// アニメーション開始
    /// </summary>
    private void PlayInAnimation()
	{
		// These animation helpers skip null entries; a null or empty array counts as finished.
		if (m_AnimationObj != null)
		{
			for (int i = 0; i < m_AnimationObj.Length; i++)
			{
				if (m_AnimationObj[i] != null)
				{
					m_AnimationObj[i].GetComponent<AnimationController>().PlayInAnimation();
				}
			}
		}
	}
    /// <summary>
    /// フェード状態にするか判断
    /// </summary>
    private bool IsFadeAnimationEnd()
	{
		bool isEnd = true;
		if (m_AnimationObj != null)
		{
			for (int i = 0; i < m_AnimationObj.Length; i++)
			{
				if (m_AnimationObj[i] != null)
				{
					// True only when every non-null object's animation has ended.
					isEnd = isEnd && m_AnimationObj[i].GetComponent<AnimationController>().IsAnimationEnd();
				}
			}
		}
		return isEnd;
	}
    /// <summary>
    /// アニメーション終了
    /// </summary>
    private void PlayOutAnimation()
	{
		if (m_AnimationObj != null)
		{
			for (int i = 0; i < m_AnimationObj.Length; i++)
			{
				if (m_AnimationObj[i] != null)
				{
					m_AnimationObj[i].GetComponent<AnimationController>().PlayOutAnimation();
				}
			}
		}
	}
    /// <summary>
    /// アニメーションの準備が終了したか判断
    /// </summary>
    private bool IsCompleteAnimation()
	{
		bool isComp = true;
		if (m_AnimationObj != null)
		{
			for (int i = 0; i < m_AnimationObj.Length; i++)
			{
				// Unlike IsFadeAnimationEnd, inactive objects are ignored here.
				if (m_AnimationObj[i] != null && m_AnimationObj[i].activeSelf)
				{
					isComp = isComp && m_AnimationObj[i].GetComponent<AnimationController>().IsAnimationEnd();
				}
			}
		}
		return isComp;
	}
	#endregion

	#region 通信失敗時のエラーポップアップ表示
	/// <summary>
	/// 読み込みBG取得通信失敗エラー失敗のポップアップを表示
	/// </summary>
	private IEnumerator LoadingBgNWErrorPopup()
	{
        // Waits for m_returnData to leave -1, then loads the resume scene named by
        // Select_NW_Manager if that name is non-empty; otherwise it stays on this screen.
        PopUpManager.Instance.Create(0, -1, false);
        PopUpManager.Instance.ChangeLabel(Select_NW_Manager.GetInst().GetLoadingBgErrorMsg());
        PopUpManager.Instance.ChangeButtonType(2);
		
		while(PopUpManager.Instance.m_returnData == -1)
		{
			yield return null;
		}
		
		if(Select_NW_Manager.GetInst().GetLoadingBgErrorResume() != null && Select_NW_Manager.GetInst().GetLoadingBgErrorResume() != string.Empty)
		{
			// 読み込みBGの初期データ取得で失敗した場合はリトライ処理を行う
			GameStateManager.LoadLevel(Select_NW_Manager.GetInst().GetLoadingBgErrorResume());
		}
	}
	#endregion

	/// <summary>
	/// Yields each frame until Unity's asset cache reports ready.
	/// </summary>
	IEnumerator CacheReady() {
		this.m_cacheEnd = false;
		while(!Caching.ready) {
			yield return null;
		}
		this.m_cacheEnd = true;
	}
}

/*
 * Runs the download screen shown before a live song. Start queues four split audio files and two
 * asset bundles for the chosen song, plays the intro animations and stops background music. Each
 * frame, Update steps through a state machine. It waits until the LiveAssetDownLoad reports full
 * progress, then downloads the non-bundle files, then the bundles. It then plays the exit
 * animations and waits for them where needed, and finally sets the next-scene flag once the slider
 * is full. In every step the slider eases toward an averaged progress value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// アセット等ダウンロード.
/// </summary>
public class LiveMusicAssetDownload : MonoBehaviour
{
	/// <summary>
	/// Number of parts each song's audio is split into; MakeNonBundleList builds one path per part,
	/// numbered 1 to this value.
	/// </summary>
	private const int sciSPLIT_NUM = 4;		/// 分割数
	public enum EStep
	{
		eWAIT = 0,
		eINIT = 1,
		eNON_ASSETBUNDLE = 2,
		eASSET_BUNDLE = 3,
		eOUT_ANIMATION = 4,
		eEND = 5,
	}

	public EStep m_eStep;
	public UISlider m_sSlider;
	public UILabel m_sLabel;

	public Download_CombNonAssetBundle m_sNonBundleDownloader = null;	//!< ダウンローダ(非AssetBundle).
	public Download_AssetBundleEx m_sAssetBundleDownloader = null;		//!< ダウンローダ(AssetBundle情報).
	/// <summary>
	/// Not created here, so it must be assigned beforehand; Update reads its Progress, m_tipsObject
	/// and m_bGotoNextScene every frame.
	/// </summary>
	public LiveAssetDownLoad m_sAssetDownloader = null;					//!< ダウンローダ.

	public GameObject[] m_AnimationObj = null;							//!< 魔法陣のアニメーションオブジェクト.
	public GameObject m_bgObj = null;									//!< 暗い背景.

	/// <summary>
	/// Both downloaders are created here, before the first Update, which reads their counts every
	/// frame regardless of step.
	/// </summary>
	void Start()
	{
		MakeNonBundleList();
		MakeAssetBundleList();

		// アニメーション開始
		PlayInAnimation();

		// ミュート
		SoundManager.Instance.StopBGM();
	}

	/// <summary> Nonバンドル情報作成 </summary>
	private void MakeNonBundleList()
	{
		// 選曲情報から必要な情報を取ってくる.
		int iSongNo = 1;
		// A SongNo of 0 falls back to song 1 for the audio paths only; MakeAssetBundleList formats
		// SongNo directly, so there 0 gives kashi_data_000.
		if (GameStateManager.g_LiveData.SongNo != 0)
		{
			iSongNo = GameStateManager.g_LiveData.SongNo;
		}
		// 5.9対策：アドオン化したのでHTTPで落とす.
		m_sNonBundleDownloader = this.gameObject.AddComponent<Download_CombNonAssetBundle>();
		List<stFirstDownloadInfo> sList = new List<stFirstDownloadInfo>();
		for(int ii=1; ii<=sciSPLIT_NUM; ii++)
		{
			stFirstDownloadInfo sInfo = new stFirstDownloadInfo();
			// For song 12 this gives Music/Music_0012.001.acb.start for part 1, Music_0012.002.acb
			// and .003.acb unchanged, and Music_0012.004.acb.end for part 4.
			string strFileName = "Music/Music_" + ((int)iSongNo).ToString("D4") + "." + ((int)ii).ToString("D3") + ".acb";

			if (ii == 1)
			{
				strFileName += ".start";
			}
			else if (ii == sciSPLIT_NUM)
			{
				strFileName += ".end";
			}

			sInfo.m_sPath = strFileName;

			// とりあえずバージョン0.
			sInfo.m_iVersion = 0;
			sInfo.m_bDownload = true;

			sList.Add(sInfo);
		}
		m_sNonBundleDownloader.SetInfo(sList);
	}

	/// <summary> アセットバンドル情報作成 </summary>
	private void MakeAssetBundleList()
	{
		// 5.9対策：アドオン化したのでHTTPで落とす.
		m_sAssetBundleDownloader = this.gameObject.AddComponent<Download_AssetBundleEx>();
		List<stFirstDownloadInfo> sList = new List<stFirstDownloadInfo>();

        // ロードするアセットパスを作成する
        string assetPath1 = string.Format("Stage/KashiData/kashi_data_{0:000}", GameStateManager.g_LiveData.SongNo);

        stFirstDownloadInfo sInfo = new stFirstDownloadInfo();
        sInfo.m_sPath = assetPath1;
        sInfo.m_iVersion = 0;
        sInfo.m_bDownload = true;
		sList.Add(sInfo);

		// The second index is fixed at 0, so song 12 gives Stage/CameraData/dcmr012_00.
		string assetPath2 = string.Format("Stage/CameraData/dcmr{0:000}_{1:00}", GameStateManager.g_LiveData.SongNo, 0);

		stFirstDownloadInfo sInfo2 = new stFirstDownloadInfo();
		sInfo2.m_sPath = assetPath2;
		sInfo2.m_iVersion = 0;
		sInfo2.m_bDownload = true;
		sList.Add(sInfo2);

		m_sAssetBundleDownloader.SetInfo(sList);
	}

	/// <summary> アップデート. </summary>
	void Update()
	{
		// Most steps advance with m_eStep++, so the flow depends on EStep values staying
		// consecutive in this order.
		switch (m_eStep)
		{
		case EStep.eWAIT:
			// アセットのダウンロード完了を待つ.
			if (1.0f <= m_sAssetDownloader.Progress)
			{
				m_eStep++;
			}
			break;

		case EStep.eINIT:
			// AssetBundleの情報ダウンロード
			m_sNonBundleDownloader.DownloadStart(1);
			m_eStep++;
			break;

		case EStep.eNON_ASSETBUNDLE:
			// Finish runs before IsError is read; on error the step is left unchanged and the
			// bundle download is never started.
			if( m_sNonBundleDownloader.IsSuccess )
			{
				m_sNonBundleDownloader.Finish();
				if( m_sNonBundleDownloader.IsError )
				{
					DownloadError(m_sNonBundleDownloader.ErrorDetail);
					break;
				}
				m_sAssetBundleDownloader.DownloadStart(1);
				m_eStep++;
			}
			break;

		case EStep.eASSET_BUNDLE:
			if( m_sAssetBundleDownloader.IsSuccess )
			{
                // アニメーション開始
                PlayOutAnimation();
                m_eStep = EStep.eOUT_ANIMATION;
			}
			break;

        case EStep.eOUT_ANIMATION:
            // アニメーションの終了を待つ

            // ダウンロード待ちオブジェクトが表示されている場合は
            // 登録告知オブジェクトの方が表示されていない
            if (m_sAssetDownloader.m_tipsObject.activeSelf)
            {
                // ダウンロード待ちオブジェクトが表示されていて、
                // でもアニメーションが終了していない場合は何もしない
                if (IsCompleteAnimation ())
                {
                    // 演出が特殊な分岐をするのでここでミュート終了
                    SoundManager.Instance.StopOption();
                    SoundManager.Instance.StopSE();
                                
				    m_eStep = EStep.eEND;
                }    
            }
            else
            {   
                // ダウンロード待ちオブジェクトが表示されていない場合は
                // 登録告知オブジェクトが表示されているので
                // アニメーションが終了していないければいけない

                // 演出が特殊な分岐をするのでここでミュート終了
                SoundManager.Instance.StopOption ();
                SoundManager.Instance.StopSE ();
                            
                m_eStep = EStep.eEND;
            }
            break;

		case EStep.eEND:
			// スライダー最大.
			if (1.0f <= m_sSlider.value)
			{
				// 次シーンへ.
				m_sAssetDownloader.m_bGotoNextScene = true;
			}
            break;
		}

		// 進捗計算.
		float fTmp1 = (float)(m_sNonBundleDownloader.CompleteCount + m_sNonBundleDownloader.SkipCount + m_sAssetBundleDownloader.CompleteCount + m_sAssetBundleDownloader.SkipCount);
		float fTmp2 = (float)(m_sNonBundleDownloader.RequestCount + m_sAssetBundleDownloader.RequestCount);
		// The bundle ratio counts completed plus skipped requests over all requests. For example,
		// 3 of 6 done with asset progress 1.0 gives (0.5 + 1.0) / 2 = 0.75. The slider then moves
		// 10% of the remaining gap per frame, at least 0.001, capped at fProgress and 1.0. From
		// 0.5 the first step is 0.025. So eEND sets the next-scene flag only after the eased value
		// reaches 1.0.
		float fProgress = ((fTmp1 / fTmp2) + m_sAssetDownloader.Progress) / 2.0f;	// 各Progressの平均.

		// スライダーとの補間.
		m_sSlider.value = System.Math.Min(System.Math.Min(m_sSlider.value + System.Math.Max((fProgress - m_sSlider.value)*0.1f, 0.001f), fProgress), 1.0f);

		// スライダーのテキストを計算
		float fText = m_sSlider.value * 100.0f;
		// The label shows two decimals, so a slider value of 0.75 reads 75.00％.
		m_sLabel.text = string.Format("{0}％", fText.ToString("F2"));
	}

	/// <summary> ダウンロードのエラー時の処理. </summary>
	private void DownloadError(string message = "エラーが発生しました\nオープニングに戻ります")
	{
		// The message is stored globally before the Error scene loads; the default text is used
		// when no detail is passed.
		GameStateManager.g_errorMessage = message;
		GameStateManager.LoadLevel("Error", false);
	}

	/// <summary> ダウンロードが必要かを戻す. </summary>
	public static bool IsNeedDownload(int songNo)
	{
		// Builds a name without a part number, such as Music/Music_0012.acb, and reports a
		// download is needed when that cached file is absent.
		string strName = "Music/Music_" + string.Format("{0:0000}", songNo) + ".acb";
		string strPath = Util_Common.CachesDirectoryPath(strName);
		return !Util_File.IsExist(strPath);
	}

	/// <summary>
	/// A null array or null entries are skipped; each non-null object must carry an
	/// AnimationController.
	/// </summary>
	private void PlayInAnimation()
	{
		if(m_AnimationObj != null)
		{
			for(int ii = 0; ii < m_AnimationObj.Length; ii++)
			{
				if(m_AnimationObj[ii] != null)
				{
					m_AnimationObj[ii].GetComponent<AnimationController>().PlayInAnimation();
				}
			}
		}
	}

	private void PlayOutAnimation()
	{
		if(m_AnimationObj != null)
		{
			for(int ii = 0; ii < m_AnimationObj.Length; ii++)
			{
				if(m_AnimationObj[ii] != null)
				{
					m_AnimationObj[ii].GetComponent<AnimationController>().PlayOutAnimation();
				}
			}
		}
	}

	/// <summary> アニメーションが終了したかどうか </summary>
	/// <returns><c>true</c>, if complete animation was ised, <c>false</c> otherwise.</returns>
	private bool IsCompleteAnimation()
	{
		// Returns true for a null or empty array, and otherwise only when every non-null entry
		// reports its animation ended.
		if(m_AnimationObj != null)
		{
			for(int ii = 0; ii < m_AnimationObj.Length; ii++)
			{
				if(m_AnimationObj[ii] != null)
				{
					if (!m_AnimationObj[ii].GetComponent<AnimationController>().IsAnimationEnd())
					{
						return false;
					}
				}
			}
		}
		return true;
	}
}

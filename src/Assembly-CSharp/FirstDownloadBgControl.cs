/*
 * Drives the opening background. After StartBg it requests the background list from
 * Select_NW_Manager and waits for the reply, then shows an error popup or picks a starting
 * background and enters the main step. In the main step BGControl runs every frame, advancing the
 * background every m_bgChangeTime seconds while untouched and on quick horizontal flicks; NextBG
 * and BuckBG wrap the index around GameStateManager.g_loadingBgName. Each change adds a new
 * AttachAssetBundleTexture component that loads the named texture into m_bgObj's UITexture. The
 * tutorial flag is held back during the request and restored on success.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// オープニングのBG管理クラス
/// ダウンロード、初期設定
/// スワイプなどによるBGチェンジ機能
/// </summary>
public class FirstDownloadBgControl : MonoBehaviour
{
	enum E_STEP
	{
		e_NONE = 0,
		e_LOAD,
		e_WAIT,
		e_MAIN,
		e_ERROR,
	}
	
	E_STEP	m_step;
	
	public GameObject		m_bgObj;		//背景オブジェクト
	
	//オープニングロゴ用Tipsオブジェクト
	public GameObject		m_tipsObject;
	
	private int				m_bgNum;		//表示BG番号
	private float			m_bgTime;		//チェンジ管理タイマ
	private float			m_bgChangeTime = 5.0f;			//チェンジ間隔
	/// <summary>
	/// 0 while no touch is tracked, 1 once the current touch's start position has been recorded.
	/// </summary>
	private int				m_bgTouchStep;		
	private Vector2			m_bgTouchPos;	//スワイプ開始時タッチ
	private Vector2			m_bgTouchEndPos;	//スワイプ終了時タッチ
	private float			m_bgTouchTime;	//スワイプチェック開始タイム
	private float			m_bgFlickTouchX = 20.0f;		//横フリック判定値
	private float			m_bgFlickTouchTime = 0.7f;  //フリック判定に使う時間
	
	public GameObject		m_bgChangeBtnLeft;			//バック背景ボタン
	public GameObject		m_bgChangeBtnRight;		//ネクスト背景ボタン
	
	private bool			m_IsEndNW;			//BG情報取得フラグ
	private bool			m_liveBgTutorialCheck;	//退避したOPチュートリアルフラグ
	
	//--------------------------------------------
	////////   宣言  ///// 宣言 ///// 宣言 ///////
	//--------------------------------------------
	
	public void StartBg()
	{
		m_step = E_STEP.e_LOAD;
		m_IsEndNW = false;
	}
	
	//BGオブジェクトの情報取得完了しているか取得
	public bool IsEndNW()
	{
		return m_IsEndNW;
	}
	
	void Update()
	{
		switch(m_step)
		{
		case E_STEP.e_LOAD:
			//貯めたOPチュートリアルフラグを退避
			m_liveBgTutorialCheck = GameStateManager.g_liveBgTutorialCheck;			
			GameStateManager.g_liveBgTutorialCheck = false;
			Select_NW_Manager.GetInst().RequestGetLoadingBg();
			m_step = E_STEP.e_WAIT;
			break;
		case E_STEP.e_WAIT:
			if (Select_NW_Manager.GetInst().IsAccessEnd())
			{
				//エラーの場合はポップアップ表示
				if (Select_NW_Manager.GetInst().GetLoadingBgError() != 0)
				{
					// Leaving e_WAIT stops further polling, so the popup coroutine starts only
					// once.
					m_step = E_STEP.e_ERROR;
					StartCoroutine(LoadingBgNWErrorPopup());
				}
				else
				{
					BGFirstSet();
					m_IsEndNW = true;
					//退避したOPチュートリアルフラグを再開
					GameStateManager.g_liveBgTutorialCheck = m_liveBgTutorialCheck;
				}
			}
			break;
		case E_STEP.e_MAIN:
			//自動BG切り替え、BGスワイプ切り替え
			BGControl();
			break;
		}
	}
	
	//BGの初期設定（オブジェクトセット、BGの先決め、初期BG前準備）
	private void BGFirstSet()
	{
		if( m_bgChangeBtnLeft != null && m_bgChangeBtnRight != null && GameStateManager.g_loadingBgName != null)
		{
			// The arrows are shown only when there are at least two backgrounds to switch between.
			m_bgChangeBtnLeft.SetActive(GameStateManager.g_loadingBgName.Length >= 2);
			m_bgChangeBtnRight.SetActive(GameStateManager.g_loadingBgName.Length >= 2);
		}
		
		//BG 指定
		if(GameStateManager.g_loadingBgName == null || GameStateManager.g_loadingBgName.Length < 1)
		{
			// With no background names only a sound is played and m_bgNum keeps its value.
			SoundManager.Instance.PlayOption( 1, true );
		}
		else
		{
			//デフォルトランダム
			if( GameStateManager.g_loadingBgPriority.Length < 1 )
			{
				m_bgNum = Random.Range(0, GameStateManager.g_loadingBgName.Length);
			}
			else
			{
				//プライオリティで優先度の高いBGを取得
				int priorityNum = Random.Range ( 0, GameStateManager.g_loadingBgPriority.Length );
				// The priority array holds background indices, so an index listed more often is
				// picked more often; e.g. [2,2,0] picks background 2 two times in three.
				m_bgNum = GameStateManager.g_loadingBgPriority[priorityNum];
			}
			//BGコンポーネントセット
			//BGはAssetbundleで仮読み込み
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_bgObj.GetComponent<UITexture>(), GameStateManager.g_loadingBgName[m_bgNum], true);
			SoundManager.Instance.PlaySE(40);
		}
		//Tipsオブジェクト表示非表示チェック.
		if( m_tipsObject != null )
		{

			if( GameStateManager.g_tipsSongDrawFlag == true)
			{
				if( m_tipsObject.activeSelf == false)
				{
					m_tipsObject.SetActive( true );
				}
			}
			else
			{
				if( m_tipsObject.activeSelf == true)
				{
					m_tipsObject.SetActive( false );
				}
			}
		}
		m_step = E_STEP.e_MAIN;
	}
	
	//BG情報取得エラーのポップアップ
	private IEnumerator LoadingBgNWErrorPopup()
	{
		PopUpManager.Instance.Create(0, -1, false);
		
		PopUpManager.Instance.ChangeLabel(Select_NW_Manager.GetInst().GetLoadingBgErrorMsg());
		PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
		
		// m_returnData stays -1 until the popup is answered; then, if the error carries a
		// non-empty scene name, that scene is loaded.
		while(PopUpManager.Instance.m_returnData == -1 )
		{
			yield return null;
		}
		
		if( Select_NW_Manager.GetInst().GetLoadingBgErrorResume() != null
		   && Select_NW_Manager.GetInst().GetLoadingBgErrorResume() != string.Empty)
		{
			GameStateManager.LoadLevel(	Select_NW_Manager.GetInst().GetLoadingBgErrorResume(),false );
		}
		
		
	}
	
	
	//毎処理BG管理（自動切り替え、スワイプ操作による切り替え）
	private void BGControl()
	{
		if( GameStateManager.g_loadingBgName == null )
		{
			return;
		}
		//タップチェック
		if(Input.touchCount > 0)
		{
			//タッチ中時間加算
			m_bgTouchTime += Time.deltaTime;
			
			//スワイプ計算用開始座標取得
			if( m_bgTouchStep == 0 )
			{
				// The first touched frame records the start; later frames keep overwriting the
				// end, so the swipe runs from the first to the last touched frame.
				m_bgTouchPos = Input.GetTouch(0).position;
				m_bgTouchStep = 1;
			}
			//スワイプ計算用終了座標常時更新
			else
			{
				m_bgTouchEndPos = Input.GetTouch(0).position;
			}
		}
		else
		{
			//ヌルッと始まりヌルッと終了は計算対象にしない
			if( m_bgTouchStep != 0)
			{
				//指定時間（0.7秒）より早いならスワイプチェック
				if( m_bgTouchTime <= m_bgFlickTouchTime )
				{
					//開始座標と終了座標の比較
					float mathX = m_bgTouchEndPos.x - m_bgTouchPos.x;
					// A flick counts only if the touch lasted at most m_bgFlickTouchTime and moved
					// at least m_bgFlickTouchX horizontally, more than vertically; e.g. 30 right
					// and 10 up calls BuckBG, 30 left calls NextBG.
					float mathY = m_bgTouchEndPos.y - m_bgTouchPos.y;
					
					//横変移量が大きければ横スワイプ
					if( Mathf.Abs(mathY) <= Mathf.Abs(mathX) )
					{
						//一定値より大きい
						if(mathX >= m_bgFlickTouchX)
						{
							//右にスワイプしたのでBG戻し
							BuckBG();
						}
						//一定値より小さい
						if(mathX <= -m_bgFlickTouchX)
						{
							//左にスワイプしたのでBG進め
							NextBG();
						}
					}
				}
				// Reset after every release, including slow ones, so the next touch is measured
				// fresh; the auto-change timer does not advance on the release frame.
				m_bgTouchTime = 0.0f;
				m_bgTouchStep = 0;
			}
			//タッチなし時間チェンジ
			else
			{
				m_bgTime += Time.deltaTime;
				
				//指定時間越えたらBG進め
				if( m_bgTime >= m_bgChangeTime )
				{
					// Subtracting keeps the overshoot, e.g. 5.02 s leaves 0.02 s, so the interval
					// does not drift.
					m_bgTime -= m_bgChangeTime;
					m_bgNum++;
					
					//BG番号が限界まで来たら最初に戻す
					if( m_bgNum >= GameStateManager.g_loadingBgName.Length )
					{
						m_bgNum = 0;
					}
					
					//Assetbundleでテクスチャセット
					gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_bgObj.GetComponent<UITexture>(), GameStateManager.g_loadingBgName[m_bgNum], true);
				}				
			}
		}
	}
	
	//BG進めコール用
	public void NextBG()
	{
		if(GameStateManager.g_loadingBgName != null)
		{
			m_bgNum++;
			
			//BG番号が限界まで来たら最初に戻す
			if( m_bgNum >= GameStateManager.g_loadingBgName.Length )
			{
				m_bgNum = 0;
			}
			
			//Assetbundleでテクスチャセット
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_bgObj.GetComponent<UITexture>(), GameStateManager.g_loadingBgName[m_bgNum], true);
		}
	}
	
	//BG戻しコール用
	public void BuckBG()
	{
		if(GameStateManager.g_loadingBgName != null)
		{
			m_bgNum--;
			
			//BG番号が最初より前なら最後に戻す
			if( m_bgNum < 0 )
			{
				// Stepping back from 0 wraps to the last index, e.g. 3 backgrounds gives 2.
				m_bgNum = GameStateManager.g_loadingBgName.Length-1;
			}
			
			//Assetbundleでテクスチャセット
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_bgObj.GetComponent<UITexture>(), GameStateManager.g_loadingBgName[m_bgNum], true);
		}
	}
}

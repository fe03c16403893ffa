using UnityEngine;
using System.Collections;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// TutorialHelper
/// チュートリアル挿入用ヘルパークラス
/// 
/// 
/// 使い方(一行挿入)
///  TutorialHelper.Instance.Start(イベント番号 or enum);
///  
/// 下記のように引数全部入れることもできます
///  TutorialHelper.Instance.Start(イベント番号 or enum, チュートリアル終了後呼び出し処理);
///  
/// チュートリアル終了検知はＵｎｉＲｘを使用しています。
///  
///  
/// </summary>
public class TutorialHelper
{
	
	/// <summary>
	/// TutorialHelperのインスタンス
	/// </summary>
	
	private static TutorialHelper instance_ = null;
	public static TutorialHelper Instance
	{
	    // Created on first access and reused afterwards. This is a plain class, so the instance is
	    // not tied to any scene object.
	    get { return instance_ ?? (instance_ = new TutorialHelper()); }
	}

	/// <summary>
	/// チュートリアル終了直後に呼ばれます。
	/// </summary>

	public System.Action OnEnd;

	
	// コンフィグ読み込み終了判断
	private bool m_isInitialized = false;
	
	
	/// <summary>
	/// 開始
	/// </summary>
	/// <param name="step">挿入チュートリアルのイベント番号</param>
	public void Start(eTUTORIAL_STEP step, System.Action OnEnd = null){
		// チュートリアルマネージャーが居ない場合は処理終了
		if(TutorialManager.Instance == null){
			return;
		}

		// TutorialManager.Init runs only on the first Start call that finds a manager. Later calls
		// skip it.
		if (!m_isInitialized)
		{
			m_isInitialized = true;
			TutorialManager.Instance.Init();
		}

		TutorialManager.Instance.StartTutorial(step, null);

		// A no-op stands in for a missing callback, so the subscriber can always call ac.
		System.Action ac = (OnEnd == null) ? (() => {return;}) : OnEnd;

		// The callback runs once Check finishes, or at once if there is no PopUpManager.
		Observable.FromCoroutine(Check).Subscribe(_ => { ac(); });
	}
	
	
	/// <summary>
	/// チュートリアルが終了しているか
	/// </summary>
	/// 
	IEnumerator Check(){
		// ポップアップマネージャーが居ない場合は終了
		if(PopUpManager.Instance == null){ yield break; }
		
		// チュートリアルが終了しているか
		while(PopUpManager.Instance.IsPopUpData() == -1)
		{
			// Wait one frame, then check again.
			yield return null;
		}
	}

}

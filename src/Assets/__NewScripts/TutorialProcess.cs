/*
 * Lazily created singleton that steers tutorial screens by holding the scene managers passed to
 * its Set overloads. SetTutorial picks behaviour per step: it disables colliders or buttons and
 * leaves one menu button usable through SetButtonOff. For live steps it starts UniRx coroutines
 * that wait on animations, on the public step field or on GameStateManager.g_tutorial. Reset turns
 * the blanket-disabled colliders and buttons back on. A Common reference, given directly or
 * through the HomeMenuManager overload, must be set before SetTutorial does anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class TutorialProcess
{
	/// <summary>
	/// インスタンス唯一を持つstatic変数
	/// </summary>
	private static TutorialProcess instance_;


	/// <summary>
	/// インスタンス唯一を渡す
	/// </summary>
	public static TutorialProcess Instance
	{
		get
		{
			// Built on first access; every caller shares this one instance afterwards.
			if( instance_ == null ) instance_ = new TutorialProcess();
			return instance_;
		}
	}


	//--- Tutorial ---
	public enum LiveSelect
	{
		eIDLE,		/// なんもしてない（初期化したよ）
		eANIME,		/// てくちゃーが出てきたよ
		eSELECT_MUSIC,	/// きょくを選んだよ
		eSELECT_FRIEND,	/// ともだちを選んだよ
		eSELECT_LIVE,	/// ライブボタンを選んだよ
		eSELNEZA_SELECT,	/// でっきせんたくした
	}
	/// <summary>
	/// Public so other code can advance it; LiveSelectStep polls it every frame and resets it to
	/// eIDLE when it starts.
	/// </summary>
	public LiveSelect	step;
	/// <summary>
	/// Set while a live tutorial step runs; TUTORIAL_END, NONE and Reset clear it.
	/// </summary>
	private bool m_PhotoButtonFlag		= false;
	/// <summary>
	/// Copied from SetTutorial's argument before a coroutine starts, so LivePracticeStep sees the
	/// value of the latest call.
	/// </summary>
	private bool m_allButtonFlag		= false;

	private Common m_common				= null;
	private HomeMenuManager m_homeMenuManager = null;
	private GachaPageManager m_gachaPageManager = null;
	private SelnezaManager m_selnezaManager = null;
	private SongSelectManager m_songSelectManager = null;


	public bool PhotoButtonFlag { get{ return m_PhotoButtonFlag; } }

	public void Set( Common c ){ m_common = c; }
	public void Set( SelnezaManager dm ){ m_selnezaManager = dm; }
	public void Set( GachaPageManager gpm ){ m_gachaPageManager = gpm; }

	/// <summary>
	/// HomeMenuManagerをセットする。
	/// </summary>
	/// <param name="hmm">Hmm.</param>
	public void Set( HomeMenuManager hmm ){
		m_homeMenuManager = hmm;
		// Registering the home menu also registers its Common, which satisfies the null check in
		// SetTutorial.
		Set( hmm.m_commonObj.GetComponent<Common>() );
	}
	public void Set( SongSelectManager ssm ){ m_songSelectManager = ssm; }


	IEnumerator LivePracticeStep()
	{
		if( m_common == null ) yield break;

		//--- 初期化 ---
		if( m_allButtonFlag ){
			SetAllBoxcollidersInScene( false );
			SetAllUIButtonInScene( false );
			SetAllUIButtonMessageInScene( false );
		}
		SetButtonOff( "global_btn_live" );
		m_PhotoButtonFlag 		= true;

		// Takes a snapshot of controllers existing now and waits on them one after another, so the
		// loop ends only once every one found has reported isAnimationEnd; controllers created
		// later are not waited on.
		AnimationController[] animCon = UnityEngine.Object.FindObjectsOfType(typeof(AnimationController)) as AnimationController[];
		foreach( AnimationController anim in animCon )
		{
			while( !anim.isAnimationEnd )
			{
				yield return null;
			}
		}

		if( m_allButtonFlag ){
			SetAllUIButtonInScene( true );
			yield return null; // ボタンを復元したらすぐには反応しない（殻のボタンが邪魔してる)ので、一度だけ操作を無効にするようにする
			SetAllUIButtonInScene( false );
		}
		// Reapplies the single-button state after the blanket disable above, so only the live
		// button is left usable.
		SetButtonOff( "global_btn_live" );
	}

	//チュートリアル中の音楽選択処理。画面の操作制御を行う。
	IEnumerator LiveSelectStep(){
		// Cleared first so a value left from an earlier run cannot skip the waits below.
		step = LiveSelect.eIDLE;
		if( m_common == null ){
			yield break;
		}
		else if( m_songSelectManager == null ){
			yield break;
		}else{
			// The release list button ends up active but with its collider off, so it stays
			// visible and cannot be pressed.
			m_songSelectManager.m_releaseMusicListBtn.SetActive( false );
			m_songSelectManager.m_releaseMusicListBtn.GetComponent<BoxCollider>().enabled = false;
			m_songSelectManager.m_releaseMusicListBtn.SetActive( true );
		}

		// Nothing happens until outside code sets eANIME; only then is the arrow created.
		while( step != LiveSelect.eANIME ){
			yield return null;
		}
		GameObject arrow = (GameObject) GameObject.Instantiate( TutorialManager.Instance.m_tutorialArrow );

		while( step != LiveSelect.eSELECT_MUSIC ){
			// While the reward detail panel is open the music arrow is hidden so it does not sit
			// on top of the panel.
			if( m_songSelectManager.m_rewardDetailPanel.activeSelf ){
				arrow.GetComponent<TutorialArrow>().GetScript<Transform>( "stage_select_music" ).gameObject.SetActive( false );
			}else{
				arrow.GetComponent<TutorialArrow>().GetScript<Transform>( "stage_select_music" ).gameObject.SetActive( true );
			}
			yield return null;
		}
		arrow.GetComponent<TutorialArrow>().GetScript<Transform>( "stage_select_music" ).gameObject.SetActive( false );

		// Turns off dragging on every item under the unit selection object.
		List< GameObject > list = GameObjectEx.GetAllCommponent< UIDragPanelContents > ( m_songSelectManager.m_unitSelectObj );
		foreach( GameObject obj in list ){
			obj.gameObject.GetComponent< UIDragPanelContents >().enabled = false;
		}

		List< GameObject > a_list = GameObjectEx.GetAllCommponent< Transform > ( m_songSelectManager.m_unitSelectObj );
		GameObject unit_cursor = a_list.Find( ( obj ) => obj.name == "unit_cursor" );
		// The cursor is looked up by name and skipped quietly if absent.
		if( unit_cursor != null ){
			unit_cursor.SetActive( false );
		}
		yield return new WaitForSeconds( 2.0f );

		arrow.GetComponent<TutorialArrow>().GetScript<Transform>( "stage_select_start" ).gameObject.SetActive( false );
		arrow.GetComponent<TutorialArrow>().GetScript<Transform>( "stage_select_guest" ).gameObject.SetActive( true );
		// If the player goes straight to the live button, both this loop and the next exit at
		// once.
		while( step != LiveSelect.eSELECT_FRIEND && step != LiveSelect.eSELECT_LIVE ){
			yield return null;
		}
		arrow.GetComponent<TutorialArrow>().GetScript<Transform>( "stage_select_guest" ).gameObject.SetActive( false );
		while( step != LiveSelect.eSELECT_LIVE ){
			yield return null;
		}
		arrow.GetComponent<TutorialArrow>().GetScript<Transform>( "stage_select_start" ).gameObject.SetActive( true );

		//--- 2015/11/16:追加 Tutorialが終わってたら矢印を消す+++
		while( GameStateManager.g_tutorial != 18 ){
			yield return null;
		}
		GameObject.Destroy( arrow );
		
		//--- 2015/05/21：追加　チュートリアルでライブ背景表示フラグを有効に
		GameStateManager.g_liveBgTutorialCheck = true;
	}



	//----------------------------------------------
	//チュートリアルの設定
	public void SetTutorial( eTUTORIAL_STEP step, bool	allButtonFlag )
	{
		// Without Common there are no menu buttons to lock, so every step is ignored; steps not
		// listed below also do nothing.
		if( m_common == null )return;

		switch( step ){
			//---初めて　講義No.1---
			case eTUTORIAL_STEP.N_LESSON:
			case eTUTORIAL_STEP.HOME:
			//---初めて　講義No.3---
			case eTUTORIAL_STEP.S_LESSON:
			{
				// Colliders are cleared everywhere first, and SetButtonOff then re-enables only
				// the lesson button's collider.
				if( allButtonFlag ){
					SetAllBoxcollidersInScene( false );
				}
				SetButtonOff( "global_btn_lesson" );
			}break;
			//--- スキルテスト　ユニット配置  ---
			case eTUTORIAL_STEP.UNIT:
			{
				if( allButtonFlag ){
					SetAllBoxcollidersInScene( false );
				}
				SetButtonOff( "global_btn_member" );
			}break;
			//---初めて　終了後---
			case eTUTORIAL_STEP.TUTORIAL_END:
			case eTUTORIAL_STEP.NONE:
			{
				// Only the flag is cleared here; buttons come back through Reset.
				m_PhotoButtonFlag 		= false;
			}break;

			//--- ライブの練習 ---
			case eTUTORIAL_STEP.LIVE_PRACTICE:
			//--- ライブの開始 ---
			case eTUTORIAL_STEP.LIVE_START:
			case eTUTORIAL_STEP.MAIN_TUTORIAL_END:
			{
				m_allButtonFlag = allButtonFlag;
				// The subscription is not stored, so the coroutine runs to its end on its own.
				Observable.FromCoroutine( LivePracticeStep ).Subscribe();
			}break;

			case eTUTORIAL_STEP.LIVE_SELECT:
			{
				// Every UIButton under Common is disabled before LiveSelectStep guides the player
				// with the arrow.
				List< GameObject > list = GameObjectEx.GetAllCommponent< UIButton > ( m_common.gameObject );
				for( int cnt = 0; cnt < list.Count; cnt++ ){
					list[ cnt ].gameObject.GetComponent< UIButton >().isEnabled = false;
				}
				m_allButtonFlag = allButtonFlag;
				Observable.FromCoroutine( LiveSelectStep ).Subscribe();
			}break;
		}
	}

	/// <summary>
	/// Works on the parent of each menu entry. For name "global_btn_live", that entry's parent gets
	/// its button, collider, message and mark enabled and its gray_out hidden; every other entry is
	/// disabled and grayed out.
	/// </summary>
	private void SetButtonOff( string name )
	{
		foreach( GameObject obj in m_common.m_menuButton )
		{
			var button = obj.transform.parent.gameObject.GetComponent<UIButton>();
			var buttonOffset = obj.transform.parent.gameObject.GetComponent<UIButtonOffset>();
			// Disabled for every entry, the chosen one included.
			buttonOffset.enabled = false;
			
			// Each parent needs a gray_out child because it is used without a check;
			// tutorial_mark_in is optional.
			var BgObj = button.gameObject.transform.Find("gray_out");
			var markObj = button.gameObject.transform.Find("tutorial_mark_in");
			
			if( obj.name != name )
			{
				button.isEnabled = false;
				BgObj.gameObject.SetActive( true );
				if( markObj != null ){
					markObj.gameObject.SetActive( false );
				}
			}else
			{
				var box = obj.transform.parent.gameObject.GetComponent< BoxCollider >();
				
				button.isEnabled = true;
				BgObj.gameObject.SetActive( false );
				if( markObj != null ){
					markObj.gameObject.SetActive( true );
				}
				
				//--- 選択するボタンのみColliderを有効にする ---
				box.enabled = true;
				var message = obj.transform.parent.gameObject.GetComponent< UIButtonMessage >();
				message.enabled = true;
			}
		}
	}

	/// <summary>
	/// リセット処理
	/// 2013/11/12：トライアルとメインチュートリアルの終了・途中のセーブが行われなかった場合として、
	/// GameMainの開始時に呼び出す。
	/// </summary>
	public void Reset()
	{
		// Unlike SetTutorial, there is no guard here: m_common must already be set.
		SetAllBoxcollidersInScene( true );
		SetAllUIButtonInScene( true );

	//-- メニューボタンの点滅を消す --
		foreach( GameObject obj in m_common.m_menuButton )
		{
			UIButton button = obj.transform.parent.gameObject.GetComponent<UIButton>();
			button.isEnabled = true;
			UIButtonOffset buttonOffset = obj.transform.parent.gameObject.GetComponent< UIButtonOffset >();
			buttonOffset.enabled = true;
			// Undoes SetButtonOff: each entry is re-enabled, its offset restored and its gray_out
			// hidden.
			Transform BgObj = button.gameObject.transform.FindChild("gray_out");
			BgObj.gameObject.SetActive( false );
		}

		m_PhotoButtonFlag 		= false;
	}



	//--------------------------------

	private void SetAllUIButtonMessageInScene( bool flag )
	{
		// Common and the home menu are handled independently, so either may be missing.
		if( m_common != null )
		{
			List< GameObject > list = GameObjectEx.GetAllCommponent< UIButtonMessage > ( m_common.gameObject );
			for( int cnt = 0; cnt < list.Count; cnt++ )
			{
				list[ cnt ].gameObject.GetComponent< UIButtonMessage >().enabled = flag;
			}
		}

		if( m_homeMenuManager != null ){
			foreach( GameObject obj in m_homeMenuManager.m_AllButtonObjects ){
				if( obj.GetComponent< UIButtonMessage >() != null ){
					obj.GetComponent< UIButtonMessage >().enabled = flag;
				}
			}

			//--- ガチャ背景の取得 ---
			Transform parent = m_homeMenuManager.m_outAnimObjects[ 0 ].gameObject.transform.parent.transform.parent;

			List< GameObject > list2 = GameObjectEx.GetAllCommponent< UIButtonMessage > ( parent.gameObject );
			for( int cnt = 0; cnt < list2.Count; cnt++ )
			{
				list2[ cnt ].gameObject.GetComponent< UIButtonMessage >().enabled = flag;
			}
			m_homeMenuManager.m_shinmituButton.GetComponent< UIButtonMessage >().enabled = flag;
			
		}
	}

	private void SetAllUIButtonInScene( bool flag )
	{
		if( m_common != null )
		{
			// Each object returned carries a UIButton, and all of them get the same state.
			List< GameObject > list = GameObjectEx.GetAllCommponent< UIButton > ( m_common.gameObject );
			for( int cnt = 0; cnt < list.Count; cnt++ )
			{
				list[ cnt ].gameObject.GetComponent< UIButton >().isEnabled = flag;
			}
		}
		
		if( m_homeMenuManager != null ){
			foreach( GameObject obj in m_homeMenuManager.m_AllButtonObjects ){
				if( obj.GetComponent< UIButton >() != null ){
					obj.GetComponent< UIButton >().isEnabled = flag;
				}
			}
			//--- ガチャ背景の取得 ---
			Transform parent = m_homeMenuManager.m_outAnimObjects[ 0 ].gameObject.transform.parent.transform.parent;
			
			List< GameObject > list2 = GameObjectEx.GetAllCommponent< UIButton > ( parent.gameObject );
			for( int cnt = 0; cnt < list2.Count; cnt++ )
			{
				list2[ cnt ].gameObject.GetComponent< UIButton >().isEnabled = flag;
			}
			m_homeMenuManager.m_shinmituButton.GetComponent< UIButton >().isEnabled = flag;
		}
	}

	/// <summary>
	/// Same pattern as the two helpers above, applied to BoxCollider so that touches are blocked
	/// even on non-button objects.
	/// </summary>
	private void SetAllBoxcollidersInScene( bool flag )
	{
		if( m_common != null )
		{
			List< GameObject > list = GameObjectEx.GetAllCommponent< UnityEngine.BoxCollider > ( m_common.gameObject );
			for( int cnt = 0; cnt < list.Count; cnt++ )
			{
				BoxCollider col = list[ cnt ].gameObject.GetComponent< BoxCollider >();
				col.enabled = flag;
			}
		}

		if( m_homeMenuManager != null ){
			foreach( GameObject obj in m_homeMenuManager.m_AllButtonObjects ){
				if( obj.GetComponent< UnityEngine.BoxCollider >() != null ){
					obj.GetComponent< UnityEngine.BoxCollider >().enabled = flag;
				}
			}

			//--- ガチャ背景の取得 ---
			Transform parent = m_homeMenuManager.m_outAnimObjects[ 0 ].gameObject.transform.parent.transform.parent;

			List< GameObject > list2 = GameObjectEx.GetAllCommponent< UnityEngine.BoxCollider > ( parent.gameObject );
			for( int cnt = 0; cnt < list2.Count; cnt++ )
			{
				list2[ cnt ].gameObject.GetComponent< UnityEngine.BoxCollider >().enabled = flag;
			}
			m_homeMenuManager.m_shinmituButton.GetComponent< BoxCollider >().enabled = flag;
			
		}
	}
}

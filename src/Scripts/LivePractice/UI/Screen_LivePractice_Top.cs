/*
 * Starts the practice live on this screen's object. When it ends, the screen is disposed, the
 * global tutorial step is set to 26 and the HomeMenu scene is loaded.
 */
using UnityEngine;
using System;

public class Screen_LivePractice_Top : ScreenBase
{
	public GameObject LivePractice;
	
	private LivePractice m_livePractice = new LivePractice();
	
	public override void Dispose ()
	{
		base.Dispose ();
	}
	
	public void Init(Action<bool> didConnectEnd){

		m_livePractice.Init(this.gameObject);
		
		// ライブ開始
		m_livePractice.StartLivePractice ( () => {
			
			// ホームメニューへ
			Dispose();
			GameStateManager.g_tutorial = 26;
			GameStateManager.LoadLevel ("HomeMenu", true);});
	}	
}

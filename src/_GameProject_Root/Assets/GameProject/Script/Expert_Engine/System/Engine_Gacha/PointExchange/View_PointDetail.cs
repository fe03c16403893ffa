/*
 * Shows a popup with the player's total points and each lot with its expiry. Create instantiates
 * the prefab and starts the flow: it creates a background, wires the close button, clears the
 * text, and runs a user point request as a coroutine whose completion fills the label. Closing
 * plays the out animation and then disposes the view, which removes the background and unloads
 * unused assets.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ポイント交換のポイント詳細.
/// </summary>
public class View_PointDetail : ViewBase 
{
	private PointData		m_pointData;

	public override void Dispose ()
	{
		PopUpManager.Instance.DestroyPopUpBG ();
		Resources.UnloadUnusedAssets();
		base.Dispose ();
	}

	//================================================================================
	/// <summary>
	/// 詳細画面の生成.
	/// </summary>
	public static View_PointDetail Create()
	{
		GameObject prefab = Instantiate( Resources.Load( "Game/point/UI Root (2D)_common_pop_01_S_scroll" ) ) as GameObject;
		View_PointDetail window = prefab.GetComponent<View_PointDetail>();
		
		if( window == null)
		{
			window = prefab.AddComponent<View_PointDetail>();
		}

		window.InitInternal();
		
		return window;
	}
	
	/// <summary>
	/// 初期化処理.
	/// </summary>
	private void InitInternal()
	{
		PopUpManager.Instance.CreatePopUpBG ();
		EventDelegate.Add(this.GetScript<UIButton>("common_pop_btn_close").onClick, this.DidTapClose);

		ResetView();
		RequestPointDetail( () =>
		{
			CreateView();
		});
	}

	/// <summary>
	/// ビューの生成
	/// </summary>
	private void CreateView()
	{
		// Without data, the label stays empty as ResetView left it.
		if( m_pointData == null )
		{
			return;
		}

		string mainText		= SystemGlobalText.Instance.GetText(0, 662);
		string subText		= SystemGlobalText.Instance.GetText(0, 663);

		this.GetScript<UILabel>("common_pop_text").text = String.Format( mainText, m_pointData.HaveAllPoint );

		// With no lots, only the total line is shown.
		if( m_pointData.List == null )
		{
			return;
		}

		foreach( PointData.Unit unit in m_pointData.List )
		{
			this.GetScript<UILabel>("common_pop_text").text += String.Format( subText, unit.Count, UnixTime.FromUnixTimeDate3StringBySeconds( unit.EndTime ) );

			// A newline goes between entries but not after the last one, which is found by
			// reference comparison with the final Unit.
			if( unit == m_pointData.List[m_pointData.List.Count-1] )
			{
				break;
			}
			else
			{
				this.GetScript<UILabel>("common_pop_text").text += "\n";
			}
		}
	}

	/// <summary>
	/// ビューのリセット
	/// </summary>
	private void ResetView()
	{
		this.GetScript<UILabel>("common_pop_text").text	= string.Empty;
	}

	private void DidTapClose()
	{
		CloseWindow();
	}

	private void CloseWindow( Action didClose = null )
	{
		// Stopping all coroutines also cancels a pending point request, so CreateView cannot run
		// on a closing view.
		StopAllCoroutines();
		StartCoroutine( PlayCloseAnimation( didClose ) );
	}

	private IEnumerator PlayCloseAnimation( Action didClose )
	{
		IsEnableButton = false;

		AnimationController anim = GetScript<AnimationController>( "pivot_common_pop_all" );

		anim.PlayOutAnimation();
		while( anim.IsPlayOutAnimation() == true )
		{
			yield return null;
		}

		if( didClose != null )
		{
			didClose();
		}

		Dispose();
	}

	//================================================================================
	// コルーチン
	//================================================================================
	
	/// <summary>
	/// ポイント詳細リクエスト.
	/// </summary>
	private void RequestPointDetail( Action didEnd )
	{
		StartCoroutine( RequestProc( didEnd ) );
	}

	/// <summary>
	/// リクエスト.
	/// </summary>
	private IEnumerator RequestProc( Action didEnd )
	{
		GachaMenu_NW_Manager net = GachaMenu_NW_Manager.GetInst();
		
		net.RequestUserPointList();
		
		// Polls once per frame until the shared manager reports that the access has finished.
		while( net.IsAccessEnd() == false )
		{
			yield return null;
		}

		m_pointData = net.GetUserPointData();

		if( didEnd != null )
		{
			didEnd();
		}
	}

}

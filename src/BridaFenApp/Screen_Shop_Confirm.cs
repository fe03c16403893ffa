/*
 * Shows the total, paid and free stone counts from GameStateManager. Init reports success at once
 * and then fills the labels, and DidTapClose runs the close callback before disposing.
 */
using System;
using UnityEngine;

public class Screen_Shop_Confirm : ScreenBase
{
    public UILabel m_totalStoneLabel;
    public UILabel m_payStoneLabel;
    public UILabel m_freeStoneLabel;

    private Action m_didClose;

	public override void Dispose()
	{
		// Forces a garbage collection after pending finalizers before the base disposal runs.
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();
		base.Dispose();
	}
	
	public void Init( Action<bool> didConnectEnd, Action didClose )
	{
		m_didClose = didClose;
		if (didConnectEnd != null) {
            didConnectEnd(true);
        }
        DispStart();
	}
	
	private void DispStart()
	{
        m_totalStoneLabel.text = GameStateManager.g_stoneNum.ToString() + "個";
		m_payStoneLabel.text = GameStateManager.g_PayStoneNum.ToString() + "個";
		m_freeStoneLabel.text = GameStateManager.g_freeStoneNum.ToString() + "個";
    }
	
	public void DidTapClose()
	{
		m_didClose();
		Dispose();
    }
}

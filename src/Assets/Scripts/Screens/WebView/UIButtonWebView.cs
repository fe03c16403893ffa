using UnityEngine;

/// <summary>
/// ウェブビューを開くボタン
/// </summary>
public class UIButtonWebView : MonoBehaviour
{
	/// <summary>
	/// ウェブビューの背景(Webview.m_bgObjects の番号)
	/// </summary>
	public enum EWebView
	{
		COMMON_WINDOW = 0,	// 共通ウィンドウ(Webview の既定)
	}
}

// Stand-in for the web view plug-in (WebViewObject, a native browser view over the game's screen): there is no
// browser here, so no page is shown; the view holds the page, margins and visibility that the game sets.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public Action<string> callback { get; private set; }
	public string url { get; private set; }
	public bool visibility { get; private set; }
	public int marginLeft { get; private set; }
	public int marginTop { get; private set; }
	public int marginRight { get; private set; }
	public int marginBottom { get; private set; }

	/// <summary>Sets up the view; the callback would get the messages that the page sends to the game.</summary>
	public void Init(Action<string> callback) { this.callback = callback; }

	public void LoadURL(string url) { this.url = url; }

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	public void SetVisibility(bool v) { visibility = v; }
}

/*
 * Copies text to the iOS pasteboard through native code; does nothing on other platforms.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public static class Plugins_iOS
{
	[DllImport("__Internal")]
	public static extern bool ut_SetPasteBoard(string param);

	public static void SetPasteBoard(string param)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			ut_SetPasteBoard(param);
		}
	}
}

/*
 * Copies text to the system clipboard on Android through Unity's Java bridge. The static
 * constructor looks up the current activity once, GetVersion reads the major OS release number,
 * and SetClipBoard asks the activity for the clipboard service and calls setText on it. On other
 * platforms the constructor stops early and SetClipBoard does nothing.
 */
using UnityEngine;

public class AndroidClipboardHelper  {

	private static AndroidJavaClass unityPlayer = null;
	private static AndroidJavaClass customActivity = null;
	private static AndroidJavaObject currentActivity = null;

		
	static AndroidClipboardHelper(){
		// Off Android the Java fields stay null; SetClipBoard checks the platform again before
		// using them.
		if(Application.platform != RuntimePlatform.Android) return;
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
       	currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	
	/// <summary> OSのメジャーバージョンを取得する </summary>
	public static int GetVersion(){
		string release;
		// The using block disposes the Java class handle once RELEASE has been read.
		using(AndroidJavaClass buildVersion = new AndroidJavaClass("android.os.Build$VERSION")){
			release = buildVersion.GetStatic<string>("RELEASE");
		}
		string[] versionParts = release.Split(new char[]{'.'});
		// E.g. RELEASE "4.4.2" gives 4; int.Parse throws a FormatException if the first part is
		// not a plain number.
		int major = int.Parse(versionParts[0]);
		return major;
	}
	
	
	/// <summary> クリップボードにコピー() </summary>
	public static void SetClipBoard( string stringText )
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			int osVersion;
			 
			// The release is read again on every copy and is not cached.
			osVersion = GetVersion();
			
			if ( osVersion < 3 )
			{
				// Androidのバージョンが Honeycomb未満（〜Android 3.0 Gingerbread）の場合は ClipBoardManager を使用する
		        AndroidJavaObject clipbrd = currentActivity.Call<AndroidJavaObject>("getSystemService","clipboard");
		        clipbrd.Call("setText", stringText);
			}
			else
			{
				// Android 3.0 以降も同じく ClipBoardManager の setText を使用する
		        AndroidJavaObject clipbrd = currentActivity.Call<AndroidJavaObject>("getSystemService","clipboard");
		        clipbrd.Call("setText", stringText);
			}
		}
	
		return;
	}
}

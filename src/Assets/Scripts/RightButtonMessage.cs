using UnityEngine;



/// <summary>
/// Right listener message.
/// 右リズムリスナーに仕様説明記述の為メッセージクラス
/// </summary>
public class RightButtonMessage : MonoBehaviour {

	/// <summary>
	/// 右側
	/// </summary>
	void RightListenerTuch () {
		// Index 1 is the right-side flag. It is only set here, never cleared.
		UserOperation.g_tuchAction[1] = true;
	}

	void RightListenerRelease () {

	}
}

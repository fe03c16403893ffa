using UnityEngine;

/// <summary>
/// 写真変更画面のタブ
/// </summary>
public class ChangePhotoTabManager : MonoBehaviour
{
	// タブのページ
	public enum ePageType
	{
		ePhoto = 0,
		eBG,
	}
}

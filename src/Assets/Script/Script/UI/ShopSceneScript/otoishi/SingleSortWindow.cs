/*
 * A popup window whose Open and Close pair its activation with creating and removing
 * PopUpManager's dark background, and whose decide button plays a sound and closes it.
 */
using UnityEngine;

public class SingleSortWindow : MonoBehaviour
{
	//―――――――――――――――――――――――――――――――――
	// Unity
	
	void Start ()
	{
		}
	
	void Update ()
	{
		}

	public void Open()
	{
		this.gameObject.SetActive(true);
		//ポップアップ用黒背景表示
		PopUpManager.Instance.CreatePopUpBG();
	}
	
	public void Close()
	{
		//ポップアップ用黒背景削除
		PopUpManager.Instance.DestroyPopUpBG();

		this.gameObject.SetActive(false);
	}
	
	//コールバック
	public void PushSortDecide()
	{
		SoundManager.Instance.PlaySE(0);
		
		Close();
	}
}

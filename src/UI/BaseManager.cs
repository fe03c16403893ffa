using UnityEngine;

/// <summary>
/// 画面ごとのマネージャの基底( メニューから画面遷移を受ける )
/// </summary>
public class BaseManager : MonoBehaviour
{
	// 画面遷移( 継承先は退場アニメーションを挟んでから遷移する )
	public virtual void ChangeScene(string sceneName)
	{
		GameStateManager.LoadLevel(sceneName);
	}
}

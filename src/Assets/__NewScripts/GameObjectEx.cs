using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObjectの拡張
/// </summary>
public static class GameObjectEx
{
	// 自身と子孫( 非アクティブも含む )のうち、コンポーネントTを持つGameObjectの一覧
	public static List<GameObject> GetAllCommponent<T>(this GameObject obj) where T : Component
	{
		List<GameObject> list = new List<GameObject>();
		foreach (T component in obj.GetComponentsInChildren<T>(true))
		{
			list.Add(component.gameObject);
		}
		return list;
	}
}

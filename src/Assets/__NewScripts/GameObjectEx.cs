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

	// 直下の子( 非アクティブも含む )の一覧
	public static GameObject[] GetChildren(this GameObject obj)
	{
		Transform parent = obj.transform;
		GameObject[] children = new GameObject[parent.childCount];
		for (int i = 0; i < children.Length; i++)
		{
			children[i] = parent.GetChild(i).gameObject;
		}
		return children;
	}

	// 子孫( 非アクティブも含む )のうち、名前がnameのGameObjectの一覧
	public static List<GameObject> AllChildrenWithName(this GameObject obj, string name)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform child in obj.GetComponentsInChildren<Transform>(true))
		{
			if (child != obj.transform && child.name == name)
			{
				list.Add(child.gameObject);
			}
		}
		return list;
	}

	// 直下の子をすべて破棄
	public static void DestroyChildren(this GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		foreach (GameObject child in obj.GetChildren())
		{
			Object.Destroy(child);
		}
	}
}

/*
 * Builds a GameObject's scene path root first by prepending each parent's name, e.g.
 * Root/Panel/Button; null gives an empty string.
 */
using UnityEngine;

public class Hierarchy
{
	/**
	 * GameObjectを指定して、パスを取ってくる。
	 * @param GameObject 対象に対する特定の
	 *
	 */
	public static string Path(GameObject gameObject)
	{
		// 親を調べながらパスを作る
		string path = string.Empty;
		if (gameObject != null)
		{
			for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
			{	
				path = parent.name + "/" + path;
			}
			path += gameObject.name;
		}
		return path;
	}
}

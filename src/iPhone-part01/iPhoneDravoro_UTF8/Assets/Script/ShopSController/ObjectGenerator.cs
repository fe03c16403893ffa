using UnityEngine;

/// <summary>
/// プレハブ名からオブジェクトを生成する
/// </summary>
public class ObjectGenerator
{
	//プレハブの置き場所( Resources 以下 )
	private const string sc_strPrefabPath = "Prefabs/";

	private static ObjectGenerator g_sharedInstance;

	public static ObjectGenerator SharedInstance
	{
		get
		{
			if (g_sharedInstance == null)
			{
				g_sharedInstance = new ObjectGenerator();
			}
			return g_sharedInstance;
		}
	}

	/// <summary>
	/// プレハブを読み込んで生成する
	/// parent が null ならルートに、あれば parent の子として原点に置く
	/// </summary>
	public GameObject InstantiatePrefab(GameObject parent, string prefabName)
	{
		GameObject prefab = Resources.Load(sc_strPrefabPath + prefabName) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("ObjectGenerator : " + prefabName + " が見つかりません");
			return null;
		}

		GameObject obj;
		if (parent == null)
		{
			obj = (GameObject)Object.Instantiate(prefab);
		}
		else
		{
			obj = NGUITools.AddChild(parent, prefab);
		}
		obj.name = prefabName;
		return obj;
	}
}

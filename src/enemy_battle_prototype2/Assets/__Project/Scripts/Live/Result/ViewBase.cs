using UnityEngine;

/// <summary>
/// 画面パーツ( プレハブ )の基底クラス
/// 子オブジェクトのコンポーネントを名前で取得する
/// </summary>
public class ViewBase : MonoBehaviour
{
	private bool m_isEnableButton = true;

	/// <summary>
	/// 子のボタンを押せるかどうか( 閉じるアニメーション中などに切る )
	/// </summary>
	public bool IsEnableButton
	{
		get { return m_isEnableButton; }
		set
		{
			m_isEnableButton = value;
			foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
			{
				button.isEnabled = value;
			}
		}
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public virtual void Dispose()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// 子孫( 非アクティブも含む )から名前でオブジェクトを探し、コンポーネントTを取得する
	/// "親/子" の形で途中の親も指定できる
	/// </summary>
	public T GetScript<T>(string name) where T : Component
	{
		Transform child = FindChildByName(name);
		if (child == null)
		{
			Debug.LogWarning("GetScript : " + name + " が見つかりません( " + gameObject.name + " )");
			return null;
		}
		return child.GetComponent<T>();
	}

	// 名前( パス )で子孫を探す
	private Transform FindChildByName(string name)
	{
		Transform child = transform.Find(name);
		if (child == null)
		{
			string[] path = name.Split('/');
			foreach (Transform t in GetComponentsInChildren<Transform>(true))
			{
				if (IsMatchPath(t, path))
				{
					child = t;
					break;
				}
			}
		}
		return child;
	}

	// tが "親/子" の末尾から一致するか
	private bool IsMatchPath(Transform t, string[] path)
	{
		Transform current = t;
		for (int i = path.Length - 1; i >= 0; i--)
		{
			if (current == null || current == transform || current.name != path[i])
			{
				return false;
			}
			current = current.parent;
		}
		return true;
	}
}

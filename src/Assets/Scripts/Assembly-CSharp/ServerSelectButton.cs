/*
 * Shows one server entry parsed from a comma-separated line, and reports the entry's API and asset
 * URLs to the ServerSelectManager when it is chosen.
 */
using UnityEngine;

public class ServerSelectButton : MonoBehaviour
{
	public UILabel m_sLabel;

	public UILabel m_sAPILabel;

	public UILabel m_sAssetLabel;

	public UISprite m_sSelectIcon;

	private string m_sAPIURL;

	private string m_sAssetURL;

	private string m_sAlias;

	public string APIURL
	{
		get
		{
			return m_sAPIURL;
		}
	}

	public string AssetURL
	{
		get
		{
			return m_sAssetURL;
		}
	}

	private string GetParam(string[] list, string key)
	{
		for (int i = 0; i < list.Length; i++)
		{
			if (list[i].IndexOf(key) == 0)
			{
				string result = list[i].Replace(key + "=", string.Empty);
				return result;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Each entry line is parsed on its own, and the selection mark starts hidden.
	/// </summary>
	public void Init(string param)
	{
		string[] list = param.Split(',');
		m_sAlias = GetParam(list, "alias");
		m_sAPIURL = GetParam(list, "api");
		m_sAssetURL = GetParam(list, "asset");
		m_sLabel.text = m_sAlias;
		m_sAPILabel.text = m_sAPIURL;
		m_sAssetLabel.text = m_sAssetURL;
		m_sSelectIcon.gameObject.SetActive(false);
	}

	public void Select()
	{
		m_sSelectIcon.gameObject.SetActive(true);
	}

	/// <summary>
	/// Does nothing if no ServerSelectManager exists in the scene.
	/// </summary>
	public void OnDecide()
	{
		ServerSelectManager serverSelectManager = Object.FindObjectOfType<ServerSelectManager>();
		if ((bool)serverSelectManager)
		{
			serverSelectManager.Decide(m_sAPIURL, m_sAssetURL);
		}
	}
}

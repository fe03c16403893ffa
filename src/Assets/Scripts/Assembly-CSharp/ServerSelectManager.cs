/*
 * Downloads a server list through SplashLoader and builds one ServerSelectButton per line, marking
 * the entry that matches the saved API and asset paths. When an entry is chosen, it saves those
 * paths and an optional numeric id to PlayerPrefs, then reloads the Splash scene. Update passes
 * once through the request and wait steps and then stays in done or error, and neither end step
 * retries.
 */
using UnityEngine;

[RequireComponent(typeof(SplashLoader))]
public class ServerSelectManager : MonoBehaviour
{
	private enum EStep
	{
		eREQUEST = 0,
		eWAIT = 1,
		eERROR = 2,
		eDONE = 3
	}

	public GameObject m_goPlateTemplate;

	public UIGrid m_sGrid;

	public ScrollReseter m_sReseter;

	public UILabel m_sAOLID;

	public string m_sListURL = string.Empty;

	private SplashLoader m_sLoader;

	private SplashRequest m_sRequest;

	private EStep m_eStep;

	private void Start()
	{
		// Only a positive stored id is shown. The -1 default leaves the field as it is.
		int aolId = PlayerPrefs.GetInt("aolId", -1);
		if (0 < aolId)
		{
			m_sAOLID.text = aolId.ToString();
		}
		m_eStep = EStep.eREQUEST;
		m_sLoader = GetComponent<SplashLoader>();
	}

	private void Update()
	{
		switch (m_eStep)
		{
		case EStep.eREQUEST:
		{
			// An empty list path goes straight to the error step without sending a request.
			string path = GameDefine.sc_strDebugServerListPath;
			if (string.IsNullOrEmpty(path))
			{
				m_eStep = EStep.eERROR;
				break;
			}
			m_sRequest = new SplashRequest(path);
			m_sLoader.Call(m_sRequest);
			m_eStep = EStep.eWAIT;
			break;
		}
		case EStep.eWAIT:
			if (m_sRequest.isDone)
			{
				// Any non-empty error string counts as a failure.
				if (0 < m_sRequest.error.Length)
				{
					m_eStep = EStep.eERROR;
				}
				else
				{
					InitList();
					m_eStep = EStep.eDONE;
				}
			}
			break;
		case EStep.eERROR:
			break;
		case EStep.eDONE:
			break;
		}
	}

	private void InitList()
	{
		// Lines are split on CRLF only, and empty entries are kept, so a trailing line break adds
		// a button whose fields are all blank.
		string[] array = m_sRequest.ufo.Split(new string[1] { "\r\n" }, System.StringSplitOptions.None);
		GameObject gameObject = null;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject gameObject2 = Object.Instantiate(m_goPlateTemplate) as GameObject;
			gameObject2.transform.parent = m_sGrid.transform;
			gameObject2.SetActive(true);
			gameObject2.transform.localScale = Vector3.one;
			ServerSelectButton component = gameObject2.GetComponent<ServerSelectButton>();
			component.Init(array[i]);
			// An entry is selected only when both saved paths match it. If several entries match,
			// the last one is the one scrolled to.
			if (PlayerPrefs.GetString("DBG_APIPATH", string.Empty).CompareTo(component.APIURL) == 0 && PlayerPrefs.GetString("DBG_ASSETPATH", string.Empty).CompareTo(component.AssetURL) == 0)
			{
				gameObject = gameObject2;
				component.Select();
			}
		}
		// Reposition runs before the selected item's local position is read, so the scroll target
		// matches its slot in the grid.
		m_sGrid.Reposition();
		if (null != gameObject)
		{
			m_sReseter.SetScrollPosition(gameObject.transform.localPosition);
		}
	}

	public void OnDeleteAOLID()
	{
		m_sAOLID.text = string.Empty;
	}

	public void Decide(string apiURL, string assetURL)
	{
		int result = 0;
		// Accepts an empty id, which deletes the saved key, or text that parses as an int. Any
		// other text makes the press do nothing, so "12a" is ignored.
		if (string.IsNullOrEmpty(m_sAOLID.text) || int.TryParse(m_sAOLID.text, out result))
		{
			if (string.IsNullOrEmpty(m_sAOLID.text))
			{
				PlayerPrefs.DeleteKey("aolId");
			}
			else
			{
				PlayerPrefs.SetInt("aolId", result);
			}
			// The API and asset paths take effect for this run and are also saved, so that the
			// list marks them next time.
			GameDefine.sc_strServerPath_Master = string.Empty;
			GameDefine.sc_strServerPath_API = apiURL;
			GameDefine.sc_strServerPath_Assets = assetURL;
			PlayerPrefs.SetString("DBG_APIPATH", apiURL);
			PlayerPrefs.SetString("DBG_ASSETPATH", assetURL);
			Application.LoadLevel("Splash");
		}
	}
}

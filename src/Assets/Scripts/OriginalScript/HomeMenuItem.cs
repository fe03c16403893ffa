/*
 * Places a character photo on a horizontally scrolled home menu and scales it by its distance from
 * the centre. Start caches the scroll view's and the item's starting positions, and each Update
 * compares them with the scroll view's current x to get the offset. The offset raises and shrinks
 * the photo and hides it when it is far out. When the item reaches the centre, it loads its name
 * texture and passes its name id to HomeMenuManager.
 */
using UnityEngine;

public class HomeMenuItem : MonoBehaviour 
{
	// Scrollのobjectを取る。
	public GameObject m_scrollGameObject;

	// 各要素の座標
	public Vector3 m_defaultScrollPosition; // scroll
	public Vector3 m_defaultPosition; // self
	public float m_posy;
	public int m_level;

	[SerializeField]
	float m_heightPow = 100; // 一個先に行くと高さを
	[SerializeField]
	float m_sizePow = 0.2f; // 一個先に行くと大きさを
	float m_gridSize = 200; // WrapContentのタイルの大きさ。
	float m_drawRangeMin = -1f; // 表示しない領域　マイナス
	float m_drawRangeMax = 5f; //　表示しない領域　中央から
	public GameObject m_CharaLv1;
	GameObject m_dispChara;
	bool m_changeMyName = false;
	public int m_nameId = 0;

	void Start()
	{
		m_dispChara = transform.Find("photo").gameObject;
		m_dispChara.SetActive(true);

        m_scrollGameObject = GameObject.Find("Scroll View");

        m_defaultScrollPosition = m_scrollGameObject.transform.localPosition;
		// The item's offset is measured from the starting position of its grandparent.
		m_defaultPosition = transform.parent.transform.parent.transform.localPosition;
	}

	void Update()
	{
		//-------------------------
		// 自分の中央から見て何座標か？を算出
		//-------------------------

		// 各座標を求める
		m_posy = m_defaultPosition.x - (m_defaultScrollPosition.x - m_scrollGameObject.transform.localPosition.x);

		// UIの描画
		m_dispChara.transform.localPosition = new Vector3(0,Mathf.Max(m_heightPow * m_posy / m_gridSize, 0), 0);
		// For example, an offset of 400 is 2 tiles, which gives y 200, width 480 and height 748.
		m_dispChara.GetComponent<UITexture>().width = (int)Mathf.Min(800f * (1 - m_sizePow * m_posy / m_gridSize), 800f);
		m_dispChara.GetComponent<UITexture>().height = (int)Mathf.Min(1248f * (1 - m_sizePow * m_posy / m_gridSize), 1248f);
		// 範囲外の描画をしない
		if (m_posy / m_gridSize < m_drawRangeMin || m_posy / m_gridSize >= m_drawRangeMax)
		{
			m_dispChara.GetComponent<UITexture>().enabled = false;
		}
		else
		{
			m_dispChara.GetComponent<UITexture>().enabled = true;
		}

		if (m_posy / m_gridSize < 0.5f && m_posy / m_gridSize > -0.5f)
		{
			// The flag makes this run once each time the item enters the band within half a tile
			// of centre; it resets when the item leaves.
			if (!m_changeMyName)
			{
				m_changeMyName = true;
				Texture2D tmp = Resources.Load("UI/Name/home_menber_name_" + m_nameId.ToString("D3")) as Texture2D;
				GameObject.Find("member001_name_00").GetComponent<UITexture>().mainTexture = tmp;
                GameObject.Find("HomeMenuManager").GetComponent<HomeMenuManager>().SetNameId(m_nameId);
                GameObject.Find("HomeMenuManager").GetComponent<HomeMenuManager>().Change2NotProfile();
            }
		}
		else
		{
			m_changeMyName = false;
		}
	}

	void OnClick()
	{
	}

	public float GetMyPosition()
	{
		return m_posy / m_gridSize;
	}
}

/*
 * Shows the janken entry window. SetParam fills the win counts, stone cost, id and banner url.
 * Update then shows either the current and remaining stones or the shortage text each frame,
 * depending on whether the player has enough stones. The button handlers forward the stored id to
 * the GachaPageManager given by SetParentManager, so both calls have to happen before a button is
 * pressed.
 */
using UnityEngine;

public class JankenSelnezaWindow : MonoBehaviour
{
	public GameObject m_nowIshiNumText;

	public GameObject m_nextIshiNumText;

	public GameObject m_RenzokuWinNumText;

	public GameObject m_RuikeiWinNumText;

	public GameObject m_isiPanel;

	public GameObject m_husokuText;

	public UISprite m_jankenStoneSprite;

	public UITexture m_bannerObject;

	/// <summary>
	/// Defaults to 5 until SetParam supplies the cost.
	/// </summary>
	private int m_useStoneNum = 5;

	private GachaPageManager m_parentManager;

	private int m_jankenId;

	private string m_bannerUrl;

	private void Start()
	{
	}

	private void Update()
	{
		if (GameStateManager.g_stoneNum >= this.m_useStoneNum)
		{
			this.m_husokuText.SetActive(false);
			this.m_isiPanel.SetActive(true);
			// With 12 stones and a cost of 5 the labels read 12 and 7; "#,0" adds thousands
			// separators.
			this.m_nowIshiNumText.GetComponent<UILabel>().text = GameStateManager.g_stoneNum.ToString("#,0");
			this.m_nextIshiNumText.GetComponent<UILabel>().text = (GameStateManager.g_stoneNum - this.m_useStoneNum).ToString("#,0");
		}
		else
		{
			this.m_husokuText.SetActive(true);
			this.m_isiPanel.SetActive(false);
		}
	}

	public void SetParam(int ruike, int renzoku, int stone, int jankenId, string bannerUrl)
	{
		this.m_RuikeiWinNumText.GetComponent<UILabel>().text = ruike.ToString("#,0");
		this.m_RenzokuWinNumText.GetComponent<UILabel>().text = renzoku.ToString("#,0");
		this.m_useStoneNum = stone;
		// The cost is appended directly to the sprite name, so a cost of 3 selects
		// selneza_top_num03.
		this.m_jankenStoneSprite.spriteName = "selneza_top_num0" + stone.ToString();
		this.m_jankenId = jankenId;
		this.m_bannerUrl = bannerUrl;
	}

	public void SetParentManager(GachaPageManager parent)
	{
		this.m_parentManager = parent;
	}

	private void PushGacha()
	{
		this.m_parentManager.PushGacha(this.m_jankenId);
	}

	private void PushBanner()
	{
		this.m_parentManager.PushBanner(this.m_jankenId, this.m_bannerUrl);
	}
}

/*
 * Runs a per-frame state machine over the static m_popUpStep that reacts to the answer
 * PopUpManager leaves in m_returnData. In the continue state, a yes with stones left sends a
 * continue request; a yes without stones offers the shop; a no ends the live through the LiveEnd
 * flags. The shop path instantiates m_shopObject, waits for it to deactivate itself, then shows
 * the continue prompt again only if the stone count rose. When the continue request finishes,
 * mental is refilled, the countdown and sound restart, and the LiveEnd flags are cleared.
 */
using UnityEngine;

public class LivePopupControl : MonoBehaviour
{
	public enum POPUP_TYPE
	{
		e_NONE,
		e_CONTINUE,
		e_SHOP,
		e_SHOP_WAIT,
		e_CONTINUE_NETWORK,
		e_RULE,				// ルールポップアップ表示中
	}

	public GameObject m_shopObject;
	public GameObject m_countDownObject;
	private GameObject m_shopObjectInstance;


	/// <summary>
	/// Static so MentalControl and OptionButton can read it; Awake and Start both reset it to
	/// e_NONE, and Update acts only in the four states it tests, so e_NONE and e_RULE do nothing
	/// here.
	/// </summary>
	static public POPUP_TYPE m_popUpStep = 0;

	private SoundControl m_soundData;

	/// <summary>
	/// Stone count taken when the shop opens and compared once the shop closes, to decide between
	/// the continue prompt and ending the live.
	/// </summary>
	private int m_prevOtoishi;


	// Use this for initialization
	void Awake()
	{
		m_popUpStep = POPUP_TYPE.e_NONE;

		// The countdown stays hidden until the continue request completes in the
		// e_CONTINUE_NETWORK state.
		m_countDownObject.SetActive(false);

		m_shopObjectInstance = null;

	}

	// Use this for initialization
	void Start()
	{
		// Needs an object tagged sound_parent with a SoundControl; if none exists,
		// FindGameObjectWithTag returns null and this line throws.
		m_soundData = GameObject.FindGameObjectWithTag("sound_parent").GetComponent<SoundControl>();

		m_popUpStep = POPUP_TYPE.e_NONE;
	}

	// Update is called once per frame
	void Update()
	{
		if(m_popUpStep == POPUP_TYPE.e_CONTINUE)
		{
			// A shop instance that has deactivated itself is destroyed here and the prompt text is
			// rebuilt from the current stone count.
			if(m_shopObjectInstance != null && m_shopObjectInstance.activeSelf == false)
			{
				GameObject.Destroy(m_shopObjectInstance);
				m_shopObjectInstance = null;

				//おてぃ石の数表記を変える
				if(GameStateManager.g_stoneNum <= 0)	//おてぃ石が足りない
				{
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 480));
				}
				else
				{
					PopUpManager.Instance.ChangeLabel(
						SystemGlobalText.Instance.GetText(0, 86) + "\n" +
						string.Format(SystemGlobalText.Instance.GetText(0, 276), GameStateManager.g_stoneNum, GameStateManager.g_stoneNum - 1));
				}
			}


			// Only 1 (yes) and 0 (no) change state; any other value leaves the prompt waiting, and
			// the check repeats next frame.
			if(PopUpManager.Instance.m_returnData == 1)
			{
				// 押されたのがYES

				if(0 < GameStateManager.g_stoneNum)
				{
					Continue_NW_Manager.GetInst().RequestContinue();
					m_popUpStep = POPUP_TYPE.e_CONTINUE_NETWORK;
					// Resetting to -1 keeps the same yes from being read again in a later state.
					PopUpManager.Instance.m_returnData = -1;
				}
				else
				{
					//おてぃ石が足りない
					PopUpManager.Instance.Create(0);
					// The new popup's answer is read in e_SHOP: yes opens the shop, no returns to
					// this continue prompt.
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 278));
					m_popUpStep = POPUP_TYPE.e_SHOP;
				}
			}
			else if(PopUpManager.Instance.m_returnData == 0)
			{
				// 押されたのがNO
				m_popUpStep = POPUP_TYPE.e_NONE;
				LiveEnd.m_endFlag = true;
				LiveEnd.m_reslutFlag = false;

			}
		}
		else if(m_popUpStep == POPUP_TYPE.e_SHOP)
		{
			if(PopUpManager.Instance.m_returnData == 1)
			{
				// 押されたのがYES

				m_shopObjectInstance = (GameObject)Instantiate(m_shopObject);
				m_prevOtoishi = GameStateManager.g_stoneNum;
				m_popUpStep = POPUP_TYPE.e_SHOP_WAIT;
			}
			else if(PopUpManager.Instance.m_returnData == 0)
			{
				// 押されたのがNO

				PopUpManager.Instance.Create(0);
				if(GameStateManager.g_stoneNum <= 0)	//おてぃ石が足りない
				{
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 480));
				}
				else
				{
					PopUpManager.Instance.ChangeLabel(
						SystemGlobalText.Instance.GetText(0, 86) + "\n" +
						string.Format(SystemGlobalText.Instance.GetText(0, 276), GameStateManager.g_stoneNum, GameStateManager.g_stoneNum - 1));
				}
				m_popUpStep = POPUP_TYPE.e_CONTINUE;
			}
		}
		else if(m_popUpStep == POPUP_TYPE.e_SHOP_WAIT)
		{
			// The shop instance is used without a null check, which holds because e_SHOP always
			// assigns it just before switching here.
			if(m_shopObjectInstance.activeSelf == false)
			{
				GameObject.Destroy(m_shopObjectInstance);
				m_shopObjectInstance = null;
			}

			if(m_shopObjectInstance == null)
			{
				// おてぃ石が追加されてたらコンティニュー画面に遷移。されてなかったらゲームオーバー画面へ
				if(m_prevOtoishi < GameStateManager.g_stoneNum)
				{
					PopUpManager.Instance.Create(0);
					if(GameStateManager.g_stoneNum <= 0)	//おてぃ石が足りない
					{
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 480));
					}
					else
					{
						PopUpManager.Instance.ChangeLabel(
							SystemGlobalText.Instance.GetText(0, 86) + "\n" +
							string.Format(SystemGlobalText.Instance.GetText(0, 276), GameStateManager.g_stoneNum, GameStateManager.g_stoneNum - 1));
					}
					m_popUpStep = POPUP_TYPE.e_CONTINUE;
				}
				else
				{
					m_popUpStep = POPUP_TYPE.e_NONE;
					LiveEnd.m_endFlag = true;
					LiveEnd.m_reslutFlag = false;
				}
			}
		}

		else if(m_popUpStep == POPUP_TYPE.e_CONTINUE_NETWORK)
		{
			// Polls once per frame until the request reports that access has ended.
			if(Continue_NW_Manager.GetInst().IsAccessEnd() == false)
				return;

			m_popUpStep = POPUP_TYPE.e_NONE;
			// MentalControl reads this flag on its next Update and refills m_mental to its
			// maximum.
			MentalControl.m_mentalMaxFlag = true;
			m_countDownObject.SetActive(true);
			m_countDownObject.GetComponent<CountDownControl>().SetKillTime();
			LiveEnd.m_endFlag = false;
			LiveEnd.m_reslutFlag = false;
			LiveEnd.m_endRunFlag = false;
			LiveEnd.m_loseFlag = false;
			m_soundData.Play();
		}
	}
}

//============================================================
/// <summary>
/// ショップ管理
/// </summary>
//============================================================
using UnityEngine;
using CriMana;

public class ShopManager : BaseManager
{
	//	変数
	private ePageStep m_step = ePageStep.eWait;
	/// <summary>
	/// Must carry a GoldShopMenu component; ChangeScene closes it and Update waits for the object
	/// to become inactive.
	/// </summary>
	public GameObject m_shopObjectInstance;
	public GameObject m_commonObj;
	/// <summary>
	/// Every AnimationController here must report its out animation ended before the scene changes;
	/// with an empty array only the shop object is waited on.
	/// </summary>
	public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;
	
	public GameObject[] m_ActiveOff;	//	ローディング開始時に切る用

	//	ステップ
	private enum ePageStep
	{
		/// <summary>
		/// eWait accepts ChangeScene requests; eOUT_ANIMATION_WAIT ignores them while the exit is
		/// running.
		/// </summary>
		eWait = 0,

		eOUT_ANIMATION_WAIT,
	}

	//	関数
	//============================================================
	/// <summary>
	/// マネージャー開始
	/// </summary>
	//============================================================
	void Start()
	{
		// Objects listed in m_ActiveOff are hidden when the manager starts.
		for (int i = 0; i < m_ActiveOff.Length; i++)
		{
			m_ActiveOff[i].SetActive(false);
		}
		m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);
	}

	//============================================================
	/// <summary>
	/// マネージャー更新
	/// </summary>
	//============================================================
	void Update()
	{
		switch (m_step)
		{
		case ePageStep.eOUT_ANIMATION_WAIT:
			bool isAnimEnd = true;
			foreach (GameObject m_outAnimObject in m_outAnimObjects)
			{
				if (!m_outAnimObject.GetComponent<AnimationController>().IsAnimationEnd())
				{
					isAnimEnd = false;
					break;
				}
			}

			// Both conditions are needed: all out animations finished and the shop object no
			// longer active.
			if (isAnimEnd && !m_shopObjectInstance.activeSelf)
			{
				GameStateManager.LoadLevel(m_nextSceneName, false);
			}
			break;
		}
	}

	//============================================================
	/// <summary>
	/// シーン変更
	/// </summary>
	/// <param name="sceneName">シーン名</param>
	//============================================================
	public override void ChangeScene(string sceneName)
	{
		// A request is taken only while idle and when GoldShopMenu reports it can close; otherwise
		// the call is dropped, not queued.
		if (m_step == ePageStep.eWait &&
			m_shopObjectInstance.GetComponent<GoldShopMenu>().IsCanClose())
		{
			m_nextSceneName = sceneName;
			foreach (GameObject m_outAnimObject in m_outAnimObjects)
			{
				m_outAnimObject.GetComponent<AnimationController>().PlayOutAnimation();
			}
			
			m_shopObjectInstance.GetComponent<GoldShopMenu>().Close();
			
			// Switching the step makes later ChangeScene calls do nothing and starts the wait in
			// Update.
			m_step = ePageStep.eOUT_ANIMATION_WAIT;
		}
	}

	//============================================================
	/// <summary>
	/// 戻るボタンを押した時の処理
	/// </summary>
	//============================================================
	void PressReturn()
	{
		// The return button leaves toward other_menu through the same animated exit.
		ChangeScene("other_menu");
	}
}

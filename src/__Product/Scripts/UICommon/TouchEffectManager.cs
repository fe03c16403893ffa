/*
 * Spawns a touch effect prefab where a press begins, except in excluded scenes where the effect
 * root is hidden. Screen input from InputManager is converted to world space through the 2D
 * camera. The effect is parented under the panel and handed this manager through SetEffectManager.
 * m_createNum caps live effects at m_limitNum. DestroyedEffect lowers that count, and Clear calls
 * it for each child it destroys.
 */
using UnityEngine;

/**
 * タッチ位置にエフェクトを出すマネージャー
 */
public class TouchEffectManager : MonoBehaviour 
{
	public GameObject m_effectPrefabs;

	public GameObject m_parentPanel;

	public InputManager m_inputManager;

	public GameObject m_effectRoot;

	private bool m_inputDown;
	private bool m_prevDown;

	private Vector2 m_inputPos; //入力座標用

	public Camera m_2dCamera;

	private bool m_enable;


	/// <summary>
	/// Live effect count. It is raised on spawn and lowered by DestroyedEffect, never below 0.
	/// </summary>
	private int m_createNum = 0;

	// 同時に５個までに制限する
	private int m_limitNum = 5;


	//インスタンス呼び出し
	protected static TouchEffectManager instance;

	//Instance化
	public static TouchEffectManager Instance
	{
		get {
				if(instance == null)
				{
					instance = (TouchEffectManager)FindObjectOfType(typeof(TouchEffectManager));
					if (instance == null) 
					{
					}
				 }
				 return instance; 
		}
	}

	void Awake()
	{
		DontDestroyOnLoad (this.gameObject);

		// The effect root is kept across scene loads too, so it can be hidden or shown from any
		// scene.
		DontDestroyOnLoad (m_effectRoot);
	}

	// エフェクトタッチ管理を更新をするか
	void Start()
	{
		m_enable = true;
	}

	void Update()
	{
		if (!m_enable) return;

		// ライブ画面などでは消す
		if(GameStateManager.g_SceneName == "Live" ||
		   GameStateManager.g_SceneName == "Timing" ||
		   GameStateManager.g_SceneName == "Dummy" ||
		   GameStateManager.g_SceneName == null )
		{
			// In excluded scenes, or when no scene name is set, the root is hidden and input is
			// not read.
			if( m_effectRoot.activeSelf)
			{
				m_effectRoot.SetActive(false);
			}
			return;
		}

		if( !m_effectRoot.activeSelf)
		{
			m_effectRoot.SetActive(true);
		}

		//現在の入力情報を受け取る
		m_inputManager.GetInputData(out m_inputDown, out m_inputPos);
		
		//入力座標を変換
		m_inputPos = m_2dCamera.ScreenToWorldPoint(m_inputPos);
		//入力があったときのみ…
		if(m_inputDown && !m_prevDown && m_createNum < m_limitNum)
		{
			// Spawns only on the frame a press starts. A held press gives one effect, and a sixth
			// concurrent press is ignored.
			m_createNum++;

			//エフェクトオブジェクト生成
			GameObject effct = Instantiate(m_effectPrefabs) as GameObject;
			effct.transform.parent = m_parentPanel.transform;
			//エフェクトの座標を入力座標に合わせる
			effct.transform.position = m_inputPos;

			//エフェクトオブジェクトの大きさを初期化
			effct.transform.localScale = Vector3.one;

			//自動削除スクリプトにこのマネージャーを渡す
			effct.GetComponent<ParticleAutoDelete>().SetEffectManager(this.gameObject.GetComponent<TouchEffectManager>());
		}
		
		// Remembers this frame's state so the next frame can detect a new press.
		m_prevDown = m_inputDown;
	}

	//エフェクト生成の有効・無効を切り替える
	public void SetEnable(bool enable)
	{
		m_enable = enable;
	}

	public void DestroyedEffect()
	{
		// Decrementing stops at zero, so extra calls cannot make the count negative.
		if(m_createNum > 0)
		{
			m_createNum--;
		}
		else
		{
			m_createNum = 0;
		}
	}


	//エフェクトオブジェクトの子オブジェクトを削除
	public void Clear()
	{
		// Destroys every effect under the panel and lowers the count once for each.
		foreach(Transform child in m_parentPanel.transform)
		{
			Destroy(child.gameObject);
			this.DestroyedEffect();
		}
	}
}

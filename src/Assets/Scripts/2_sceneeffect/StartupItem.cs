using UnityEngine;

/// <summary>
/// お気に入りメンバー選び( StartUp )のメンバーのアイテム: タップで PushStartupItem、長押しで LongPushStartupItem を画面に送る
/// </summary>
public class StartupItem : MonoBehaviour
{
	public GameObject m_choiceObj;			// 選択中の表示

	private GameObject m_manager = null;
	private UnitParameter m_param;
	private UnitParameter m_subParam;
	private bool m_isChoiced = false;
	private bool m_tapFlag = false;
	private float m_lastTap = 0.0f;
	private float m_longTapDuration = 1.0f;

	void Update ()
	{
		if (m_tapFlag && Time.realtimeSinceStartup - m_lastTap > m_longTapDuration)
		{
			m_tapFlag = false;
			m_manager.SendMessage("LongPushStartupItem", gameObject);
		}
	}

	//タップを検出
	public void OnPress(bool isDown)
	{
		if (isDown)
		{
			m_tapFlag = true;
			m_lastTap = Time.realtimeSinceStartup;
		}
		else if (m_tapFlag)
		{
			m_tapFlag = false;
			m_manager.SendMessage("PushStartupItem", gameObject);
		}
	}

	//ドラッグを検出( 長押し取消距離以上指が移動したら長押しを解除する。スクロールはリスト( panel )が受ける )
	public void OnDrag(Vector2 delta)
	{
		if (m_tapFlag && delta.sqrMagnitude > GameStateManager.g_longTapCancelDistance)
		{
			m_lastTap = Time.realtimeSinceStartup;
			m_tapFlag = false;
		}
	}

	public void SetParam(GameObject manager, UnitParameter param, UnitParameter subParam, UIDraggablePanel panel)
	{
		m_manager = manager;
		m_param = param;
		m_subParam = subParam;
	}

	public UnitParameter GetParam()
	{
		return m_param;
	}

	public UnitParameter GetSubParam()
	{
		return m_subParam;
	}

	public bool IsChoiced()
	{
		return m_isChoiced;
	}

	public void SetChoice(bool isChoice)
	{
		m_isChoiced = isChoice;
		m_choiceObj.SetActive(isChoice);
	}
}

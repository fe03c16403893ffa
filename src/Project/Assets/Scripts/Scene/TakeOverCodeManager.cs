using UnityEngine;

/// <summary>
/// 引き継ぎコード発行画面( takeover_code ): 別の端末で入力する引き継ぎコードを発行して AOL ID と有効期限とともに表示し、
/// タイトルに戻る
/// </summary>
public class TakeOverCodeManager : MonoBehaviour
{
	public UILabel m_aolIdLabel;
	public UILabel m_codeLabel;
	public UILabel m_limitLabel;

	private bool m_isWaitPublish;

	void Start()
	{
		InitialInput_NW_Manager.GetInst().PublishTakeOverCodeAPI();
		m_isWaitPublish = true;
	}

	void Update()
	{
		if (m_isWaitPublish && InitialInput_NW_Manager.GetInst().IsAccessEnd())
		{
			m_isWaitPublish = false;
			m_aolIdLabel.text = GameStateManager.GetAolId().ToString();
			m_codeLabel.text = InitialInput_NW_Manager.GetInst().GetTakeOverCode();
			m_limitLabel.text = InitialInput_NW_Manager.GetInst().GetTakeOverLimit();
		}
	}

	//戻るボタン
	private void PushBack()
	{
		SoundManager.Instance.PlaySE(EnSE.Cancel);
		GameStateManager.LoadLevel("Title");
	}
}

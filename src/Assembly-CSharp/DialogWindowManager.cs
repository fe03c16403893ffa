using UnityEngine;

/// <summary>
/// APIから返ってきたダイアログ( ThemeItemData )の一覧を順番に表示する
/// ミッション・アイテム・キャラ・写真・背景はミッションクリアウィンドウ、バッジはバッジクリアウィンドウ、
/// サーバーメッセージ・特殊レッスンはポップアップで表示する
/// </summary>
public class DialogWindowManager : MonoBehaviour
{
	public GameObject m_missionClearWindow;		// ミッションクリアウィンドウ
	public GameObject m_badgeClearWindow;		// バッジクリアウィンドウ

	private enum STEP
	{
		eNONE,
		ePOPUP,			// 次のダイアログを表示
		ePOPUP_WAIT,	// ダイアログが閉じられるのを待つ
		eEND,
	}

	private STEP m_step = STEP.eNONE;
	private ThemeItemData[] m_dialogList;		// 表示するダイアログ一覧
	private int m_dialogElement;				// 表示中のダイアログ

	/// <summary>
	/// 表示するダイアログ一覧を設定して表示を始める
	/// </summary>
	public void SetList(ThemeItemData[] dialogList)
	{
		m_dialogList = dialogList;
		m_dialogElement = 0;
		if (m_dialogList == null || m_dialogList.Length <= 0)
		{
			m_step = STEP.eEND;
			return;
		}
		gameObject.SetActive(true);
		m_step = STEP.ePOPUP;
	}

	/// <summary>
	/// 全てのダイアログを表示し終えたか
	/// </summary>
	public bool IsEnd()
	{
		return m_step == STEP.eEND || m_step == STEP.eNONE;
	}

	void Update()
	{
		switch (m_step)
		{
			case STEP.ePOPUP:
				if (CreatePopup(m_dialogList[m_dialogElement]))
				{
					m_step = STEP.ePOPUP_WAIT;
				}
				else
				{
					// 表示できないものは飛ばす
					NextDialog();
				}
				break;

			case STEP.ePOPUP_WAIT:
				if (IsPopupEnd(m_dialogList[m_dialogElement]))
				{
					NextDialog();
				}
				break;

			default:
				break;
		}
	}

	// 次のダイアログへ
	private void NextDialog()
	{
		m_dialogElement++;
		if (m_dialogList.Length <= m_dialogElement)
		{
			m_step = STEP.eEND;
		}
		else
		{
			m_step = STEP.ePOPUP;
		}
	}

	// ダイアログの表示( 表示できない種別ならfalse )
	private bool CreatePopup(ThemeItemData itemData)
	{
		switch (itemData.type)
		{
			case E_ITEMTYPE.e_MISSON:
			case E_ITEMTYPE.e_ITEM:
			case E_ITEMTYPE.e_CHARA:
				if (m_missionClearWindow == null) return false;
				m_missionClearWindow.GetComponent<MissionClearWindow>().CreatePopup(itemData);
				return true;

			case E_ITEMTYPE.e_PHOTO:
				if (m_missionClearWindow == null) return false;
				m_missionClearWindow.GetComponent<MissionClearWindow>().CreatePopupPHOTO(itemData);
				return true;

			case E_ITEMTYPE.e_BACKGROUND:
				if (m_missionClearWindow == null) return false;
				m_missionClearWindow.GetComponent<MissionClearWindow>().CreatePopupBackground(itemData);
				return true;

			case E_ITEMTYPE.e_BADGE:
				if (m_badgeClearWindow == null) return false;
				m_badgeClearWindow.GetComponent<BadgeClearWindow>().CreatePopup(itemData);
				return true;

			case E_ITEMTYPE.e_SERVER:
			case E_ITEMTYPE.e_SKILLLESSON:
				// サーバーメッセージ・特殊レッスン回数追加はポップアップで表示
				PopUpManager.Instance.Create(0, -1, false);
				PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
				PopUpManager.Instance.ChangeLabel(itemData.text);
				return true;

			default:
				return false;
		}
	}

	// 表示中のダイアログが閉じられたか
	private bool IsPopupEnd(ThemeItemData itemData)
	{
		switch (itemData.type)
		{
			case E_ITEMTYPE.e_MISSON:
			case E_ITEMTYPE.e_ITEM:
			case E_ITEMTYPE.e_CHARA:
			case E_ITEMTYPE.e_PHOTO:
			case E_ITEMTYPE.e_BACKGROUND:
				return m_missionClearWindow.GetComponent<MissionClearWindow>().IsEnd();

			case E_ITEMTYPE.e_BADGE:
				return m_badgeClearWindow.GetComponent<BadgeClearWindow>().IsEnd();

			default:
				return 0 <= PopUpManager.Instance.m_returnData;
		}
	}
}

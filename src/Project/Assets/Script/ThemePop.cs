/*
 * Closes the theme popup from either of its buttons. Both play a sound, turn the theme items'
 * colliders back on through the ThemeManager on m_managerObj (which also hides the backdrop), and
 * deactivate this object.
 */
using UnityEngine;
//お題ポップ

public class ThemePop : ThemeItem {

	//初期化
	void Start () {
	
	}

	//Update
	void Update () {
	
	}

	//ポップのバツボタン
	void PressCloseButton()
	{
		SoundManager.Instance.PlaySE((int)CueInfo.eSE_CUE.eCUE_CANCEL);
		m_managerObj.GetComponent<ThemeManager>().ChangeThemeItemBoxColider(true);
		this.gameObject.SetActive(false);
	}

	//ポップアップボタン(挑戦する)
	void PressButton()
	{
		SoundManager.Instance.PlaySE((int)CueInfo.eSE_CUE.eCUE_OK);
		m_managerObj.GetComponent<ThemeManager>().ChangeThemeItemBoxColider(true);
		this.gameObject.SetActive(false);
	}

}

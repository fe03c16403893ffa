/*
 * Fills one bonus row from a BoxSelnezaBonusInfo: it shows the received marker, picks the
 * background sprite by type, shows either the loop count or the plain count, and loads the icon
 * texture.
 */
using UnityEngine;

public class BoxSelnezaBonusItem : MonoBehaviour
{
	public GameObject m_getIcon;
	public UISprite m_bg;
	public UILabel m_count;
	public UISprite m_countTxt;
	public UITexture m_icon;
	public UILabel m_name;

	public void Init(BoxSelnezaBonusInfo info)
	{
		m_getIcon.gameObject.SetActive(info.receive_flg);
		
		// The sprite suffix is type plus one, padded to two digits. Type 0 gives 01 and type 1
		// gives 02.
		m_bg.spriteName = "bacha_reward_base_" + (info.type + 1).ToString("d2");
		if (info.loopCount > 0)
		{
			m_count.text = info.loopCount.ToString();
			m_countTxt.spriteName = "gacha_loop_txt";
		}
		else if (info.loopCount == 0)
		{
			m_count.text = info.count.ToString();
			m_countTxt.spriteName = "gacha_num_txt";
		}
		
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_icon, info.imagePath, true);
		m_name.text = info.name;
	}
};

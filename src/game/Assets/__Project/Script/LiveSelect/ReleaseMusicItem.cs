/*
 * Fills one release-music list item. It loads the title banner through AttachAssetBundleTexture,
 * shows either the locked or the unlocked group, shows the event marker for type 2, and draws the
 * unlock rank.
 */
using UnityEngine;

public class ReleaseMusicItem : MonoBehaviour
{
	public UITexture m_songName;

	public GameObject m_musicLock;

	public GameObject m_musicUnlock;

	public GameObject m_eventRelease;

	private GameObject m_numberSet;

	public void SetText(ReleaseMusicData releaseMusicData)
	{
		base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_songName, DataBase.GetMusicTitleBanner(releaseMusicData.grouping_id), true);
		if (releaseMusicData.isRelease)
		{
			m_musicLock.SetActive(false);
			m_musicUnlock.SetActive(true);
			// m_numberSet comes from whichever group is shown, so SetUnlockRank needs SetText to
			// run first.
			m_numberSet = m_musicUnlock.transform.FindChild("icon_set/namber_set").gameObject;
		}
		else
		{
			m_musicLock.SetActive(true);
			m_musicUnlock.SetActive(false);
			m_numberSet = m_musicLock.transform.FindChild("icon_set/namber_set").gameObject;
		}
		m_eventRelease.SetActive(releaseMusicData.type == 2);
		SetUnlockRank(releaseMusicData.unlockRank);
	}

	/// <summary>
	/// Shows only the "&lt;n&gt;_digit" child whose range n to 10n-1 holds the rank. Each
	/// "sprite_p" child in it takes the p-th digit from the right. For example, rank 42 activates
	/// "10_digit", where sprite_1 shows 2 and sprite_2 shows 4; the other digit sets are hidden.
	/// </summary>
	public void SetUnlockRank(int rank)
	{
		GameObject[] children = m_numberSet.GetChildren();
		foreach (GameObject digitSet in children)
		{
			if (!(digitSet.name.IndexOf("_digit") == -1))
			{
				string name = digitSet.name;
				int digit = int.Parse(name.Replace("_digit", string.Empty));
				if (rank >= digit && rank < digit * 10)
				{
					digitSet.SetActive(true);
					string text = rank.ToString();
					GameObject[] children2 = digitSet.GetChildren();
					foreach (GameObject sprite in children2)
					{
						if (sprite.name.IndexOf("sprite_") != -1)
						{
							int place = int.Parse(sprite.name.Replace("sprite_", string.Empty));
							string spriteName = "music_lock_num_" + text[text.Length - place];
							sprite.GetComponent<UISprite>().spriteName = spriteName;
						}
					}
				}
				else
				{
					digitSet.SetActive(false);
				}
			}
		}
	}
}

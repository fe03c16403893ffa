/*
 * Fills a stage detail panel from STAGE_DATA: five reward icons with their masks and heart counts,
 * the pot member icon, the titles, rank, live points, level and background. Tapping an icon opens
 * the detail popup with that icon's parameters. Closing the panel plays a sound, reactivates
 * m_returnObj and hides this panel.
 */
using UnityEngine;

public class StageDetail : MonoBehaviour
{
	public GameObject m_returnObj;

	public GameObject[] m_rewardData;

	public GameObject[] m_rewardMaskData;

	public GameObject m_potData;

	public GameObject m_popupObj;

	public GameObject m_playSongTitleObj;

	public GameObject m_playStageTitleObj;

	public GameObject m_playStageRankObj;

	public GameObject m_playStageLpObj;

	public GameObject m_playStageLvObj;

	public GameObject m_playStageBgObj;

	public GameObject[] m_getHeartList;

	public GameObject m_skipObject;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Init(STAGE_DATA data, int LpMagnification = 1)
	{
		m_skipObject.SetActive(data.isSkipAble == 1);
		// Exactly five reward slots are read, so rewardDataList, heartRnadList, m_rewardData,
		// m_rewardMaskData and m_getHeartList each need at least five entries.
		for (int i = 0; i < 5; i++)
		{
			// Writes the rank (the slot index plus one) and the got flag into the reward's Param
			// before handing it to the icon, so slot 0 gets rank 1.
			data.rewardDataList[i].Param.rewardRank = i + 1;
			data.rewardDataList[i].Param.isGet = data.rewardDataList[i].isGet;
			m_rewardData[i].GetComponent<CharacterFaceSelectIcon>().SetParam(base.gameObject, data.rewardDataList[i].Param);
			m_rewardData[i].GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(data.rewardDataList[i].Param, true);
			// The mask covers only rewards that have not been got yet.
			if (data.rewardDataList[i].isGet)
			{
				m_rewardMaskData[i].SetActive(false);
			}
			else
			{
				m_rewardMaskData[i].SetActive(true);
			}
			m_getHeartList[i].GetComponent<UILabel>().text = "x" + data.heartRnadList[i].ToString();
		}
		m_potData.GetComponent<CharacterFaceSelectIcon>().SetParam(base.gameObject, data.potMember);
		m_potData.GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(data.potMember, true);
		m_potData.GetComponent<CharacterFaceSelectIcon>().SetKindParam(data.potMember);
		m_playStageTitleObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(8, data.bgId);
		// The song banner is loaded into the title texture through an AttachAssetBundleTexture
		// component that is added to this object.
		base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_playSongTitleObj.GetComponent<UITexture>(), DataBase.GetMusicTitleBanner(data.grouping_id), true);
		m_playStageRankObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(19, data.rank);
		// Live points are scaled by LpMagnification, so 30 with a magnification of 2 shows 60, and
		// the default of 1 shows the raw value.
		m_playStageLpObj.GetComponent<UILabel>().text = (data.livePoint * LpMagnification).ToString();
		m_playStageLvObj.GetComponent<UILabel>().text = "Lv" + data.lv.ToString();
		m_playStageBgObj.GetComponent<UISprite>().spriteName = "material_live_BG_" + DataBase.GetAttrLongFileName(data.attr);
	}

	public void PressCharacterFaceSelectIcon(GameObject obj)
	{
		m_popupObj.GetComponent<DetailPopUp>().Init(obj.GetComponent<CharacterFaceSelectIcon>().GetParam());
		m_popupObj.SetActive(true);
	}

	private void CloseDetail()
	{
		SoundManager.Instance.PlaySE(2);
		m_returnObj.SetActive(true);
		base.gameObject.SetActive(false);
	}
}

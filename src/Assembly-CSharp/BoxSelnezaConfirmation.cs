/*
 * Builds a confirmation screen that shows the chosen members' body images and a paged list of
 * variations, with one page per rarity entry. Init resets the page index, fills the member slots,
 * then rebuilds the rarity pages from the manager's select-variation list and shows only the
 * first. NextVariation and BackVariation then hide the current page and show a neighbour, wrapping
 * at both ends. m_rarityPage and m_variationItems are shared by all of these, so Init must run
 * before either paging method.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxSelnezaConfirmation : MonoBehaviour
{
	public GameObject[]		m_choicedMemberBody;
	public GameObject[]		m_choicedMemberStage;
	int[] m_rarityList;
	int m_rarityPage;

	public GameObject		m_variationParent;
	public GameObject m_variationPrefab;
	public GameObject[]		m_variationItems;
	public GameObject[]		m_arrowBtn;


	public void Init(int[] member,BoxSelnezaVariationData []variation)
	{
		// Start at page 0 because CreateVariationList makes the item at index 0 the visible one.
		m_rarityPage = 0;
		CreateMemberPhot(member);
		CreateVariationList(variation);
	}
	
	public void CreateMemberPhot(int[] member)
	{
		UnitParameter memberData = new UnitParameter();

		// Every slot uses the same initial variation, accessory and rarity from the manager; only
		// the id changes from slot to slot.
		memberData.kind = BoxSelneza_NW_Manager.GetInst().GetInitVariation().variation;
		memberData.accessory = BoxSelneza_NW_Manager.GetInst().GetInitVariation().accessory;
		memberData.rarity = BoxSelneza_NW_Manager.GetInst().GetInitVariation().rarity;
		memberData.akbFlag = false;
		memberData.skeFlag = false;
		memberData.nmbFlag = false;
		memberData.hktFlag = false;

		// At most one group flag is set, and if the selected group matches no case all four stay
		// false.
		switch( GameStateManager.g_selectedGroup )
		{
		case SELECTED_GROUP.SELECTED_GROUP_AKB:	memberData.akbFlag = true;	break;
		case SELECTED_GROUP.SELECTED_GROUP_SKE:	memberData.skeFlag = true;	break;
		case SELECTED_GROUP.SELECTED_GROUP_NMB:	memberData.nmbFlag = true;	break;
		case SELECTED_GROUP.SELECTED_GROUP_HKT:	memberData.hktFlag = true;	break;
		}

		// Slots beyond the member count are hidden together with their stage. For example, 5 slots
		// and 3 members hide slots 3 and 4.
		for(int i = 0;i < m_choicedMemberBody.Length;i++)
		{
			if(i< member.Length)
			{
				// memberData is reused, so its id is overwritten just before each slot's texture
				// request.
				memberData.id			= member[i];
				// A new AttachAssetBundleTexture component is added to this object for each filled
				// slot.
				this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_choicedMemberBody[i].GetComponent<UITexture>(),DataBase.GetCharacterBody(memberData), true );
			}
			else
			{
				m_choicedMemberBody[i].SetActive(false);
				m_choicedMemberStage[i].SetActive(false);
			}
		}
	}

	public void CreateVariationList(BoxSelnezaVariationData []variation)
	{
		//数を管理（途中でレアリティが変わっても数が変わらないように）
		if(m_variationItems != null)
		{
			foreach(GameObject work in m_variationItems)
			{
				Destroy(work);
			}
		}
		// The page count comes from the manager's select list, not from the variation argument, so
		// a rarity change does not change the number of pages.
		m_variationItems = new GameObject[BoxSelneza_NW_Manager.GetInst().GetBoxSelnezaSelectVariationList().Length];
		for(int iLoop = 0; iLoop < m_variationItems.Length; ++iLoop)
		{
			List<BoxSelnezaVariationData> tmp = new List<BoxSelnezaVariationData>();
			foreach(BoxSelnezaVariationData v in variation)
			{
				// Keep only the variations whose rarity equals this page's rarity entry.
				if(v.rarity == BoxSelneza_NW_Manager.GetInst().GetBoxSelnezaSelectVariationList()[iLoop].rarity)
				{
					tmp.Add(v);
				}
			}

			GameObject obj = (GameObject)Instantiate(m_variationPrefab);
			obj.transform.parent	= m_variationParent.transform;
			obj.transform.localScale		= new Vector3( 1.0f, 1.0f, 1.0f );
			obj.transform.localPosition		= new Vector3( 333.0f, 0.0f, 0.0f );
			m_variationItems[iLoop] = obj;
			obj.GetComponent<BoxSelnezaConfirmation_VariationListItem>().Init(tmp.ToArray());
			// Pages are created hidden; only index 0 is shown after the loop.
			obj.SetActive(false);

		}
		// With one page or none there is nothing to page through, so the arrow buttons are hidden.
		if(m_variationItems.Length <= 1)
		{
			foreach(GameObject arrow in m_arrowBtn)
			{
				arrow.SetActive(false);
			}
		}
		m_variationItems[0].SetActive(true);
	}

	public void NextVariation()
	{
		m_variationItems[m_rarityPage].SetActive(false);
		m_rarityPage ++;

		// Wraps forward. With 3 pages, page 2 becomes 3, which resets to 0.
		if(m_rarityPage >= m_variationItems.Length )
		{
			m_rarityPage = 0;
		}
		
		m_variationItems[m_rarityPage].SetActive(true);
		SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_AC_003);
	}
	public void BackVariation()
	{
		m_variationItems[m_rarityPage].SetActive(false);
		m_rarityPage --;

		// Wraps backward. With 3 pages, page 0 becomes -1, which becomes 2.
		if(m_rarityPage < 0  )
		{
			m_rarityPage = m_variationItems.Length - 1;
		}

		m_variationItems[m_rarityPage].SetActive(true);
		SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_AC_003);
	}
}

/*
 * Fills one rarity page: one label shows the rarity of the first entry and another shows the entry
 * count, both formatted from text entries 629 and 630. It then adds one grid row per variation,
 * labelled with the variation text plus the accessory text in parentheses. Update shows m_arrow
 * only while the panel can scroll vertically.
 */
using UnityEngine;
public class BoxSelnezaConfirmation_VariationListItem : MonoBehaviour {
	public GameObject m_variationPrefab;
	public UIGrid m_grid;
	public UILabel m_rarityLabel;
	public UILabel m_variationNum;
	public GameObject m_arrow;
	public UIDraggablePanel m_panel;


	public void Init(BoxSelnezaVariationData []variation)
	{
		// The rarity is read from the first entry, because the caller passes entries already
		// grouped by one rarity.
		m_rarityLabel.text = string.Format(SystemGlobalText.Instance.GetText(0,629),variation[0].rarity.ToString());
		m_variationNum.text = string.Format(SystemGlobalText.Instance.GetText(0,630),variation.Length.ToString());
		m_arrow.SetActive(false);

		foreach(BoxSelnezaVariationData v in variation)
		{
			GameObject obj = (GameObject)Instantiate(m_variationPrefab);
			obj.transform.parent	= m_grid.transform;
			obj.transform.localPosition		= Vector3.zero;
			obj.transform.localScale		= new Vector3( 1.0f, 1.0f, 1.0f );
			string workname = SystemGlobalText.Instance.GetText(9,v.variation);
			// The accessory suffix is added only when its text is non-empty, giving labels such as
			// "Name(Accessory)".
			if(SystemGlobalText.Instance.GetText(10,v.accessory).Length > 0)
			{
				workname += "(" + SystemGlobalText.Instance.GetText(10,v.accessory) +")";
			}
			foreach(UILabel label in obj.GetComponentsInChildren<UILabel>())
			{
				if(label.gameObject.name == "costume_name_label")
				{
					label.text = workname;
				}
			}
			obj.SetActive(true);
		}
		// Asks the grid to lay out the new rows on its next update.
		m_grid.repositionNow = true;
	}

	void Update()
	{
		m_arrow.SetActive(m_panel.shouldMoveVertically);
	}

}

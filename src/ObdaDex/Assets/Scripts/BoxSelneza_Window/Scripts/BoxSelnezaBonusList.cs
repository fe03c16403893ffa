/*
 * Builds the bonus list rows under m_bonusGrid, one BoxSelnezaBonusItem per entry, and inserts a
 * single heading row before the first entry with a positive loopCount. Rows are placed 116 units
 * apart. ResetPosition then repositions the grid and, one frame later, resets the draggable panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoxSelnezaBonusList : MonoBehaviour
{
	public GameObject m_bonusPref;
	public GameObject m_loopTextPref;
	public GameObject m_bonusPanel;
	public UIGrid m_bonusGrid;

	public void Init(BoxSelnezaBonusInfo[] list)
	{
		bool addText = false;
		float index = 0.0f;
		for (int i = 0; i < list.Length; i++)
		{
			// addText makes the heading appear at most once, and the heading takes a row slot. If
			// entry 2 is the first loop entry, entries 0 and 1 sit at 0 and -116, the heading at
			// -232 and entry 2 at -348.
			if (!addText && list[i].loopCount > 0)
			{
				addText = true;
				GameObject loopText = GameObject.Instantiate(m_loopTextPref) as GameObject;
				loopText.transform.parent = m_bonusGrid.transform;
				loopText.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				loopText.transform.localPosition = new Vector3(0, index, 0);
				index += -116;
				
				UILabel[] labels = loopText.GetComponentsInChildren<UILabel>();
				foreach (UILabel l in labels)
				{
					// Carriage returns are stripped from label names before matching.
					var name = l.name.Replace ("\r", string.Empty);
					switch (name)
					{
					case "Label_title":
						l.text = SystemGlobalText.Instance.GetText(SearchStringType.TYPE_COMMON_WORD, 640);
						break;
					case "Label_Description":
						l.text = SystemGlobalText.Instance.GetText(SearchStringType.TYPE_COMMON_WORD, 641);
						break;
					}
				}
			}

			GameObject go = GameObject.Instantiate(m_bonusPref) as GameObject;
			go.transform.parent = m_bonusGrid.transform;
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			go.transform.localPosition = new Vector3(0, index, 0);
			index += -116;
			BoxSelnezaBonusItem bonus = go.GetComponent<BoxSelnezaBonusItem>();
			bonus.Init(list[i]);
		}

		StartCoroutine(ResetPosition());
	}

	public IEnumerator ResetPosition()
	{
		m_bonusGrid.Reposition();
		
		// The panel reset is deferred one frame, so it runs after the grid has repositioned.
		yield return null;
		
		m_bonusPanel.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	public void Close()
	{
		GameObject.Destroy(this.gameObject);
	}
}

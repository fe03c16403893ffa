/*
 * Sets the text of the UILabel on an assigned label object.
 */
using UnityEngine;

public class PopUpSortItem : MonoBehaviour
{
	public GameObject m_textLabel;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetText(string txt)
	{
		m_textLabel.GetComponent<UILabel>().text = txt;
	}
}

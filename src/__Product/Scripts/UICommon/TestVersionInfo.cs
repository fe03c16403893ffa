/*
 * Inspector-set label reference and text string, which starts out empty.
 */
using UnityEngine;

public class TestVersionInfo : MonoBehaviour {

	public UILabel m_sLabel;

	public string m_sText = string.Empty;
}

/*
 * Shows one skill's banner by putting the member picture, the name image and the skill name text
 * onto their NGUI components.
 */
using UnityEngine;

public class DrawSkillSetting : MonoBehaviour
{
	public GameObject m_memberTextureObject;
	public GameObject m_memberNameObject;
	public GameObject m_skillNameObject;
	public void Init(Texture memberTexture, Texture memberName, string skillName)
	{
		this.m_memberTextureObject.GetComponent<UITexture>().mainTexture = memberTexture;
		this.m_memberNameObject.GetComponent<UITexture>().mainTexture = memberName;
		this.m_skillNameObject.GetComponent<UILabel>().text = skillName;
	}
}

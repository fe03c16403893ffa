/*
 * Component holding two UILabel references; its Start and Update do nothing.
 */
using UnityEngine;

public class SkillContent : MonoBehaviour
{
	public UILabel m_skill_name;

	public UILabel m_skill_info;

	public SkillContent()
	{
		
	}
	
	private void Start()
	{
	}

	private void Update()
	{
	}
}

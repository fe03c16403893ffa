/*
 * Fills the skill banner: sets the skill name label and copies member textures into a fixed row of
 * slots. It chooses which slots to use from how many textures arrive and hides the rest.
 */
using UnityEngine;

public class DrawSecretPerformanceControl : MonoBehaviour
{
	private const int MEMBER_TEXTURE_MAX = 5;
	public GameObject[] m_memberTextureObjects;
	public GameObject m_skillNameObject;
	/// <summary>
	/// A null array sets only the name. Lengths outside 1 to 6 fall through the switch and leave
	/// every slot as it was. Slots are hidden but never reactivated here, so a reused banner keeps
	/// earlier hidden slots. m_memberTextureObjects needs at least six entries.
	/// </summary>
	public void Init(UITexture[] memberTextures, string skillName)
	{
		this.m_skillNameObject.GetComponent<UILabel>().text = skillName;
		if (memberTextures == null)
		{
			return;
		}
		switch (memberTextures.Length)
		{
		// One, three and five textures fill from slot 0, while two and four start at slot 1
		// instead.
		case 1:
			this.m_memberTextureObjects[0].GetComponent<UITexture>().mainTexture = memberTextures[0].mainTexture;
			this.m_memberTextureObjects[1].SetActive(false);
			this.m_memberTextureObjects[2].SetActive(false);
			this.m_memberTextureObjects[3].SetActive(false);
			this.m_memberTextureObjects[4].SetActive(false);
			this.m_memberTextureObjects[5].SetActive(false);
			break;
		// Two textures go to slots 1 and 2, with slots 0, 3, 4 and 5 hidden.
		case 2:
			this.m_memberTextureObjects[1].GetComponent<UITexture>().mainTexture = memberTextures[0].mainTexture;
			this.m_memberTextureObjects[2].GetComponent<UITexture>().mainTexture = memberTextures[1].mainTexture;
			this.m_memberTextureObjects[0].SetActive(false);
			this.m_memberTextureObjects[3].SetActive(false);
			this.m_memberTextureObjects[4].SetActive(false);
			this.m_memberTextureObjects[5].SetActive(false);
			break;
		case 3:
			this.m_memberTextureObjects[0].GetComponent<UITexture>().mainTexture = memberTextures[0].mainTexture;
			this.m_memberTextureObjects[1].GetComponent<UITexture>().mainTexture = memberTextures[1].mainTexture;
			this.m_memberTextureObjects[2].GetComponent<UITexture>().mainTexture = memberTextures[2].mainTexture;
			this.m_memberTextureObjects[3].SetActive(false);
			this.m_memberTextureObjects[4].SetActive(false);
			this.m_memberTextureObjects[5].SetActive(false);
			break;
		case 4:
			this.m_memberTextureObjects[1].GetComponent<UITexture>().mainTexture = memberTextures[0].mainTexture;
			this.m_memberTextureObjects[2].GetComponent<UITexture>().mainTexture = memberTextures[1].mainTexture;
			this.m_memberTextureObjects[3].GetComponent<UITexture>().mainTexture = memberTextures[2].mainTexture;
			this.m_memberTextureObjects[4].GetComponent<UITexture>().mainTexture = memberTextures[3].mainTexture;
			this.m_memberTextureObjects[0].SetActive(false);
			this.m_memberTextureObjects[5].SetActive(false);
			break;
		case 5:
			this.m_memberTextureObjects[0].GetComponent<UITexture>().mainTexture = memberTextures[0].mainTexture;
			this.m_memberTextureObjects[1].GetComponent<UITexture>().mainTexture = memberTextures[1].mainTexture;
			this.m_memberTextureObjects[2].GetComponent<UITexture>().mainTexture = memberTextures[2].mainTexture;
			this.m_memberTextureObjects[3].GetComponent<UITexture>().mainTexture = memberTextures[3].mainTexture;
			this.m_memberTextureObjects[4].GetComponent<UITexture>().mainTexture = memberTextures[4].mainTexture;
			this.m_memberTextureObjects[5].SetActive(false);
			break;
		// Six textures use every slot, including slot 5, which every other case hides.
		case 6:
			this.m_memberTextureObjects[0].GetComponent<UITexture>().mainTexture = memberTextures[0].mainTexture;
			this.m_memberTextureObjects[1].GetComponent<UITexture>().mainTexture = memberTextures[1].mainTexture;
			this.m_memberTextureObjects[2].GetComponent<UITexture>().mainTexture = memberTextures[2].mainTexture;
			this.m_memberTextureObjects[3].GetComponent<UITexture>().mainTexture = memberTextures[3].mainTexture;
			this.m_memberTextureObjects[4].GetComponent<UITexture>().mainTexture = memberTextures[4].mainTexture;
			this.m_memberTextureObjects[5].GetComponent<UITexture>().mainTexture = memberTextures[5].mainTexture;
			break;
		}
	}
}

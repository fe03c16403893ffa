/*
 * Fills a skill popup. When scCheck is set, the sc object is shown in place of the name image;
 * otherwise the given texture goes onto the name object. The skill label is set in either case.
 */
using UnityEngine;

public class DrawKaniSkillControl : MonoBehaviour {
	
	public GameObject nameObject;
	public GameObject scObject;

    public GameObject skillNameObject;

	// Use this for initialization
	public void Init ( Texture nameTexture , bool scCheck, string skillName)
	{
		if( scCheck )
		{
			scObject.SetActive( true );
			nameObject.SetActive( false );
		}
		else
		{
			scObject.SetActive( false );
			// nameObject is not reactivated here, so after a call with scCheck set it stays
			// hidden.
			nameObject.GetComponent<UITexture>().mainTexture = nameTexture;
		}

        skillNameObject.GetComponent<UILabel>().text = skillName;
	}
}

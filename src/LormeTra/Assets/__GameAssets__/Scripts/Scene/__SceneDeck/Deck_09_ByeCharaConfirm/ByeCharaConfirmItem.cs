/*
 * Fills one character entry of a confirmation list from a UnitParameter. SetParam looks up the
 * name, costume and accessory text in SystemGlobalText and writes the performance and mental
 * numbers. It adds AttachAssetBundleTexture components to load the face, background and rarity
 * frame images. It then sets the lock, in-unit, new and group markers from the parameter's flags.
 */
using UnityEngine;

public class ByeCharaConfirmItem : MonoBehaviour
{
	public GameObject m_chaClothesLabel;
	public GameObject m_nameLabelj;
	public GameObject m_perfoemanceNumLabel;
	public GameObject m_mentalNumLabel;
	public GameObject m_FaceTexture;
	public GameObject m_facebg;
	public GameObject m_rareFrame;
	public GameObject m_LockIcon;
	public GameObject m_InUnitIcon;
	public GameObject m_newIcon;
	public GameObject m_groupLabel;
	/// <summary>
	/// Index 0 is the sprite used when no single-group flag is set, and indices 1 to 4 are picked
	/// by the akb, ske, nmb and hkt flags in that order.
	/// </summary>
	public readonly string[] cGroupLabelPass = {"charactor_face_group_akb_ske","charactor_face_group_akb",
		"charactor_face_group_ske","charactor_face_group_nmb","charactor_face_group_hkt"
	};

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public void SetParam(UnitParameter param,bool protect)
	{
		m_nameLabelj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(SystemGlobalText.TableKind.MEMBER_NAME, param.id);
		m_chaClothesLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(SystemGlobalText.TableKind.CHARACTER_TYPE, param.kind);
		// The accessory is appended in parentheses only when its looked-up text is non-empty, so
		// costume "X" with accessory "Y" shows "X(Y)" and a blank accessory leaves just "X".
		if(SystemGlobalText.Instance.GetText(SystemGlobalText.TableKind.ACCESSORY_NAME, param.accessory).Length>0)
		{
			m_chaClothesLabel.GetComponent<UILabel>().text+= 
				"("+SystemGlobalText.Instance.GetText(SystemGlobalText.TableKind.ACCESSORY_NAME, param.accessory)+")";
		}
		m_perfoemanceNumLabel.GetComponent<UILabel>().text = param.perf.ToString();
		m_mentalNumLabel.GetComponent<UILabel>().text = param.ment.ToString();
		// Each call adds a new component to this object, so calling SetParam again on the same
		// item adds three more loaders.
		this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_FaceTexture.GetComponent<UITexture>(),
		                                                    DataBase.GetCharacterFace(param),true);
		
		this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_facebg.GetComponent<UITexture>(),
		                                                    DataBase.GetCharacterFaceBg(param.attr),true);
		this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_rareFrame.GetComponent<UITexture>(),
		                                                    DataBase.GetCharacterFaceLvFrame(param.rarity),true);
		// The protect flag inverts the icon's meaning: with protect true the icon shows for
		// unlocked units, otherwise it shows for locked ones.
		if(protect)
			m_LockIcon.SetActive(!param.isLock);
		else
			m_LockIcon.SetActive(param.isLock);
		
		// The group label is optional, and the first true flag wins, so a unit with both akbFlag
		// and skeFlag set gets index 1.
		if(m_groupLabel!=null)
		{
			m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[0];
		
			if(param.akbFlag)
			{
				m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[1];
			}
			else if(param.skeFlag)
			{
				m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[2];
			}
			else if(param.nmbFlag)
			{
				m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[3];
			}
			else if(param.hktFlag)
			{
				m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[4];
			}
		}
		m_InUnitIcon.SetActive(param.isUnit);
		m_newIcon.SetActive(param.isNew);
	}
}

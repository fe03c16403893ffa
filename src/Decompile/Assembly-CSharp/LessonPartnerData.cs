/*
 * Drives one partner slot of the lesson screen. Start and Reset show the empty background.
 * SetPartnerData fills the slot for a normal lesson with face textures, group badge, name,
 * performance and mental values. SetEvolvePartnerData fills it for evolution, showing a held count
 * instead of stats. Clicking the slot asks the LessonManager on the parent object to open partner
 * selection for slot m_num. The public UnitParameter, count and m_isEmpty fields hold the slot's
 * state, and IsEvolve judges from the last two whether the slot allows evolution.
 */
using UnityEngine;

public class LessonPartnerData : MonoBehaviour
{
	/// <summary>
	/// Slot index passed to LessonManager.ChangePartnerStep when this slot is clicked.
	/// </summary>
	public int m_num;

	public UnitParameter m_param;

	/// <summary>
	/// Set only by SetEvolvePartnerData and cleared to 0 by Reset; IsEvolve treats 0 or less as not
	/// evolvable for a filled slot.
	/// </summary>
	public int m_count;

	public GameObject m_emptyBGObject;

	public GameObject m_faceBGObject;

	public GameObject m_perfObj;

	public GameObject m_mentObj;

	public GameObject m_nameObj;

	public GameObject m_upPerformanceObject;

	public GameObject m_upMentalObject;

	/// <summary>
	/// True after Start and Reset, false after a setter; SetEvolvePartnerData leaves it unchanged
	/// when it returns early.
	/// </summary>
	public bool m_isEmpty;

	public GameObject m_faceObject;

	/// <summary>
	/// Group badge sprite names. Index 0 is the fallback when no group flag is set, and 1 to 4
	/// follow the order akbFlag, skeFlag, nmbFlag, hktFlag checked by the setters.
	/// </summary>
	public readonly string[] cGroupLabelPass = new string[]
	{
		"charactor_face_group_akb_ske",
		"charactor_face_group_akb",
		"charactor_face_group_ske",
		"charactor_face_group_nmb",
		"charactor_face_group_hkt"
	};

	public LessonPartnerData()
	{
		
	}
	
	private void Start()
	{
		// Shows the empty look like Reset, but leaves m_param, m_count and the labels as they are.
		this.m_isEmpty = true;
		this.m_emptyBGObject.SetActive(true);
		this.m_faceBGObject.SetActive(false);
		this.m_perfObj.SetActive(false);
		this.m_mentObj.SetActive(false);
	}

	private void Update()
	{
	}

	public void OpenPartnerSelect()
	{
		// During a special lesson the click is ignored entirely, with no sound and no step change.
		if (base.gameObject.transform.parent.gameObject.GetComponent<LessonManager>().IsSpecialLesson())
		{
			return;
		}
		base.gameObject.transform.parent.gameObject.GetComponent<LessonManager>().ChangePartnerStep(this.m_num);
		SoundManager.Instance.PlaySE(SoundManager.eSE.CMN_OK);
	}

	public void Reset()
	{
		this.m_isEmpty = true;
		this.m_emptyBGObject.SetActive(true);
		this.m_faceBGObject.SetActive(false);
		this.m_perfObj.SetActive(false);
		this.m_mentObj.SetActive(false);
		this.m_param.Reset();
		this.m_count = 0;
		this.m_nameObj.GetComponent<UILabel>().text = string.Empty;
		this.m_upPerformanceObject.GetComponent<UILabel>().text = string.Empty;
		this.m_upMentalObject.GetComponent<UILabel>().text = string.Empty;
	}

	public void SetPartnerData(UnitParameter param)
	{
		this.m_param = param;
		this.m_isEmpty = false;
		this.m_emptyBGObject.SetActive(false);
		this.m_faceBGObject.SetActive(true);
		this.m_perfObj.SetActive(true);
		this.m_mentObj.SetActive(true);
		// Textures and badge are set only when the face child exists; each texture is loaded
		// through a new AttachAssetBundleTexture component added to this object.
		if (this.m_faceBGObject.transform.Find("character_face_000"))
		{
			base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(this.m_faceBGObject.transform.Find("character_face_000").GetComponent<UITexture>(), DataBase.GetCharacterFace(param), true);
			base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(this.m_faceBGObject.transform.Find("character_face_bg").GetComponent<UITexture>(), DataBase.GetCharacterFaceBg(param.attr), true);
			base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(this.m_faceBGObject.transform.Find("character_face_lv").GetComponent<UITexture>(), DataBase.GetCharacterFaceLvFrame(param.rarity), true);
			// The fallback badge is set first, then the first true flag in order akb, ske, nmb,
			// hkt overrides it; e.g. a unit with both skeFlag and hktFlag gets index 2.
			this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[0];
			if (this.m_param.akbFlag)
			{
				this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[1];
			}
			else if (this.m_param.skeFlag)
			{
				this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[2];
			}
			else if (this.m_param.nmbFlag)
			{
				this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[3];
			}
			else if (this.m_param.hktFlag)
			{
				this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[4];
			}
		}
		this.m_nameObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(4, this.m_param.id);
		this.m_upPerformanceObject.GetComponent<UILabel>().text = this.m_param.perf.ToString();
		this.m_upMentalObject.GetComponent<UILabel>().text = this.m_param.ment.ToString();
		// Restores a white tint, undoing the gray that SetEvolvePartnerData applies to units with
		// no originalId.
		this.m_faceBGObject.transform.Find("character_face_000").GetComponent<UITexture>().color = Color.white;
		this.m_faceBGObject.transform.Find("character_face_bg").GetComponent<UITexture>().color = Color.white;
		this.m_faceBGObject.transform.Find("character_face_lv").GetComponent<UITexture>().color = Color.white;
	}

	public void SetEvolvePartnerData(UnitParameter param, int count)
	{
		// An id of 0 or less is rejected before any state changes, so the slot keeps what it
		// showed before.
		if (param.id <= 0)
		{
			return;
		}
		this.m_param = param;
		this.m_count = count;
		this.m_isEmpty = false;
		this.m_emptyBGObject.SetActive(false);
		this.m_faceBGObject.SetActive(true);
		// The performance and mental objects stay hidden in this mode; the performance label is
		// reused below for the held count.
		this.m_perfObj.SetActive(false);
		this.m_mentObj.SetActive(false);
		if (this.m_faceBGObject.transform.Find("character_face_000"))
		{
			base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(this.m_faceBGObject.transform.Find("character_face_000").GetComponent<UITexture>(), DataBase.GetCharacterFace(this.m_param), true);
			base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(this.m_faceBGObject.transform.Find("character_face_bg").GetComponent<UITexture>(), DataBase.GetCharacterFaceBg(this.m_param.attr), true);
			base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(this.m_faceBGObject.transform.Find("character_face_lv").GetComponent<UITexture>(), DataBase.GetCharacterFaceLvFrame(param.rarity), true);
			// A unit whose originalId is 0 or less is tinted gray, otherwise white; IsEvolve
			// reports the same case as not evolvable.
			if (param.originalId <= 0)
			{
				this.m_faceBGObject.transform.Find("character_face_000").GetComponent<UITexture>().color = Color.gray;
				this.m_faceBGObject.transform.Find("character_face_bg").GetComponent<UITexture>().color = Color.gray;
				this.m_faceBGObject.transform.Find("character_face_lv").GetComponent<UITexture>().color = Color.gray;
			}
			else
			{
				this.m_faceBGObject.transform.Find("character_face_000").GetComponent<UITexture>().color = Color.white;
				this.m_faceBGObject.transform.Find("character_face_bg").GetComponent<UITexture>().color = Color.white;
				this.m_faceBGObject.transform.Find("character_face_lv").GetComponent<UITexture>().color = Color.white;
			}
			this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[0];
			if (this.m_param.akbFlag)
			{
				this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[1];
			}
			else if (this.m_param.skeFlag)
			{
				this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[2];
			}
			else if (this.m_param.nmbFlag)
			{
				this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[3];
			}
			else if (this.m_param.hktFlag)
			{
				this.m_faceBGObject.transform.Find("charactor_face_group").GetComponent<UISprite>().spriteName = this.cGroupLabelPass[4];
			}
		}
		this.m_nameObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(4, this.m_param.id);
		// Shows the count followed by a fixed suffix, e.g. count 3 gives "3人所持".
		this.m_upPerformanceObject.GetComponent<UILabel>().text = this.m_count.ToString() + "人所持";
	}

	public bool IsEvolve()
	{
		bool result = true;
		// An empty slot (id 0 or less) counts as evolvable; a filled slot fails when its count is
		// 0 or less or its originalId is 0 or less. E.g. id 12, count 2, originalId 0 gives false;
		// id 0 gives true.
		if (this.m_param.id > 0 && (this.m_count <= 0 || this.m_param.originalId <= 0))
		{
			result = false;
		}
		return result;
	}
}

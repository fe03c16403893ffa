using UnityEngine;

/// <summary>
/// 図鑑の1件( フォト・ボイス・メンバー )のアイテム
/// タップで ZukanManager.PushZukanItem に自分を渡す
/// </summary>
public class ZukanItem : MonoBehaviour
{
	public UITexture	m_texture;		// フォト・メンバーの画像
	public GameObject	m_lockObj;		// 未入手の表示
	public GameObject	m_voiceIcon;	// ボイス再生中の表示
	public UILabel		m_numberLabel;	// 番号

	private GameObject			m_managerObj;
	private int					m_index;
	private EnZukanType			m_type;
	private stZukanPhotoInfo	m_photoInfo;
	private stZukanVoiceInfo	m_voiceInfo;
	private stZukanCharaInfo	m_charaInfo;
	private bool				m_bGet;
	private GameObject			m_face;			// メンバーの顔( m_faceSelect の複製 )

	/// <summary>
	/// フォトとして初期化
	/// </summary>
	public void PhotoInit(GameObject manager, int index, stZukanPhotoInfo info)
	{
		Init(manager, index, EnZukanType.enZukanPhoto, info.m_bGet);
		m_photoInfo = info;
		if (m_bGet)
		{
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_texture, DataBase.GetMemberPhoto(info.m_memberID, info.m_pictureID), true);
		}
	}

	/// <summary>
	/// ボイスとして初期化
	/// </summary>
	public void VoiceInit(GameObject manager, int index, stZukanVoiceInfo info)
	{
		Init(manager, index, EnZukanType.enZukanVoice, info.m_bGet);
		m_voiceInfo = info;
		StopVoiceIcon();
	}

	/// <summary>
	/// メンバーとして初期化( 顔は faceSelect を複製して出す )
	/// </summary>
	public void CharaInit(GameObject manager, int index, stZukanCharaInfo info, GameObject faceSelect)
	{
		Init(manager, index, EnZukanType.enZukanChara, info.m_bGet);
		m_charaInfo = info;
		if (m_face == null)
		{
			m_face = (GameObject)Instantiate(faceSelect);
			m_face.transform.parent = transform;
			m_face.transform.localPosition = Vector3.zero;
			m_face.transform.localScale = Vector3.one;
		}
		m_face.SetActive(m_bGet);
		if (m_bGet)
		{
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_face.GetComponent<UITexture>(),
				DataBase.GetCharacterFace(info.m_member, info.m_variation, info.m_accessory_id, info.m_rarity, info.m_akbflag, info.m_skeflag, info.m_nmbflag, info.m_hktflag), true);
		}
	}

	private void Init(GameObject manager, int index, EnZukanType type, bool bGet)
	{
		m_managerObj = manager;
		m_index = index;
		m_type = type;
		m_bGet = bGet;
		m_lockObj.SetActive(!bGet);
		m_numberLabel.text = (index + 1).ToString("D3");
	}

	// タップ
	void OnClick()
	{
		m_managerObj.SendMessage("PushZukanItem", gameObject);
	}

	public EnZukanType GetZukanType()		{ return m_type; }
	public stZukanPhotoInfo GetPhotInfo()	{ return m_photoInfo; }
	public stZukanVoiceInfo GetVoiceInfo()	{ return m_voiceInfo; }
	public stZukanCharaInfo GetCharaInfo()	{ return m_charaInfo; }
	public bool IsGet()						{ return m_bGet; }

	public void PlayVoiceIcon()
	{
		m_voiceIcon.SetActive(true);
	}

	public void StopVoiceIcon()
	{
		m_voiceIcon.SetActive(false);
	}
}

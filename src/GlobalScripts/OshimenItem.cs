/*
 * Holds one selectable plate in a list. One of three Create methods fills the name label, stores
 * the ids it is given and starts an asset-bundle image load into m_photoTexture: a member profile
 * photo, a costume face or a home background thumbnail. When the plate is clicked it sends
 * PushOshimenItem to the manager object given at creation, passing its own GameObject, so the
 * receiver can read the stored values through the getters and mark the plate with SetFrame.
 */
using UnityEngine;

//メンバー用プレートクラス
public class OshimenItem : MonoBehaviour 
{
	public GameObject m_photoTexture;
    public GameObject m_NameLabel;
    public GameObject m_SelectFrame;
	public GameObject m_PhotoIcon;
	public GameObject m_VoiceIcon;
	public GameObject m_CharaIcon;

    /// <summary>
    /// Receiver of click messages, set by every Create method; until one of them runs, OnClick does
    /// nothing.
    /// </summary>
    GameObject m_ManagerObj;

	int m_memberID;
	int m_photoID;
    int m_index;
	int m_kind;
	int m_accessory;
	int m_rarity;
	int m_bg;
	bool m_akbflag;
	bool m_skeflag;
	bool m_nmbflag;
	bool m_hktflag;
	
    // Use this for initialization
    void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public int GetID()
    {
        return m_memberID;
    }

	public int GetPhotoID()
	{
		return m_photoID;
	}

    public int GetIndex()
    {
        return m_index;
    }
	
	public int GetKind()
	{
		return m_kind;
	}
	
	public int GetAccessory()
	{
		return m_accessory;
	}
	
	public int GetRarity()
	{
		return m_rarity;
	}
	
	public bool GetPRIDELORFlag()
	{
		return m_akbflag;
	}
	
	public bool GetALBETORFlag()
	{
		return m_skeflag;
	}
	
	public bool GetTELREVIOFlag()
	{
		return m_nmbflag;
	}
	
	public bool GetTELNORAFlag()
	{
		return m_hktflag;
	}
	
	public int GetBG()
	{
		return m_bg;
	}

    /// <summary>
    /// Reads the value back from the label text instead of a stored field, so it returns the Name
    /// given to the last Create call.
    /// </summary>
    public string GetName()
    {
        return m_NameLabel.GetComponent<UILabel>().text;
    }

    public void SetFrame(bool flg)
    {
        m_SelectFrame.SetActive(flg);
    }

	/// <summary>
	/// kind and accessory default to 1 and are only stored here; the image comes from
	/// DataBase.GetMemberProf using id and photo.
	/// </summary>
	public void CreateOshimenItem(GameObject obj, int index, int id, string Name, int photo, bool isPhoto, bool isVoice, bool isChara, int kind = 1, int accessory = 1)
    {
        m_ManagerObj = obj;

        //画像表示(AB)
	    m_NameLabel.GetComponent<UILabel>().text = Name;

		m_memberID = id;
		m_photoID = photo;
        m_index = index;
		m_kind = kind;
		m_accessory = accessory;

        //プロフ画像、コンテ取得
        gameObject.AddComponent<AttachAssetBundleTexture>().
			SetInfo(m_photoTexture.GetComponent<UITexture>(), DataBase.GetMemberProf(m_memberID, m_photoID), true);

		// Each icon object is optional: an unassigned one is skipped, and an assigned one is shown
		// or hidden by its flag.
		if(m_PhotoIcon != null)
		{
			m_PhotoIcon.SetActive(isPhoto);
		}

		if(m_VoiceIcon != null)
		{
			m_VoiceIcon.SetActive(isVoice);
		}

		if(m_CharaIcon != null)
		{
			m_CharaIcon.SetActive(isChara);
		}

    }

	/// <summary>
	/// Shorthand that hides all three icons and keeps kind and accessory at 1.
	/// </summary>
	public void CreateOshimenItem(GameObject obj, int index, int id, string Name, int photo)
	{
		CreateOshimenItem(obj, index, id, Name, photo, false, false, false);
	}

	/// <summary>
	/// Stores rarity and the four flags for the matching getters, and passes the same values to
	/// DataBase.GetCharacterFace to pick the image; m_photoID is not written here.
	/// </summary>
	public void CreateOshimenDress(GameObject obj, int index, int id, string Name, int kind, int accessory, int rarity, bool PridelorFlag, bool AlbetorFlag, bool TelrevioFlag, bool TelnoraFlag)
    {
        m_ManagerObj = obj;
        
		//画像表示(AB)
		m_NameLabel.GetComponent<UILabel>().text = Name;
		
		m_memberID = id;
		m_index = index;
		m_kind = kind;
		m_accessory = accessory;
		m_rarity = rarity;
		m_akbflag = PridelorFlag;
		m_skeflag = AlbetorFlag;
		m_nmbflag = TelrevioFlag;
		m_hktflag = TelnoraFlag;
		
        //衣装画像取得
        gameObject.AddComponent<AttachAssetBundleTexture>().
			SetInfo(m_photoTexture.GetComponent<UITexture>(), DataBase.GetCharacterFace(m_memberID, kind, accessory, rarity, PridelorFlag, AlbetorFlag, TelrevioFlag, TelnoraFlag), true);
	}

	/// <summary>
	/// Writes only the index and background number; m_memberID and the other ids keep whatever they
	/// held before.
	/// </summary>
	public void CreateOshimenBG(GameObject obj, int index, string Name, int bg)
	{
		m_ManagerObj = obj;
		
		//画像表示(AB)
		m_NameLabel.GetComponent<UILabel>().text = Name;
		
		m_index = index;
		m_bg = bg;
		
		//チャットBG画像取得
		gameObject.AddComponent<AttachAssetBundleTexture>().
			SetInfo(m_photoTexture.GetComponent<UITexture>(), DataBase.GetHomeBGThumb(m_bg), true);
	}
	
	//ボタン押した時に親オブジェクトのPushOshimenItem関数を呼ぶ
    void OnClick()
    {
        if (m_ManagerObj != null)
        {
            m_ManagerObj.SendMessage("PushOshimenItem", gameObject);
        }
    }
}

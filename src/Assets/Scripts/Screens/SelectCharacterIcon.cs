/*
 * Drives one character face icon in a selection list. SetParam stores the owning manager object
 * and the UnitParameter, attaches texture loaders for face, background and rarity frame, and sets
 * the lock, new and group badges. Clicks go to the manager through SendMessage, and a long tap, if
 * wired in the inspector, goes to m_parentObject. SetSelectParameter, SetKindParam and SetName
 * fill the optional detail labels from a parameter. Clicks arriving before SetParam has run are
 * ignored.
 */
using UnityEngine;

public class CharacterFaceSelectIcon : MonoBehaviour 
{
	//子から参照する親のオブジェクト.
	GameObject	m_Manager;
	
	public GameObject	m_faceTexture;
    public GameObject m_faceBgTexture;
    public GameObject	m_RareTexture;
    public GameObject 	m_NewObj;
    public GameObject   m_lockIconObj;
    public GameObject   m_GroupLabel;

    /// <summary>
    /// Sprite names for the group badge: index 0 is the default, and indices 1 to 4 are picked by
    /// the akbFlag, skeFlag, nmbFlag and hktFlag fields in SetParam.
    /// </summary>
    public readonly string[] cGroupLabelPass =
    {
        "charactor_face_group_akb_ske",
        "charactor_face_group_akb",
        "charactor_face_group_ske",
        "charactor_face_group_nmb",
        "charactor_face_group_hkt"
    };


    // データパラメータ.
   	UnitParameter	m_param;
	
	// キャラクター単体情報
	public	GameObject	m_nameObj;
	public	GameObject	m_perfObj;					
	public	GameObject	m_mentObj;	
	public	GameObject	m_valObj;	
	public	GameObject	m_oshiRank;
    public UILabel m_oshiText;
	
	[Header("顔Icon長押し処理があれば設定.")]
	public	LongTapButton	m_longTapBtn;
	public	GameObject	m_parentObject;
	
	void Start()
	{
		if(m_longTapBtn != null && m_parentObject != null)
		{
			// The listener is registered only when both references are set, and the receiver gets
			// this icon's GameObject as its argument.
			EventDelegate.Add(m_longTapBtn.onLongTap, () =>
			{
				m_parentObject.SendMessage("LongTapFaceItem", this.gameObject);
			});
		}
	}
	
	void Update()
	{
	}
	
	void OnDestroy()
	{
		m_GroupLabel = null;
	}

	void OnClick()
	{
		// m_Manager stays null until SetParam runs, so clicks before then do nothing.
		if (m_Manager != null)
		{
			m_Manager.SendMessage("PressCharacterFaceSelectIcon", gameObject);
		}
	}
	
	
	// キャラクタ情報を登録する.
	public void SetParam(GameObject manager, UnitParameter param)
	{
		m_Manager = manager;
		m_param = param;

        // Three separate AttachAssetBundleTexture components are added, one for each texture
        // target, each given the asset chosen from the parameter.
        this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_faceTexture.GetComponent<UITexture>(), DataBase.GetCharacterFace(param), true);
        this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_faceBgTexture.GetComponent<UITexture>(), DataBase.GetCharacterFaceBg(param.attr), true);
        this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_RareTexture.GetComponent<UITexture>(), DataBase.GetCharacterFaceLvFrame(param.rarity), true);

        if (m_lockIconObj != null)
        {
            m_lockIconObj.SetActive(m_param.isLock);
        }
        
        
		if(m_NewObj != null)
		{
			// The new badge is hidden here whatever the parameter holds.
			m_NewObj.SetActive(false);
        }

        if (m_GroupLabel != null)
        {
            // The default sprite is set first and then replaced by the first true flag in the
            // order akb, ske, nmb, hkt; e.g. skeFlag and nmbFlag both true gives index 2.
            m_GroupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[0];
            if(param.akbFlag)
            {
                m_GroupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[1];
            }
            else if (param.skeFlag)
            {
                m_GroupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[2];
            }
            else if (param.nmbFlag)
            {
                m_GroupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[3];
            }
            else if (param.hktFlag)
            {
                m_GroupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[4];
            }
        }
    }
    
	public UnitParameter GetParam()
	{
		return m_param;
	}
	

    // 基準
    public void SetSelectParameter(UnitParameter param, bool shinmituCheck = true)
{
        m_nameObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(SystemGlobalText.ETextType.UnitName, param.id);

        // Boosted values are shown only in the loaded level named "Select"; elsewhere the raw perf
        // and ment are shown.
        if (Application.loadedLevelName == "Select")
        {
            // ブースト込みの戦力.
            int nNowPerf = param.perf + param.perfBoost;
            int nNowMent = param.ment + param.mentBoost;

            // The boost is marked only when it raises the value: perf 100 with perfBoost 20 shows
            // "[FF1E00]120↑" with an NGUI colour tag, while a zero or negative boost shows the
            // plain sum.
            if (param.perf < nNowPerf)
            {
                m_perfObj.GetComponent<UILabel>().text = string.Format("[FF1E00]{0}↑", nNowPerf.ToString());
            }
            else
            {
                m_perfObj.GetComponent<UILabel>().text = nNowPerf.ToString();
            }
            
            if (param.ment < nNowMent)
            {
                m_mentObj.GetComponent<UILabel>().text = string.Format("[FF1E00]{0}↑", nNowMent.ToString());
            }
            else
            {
                m_mentObj.GetComponent<UILabel>().text = nNowMent.ToString();
            }
        }
        else
        {
            m_perfObj.GetComponent<UILabel>().text = param.perf.ToString();
            m_mentObj.GetComponent<UILabel>().text = param.ment.ToString();
        }

        if (shinmituCheck)
        {
            bool nowFriendship = false;
            // Only ranks 1 to 4 map to a sprite, such as "oshi_icon03_m" for rank 3; any other
            // rank leaves nowFriendship false, so the rank icon is hidden.
            for (int i = 1; i < 5; i++)
            {
                if (param.friendshipRank == i && m_oshiRank != null)
                {
                    m_oshiRank.GetComponent<UISprite>().spriteName = "oshi_icon" + i.ToString("D2") + "_m";
                    m_oshiRank.SetActive(true);
                    nowFriendship = true;
                    break;
                }
            }
            if (m_oshiRank != null)
            {
                if (!nowFriendship)
                {
                    m_oshiRank.SetActive(false);
                }
            }
            if (m_oshiText != null)
            {
                // The frame is reset to the 00 sprite first so a reused icon drops the maximum
                // state; once friendship reaches friendshipMax, e.g. 50/50, it switches to 01 and
                // the text gets the colour tag.
                m_oshiText.transform.parent.GetComponent<UISprite>().spriteName = "sinmit_unit_icon_00";
                m_oshiText.text = string.Format("[FFFFFF]{0}", param.friendship + "/" + param.friendshipMax);
                //親密度が最大のとき
                if (param.friendship >= param.friendshipMax)
                {
                    m_oshiText.transform.parent.GetComponent<UISprite>().spriteName = "sinmit_unit_icon_01";
                    m_oshiText.text = string.Format("[FF1E00]{0}", param.friendship + "/" + param.friendshipMax);
                }
            }
        }
        else
        {
                // With the check off, the friendship text's parent object and the rank icon are
                // hidden entirely.
                if (m_oshiText != null)
                {
                    m_oshiText.transform.parent.gameObject.SetActive(false);
                }
                if (m_oshiRank != null)
                {
                    m_oshiRank.SetActive(false);
                }
        }
    }

    public void SetKindParam(UnitParameter param)
    {
        m_valObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(SystemGlobalText.ETextType.Kind, param.kind);
    }

	// テクスチャセット.
    public void SetFaceTexture(ref Texture face)
	{
        // The ref parameter is only read; the texture is assigned directly to the face UITexture.
        m_faceTexture.GetComponent<UITexture>().mainTexture = face;
	}

	// 名前セット.
	public void SetName(UnitParameter param)
	{
        m_nameObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(SystemGlobalText.ETextType.UnitName, param.id);
	}
}

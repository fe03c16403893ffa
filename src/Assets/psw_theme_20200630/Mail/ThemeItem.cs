/*
 * Fills one theme list row, either from a ThemeItemData or from explicit values. It sets the
 * completion mark, achievement label, rare marker and read-state background, and attaches a
 * present icon loaded from an asset bundle. The row keeps the data and the popup and manager
 * objects given through its setters. ThemeOpen passes the data to the ThemePop, shows it, and has
 * the ThemeManager turn off row colliders and open the popup. DataSet and both setters must run
 * before ThemeOpen.
 */
using UnityEngine;

public class ThemeItem : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private bool m_isComp;

    private string m_title;
    private int m_achieve;
    private int m_achieveMax;
    private string m_text;
    // 既読フラグ
    public bool m_read = false;


    // 達成フラグ
    public GameObject m_compObj;

    // タイトル
    public GameObject m_titleObj;

    // ???個
    public GameObject m_achieveObj;

    // 説明文
    public GameObject m_textObj;

    // 背景部分
    public GameObject m_BGObj;

    // 親パネルオブジェクト
    public GameObject m_parentPanel;

    // 稀少メールオブジェクト
    public GameObject m_groupEventObj;

    // メールポップオブジェクト
    public GameObject m_themePopObj;

    // アイテムアイコンオブジェクト
    public GameObject m_themeItemIcon;

    protected GameObject m_managerObj = null;

    protected ThemeItemData m_data;

    /// <summary>
    /// Keeps the data for ThemeOpen and for the icon lookup. m_achieveMax is forced to 0 here, so
    /// for server data the achievement label is always hidden.
    /// </summary>
    public void DataSet(ThemeItemData data)
    {
        m_data = data;

        m_isComp = data.getFlag;
        m_title = data.title;
        m_achieveMax = 0;
        m_text = data.text;
        m_read = data.read;

        if (m_compObj != null)
        {
            m_compObj.SetActive(m_isComp);
        }
        if (m_achieveObj != null)
        {
            if (m_achieveMax != 0)
            {
                m_achieveObj.GetComponent<UILabel>().text = m_achieve.ToString() + "/" + m_achieveMax.ToString("D2");
            }
            else
            {
                m_achieveObj.SetActive(false);
            }
        }
        if (m_titleObj != null)
        {
            m_titleObj.GetComponent<UILabel>().text = m_title;
        }
        if (m_textObj != null)
        {
            m_textObj.GetComponent<UILabel>().text = m_text;
        }
        if (m_BGObj != null)
        {
            // Unread rows use the coloured window sprite and read rows use the plain one.
            m_BGObj.GetComponent<UISprite>().spriteName = (m_read == false) ? "theme_window_color" : "theme_window";
        }
        if (m_groupEventObj != null)
        {
            m_groupEventObj.SetActive(data.m_groupEventCheck);
        }

        // ここからプレゼント画像
        string imageAdress = string.Empty;
        
        // 通常
        if (m_data.presentData.ItemType != (int)PresentItemType.CHARACTER)
        {
			// A non-character present uses the server image path when one is given, and otherwise
			// the reward icon for ItemId1 cast to EConsumeType.
			if(!string.IsNullOrEmpty(m_data.presentData.ItemImagePath))
			{
				imageAdress = m_data.presentData.ItemImagePath;
			}
			else
			{
				imageAdress = DataBase.GetEventRewardIcon((EConsumeType)m_data.presentData.ItemId1);
			}
        }
        // キャラ
        else
        {
            // A character present always uses the shared mail character icon.
            imageAdress = DataBase.GetMailCharaIconAdress();
        }
        if (m_themeItemIcon != null)
        {
            // Adds an AttachAssetBundleTexture component to this object and gives it the icon's
            // UITexture and the chosen image address.
            gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_themeItemIcon.GetComponent<UITexture>(), imageAdress, true);
        }
    }

    /// <summary>
    /// With achieve 3 and max 5 the label reads "3/05", since the max is padded to two digits,
    /// while a max of 0 hides it. This overload uses the mail window sprites and takes the icon
    /// from m_data, which only the ThemeItemData overload sets.
    /// </summary>
    public void DataSet(bool comp, string title, int achieve, int achieveMax, string textdata, bool read)
    {
        m_isComp = comp;
        m_title = title;
        m_achieve = achieve;
        m_achieveMax = achieveMax;
        m_text = textdata;
        m_read = read;

        if (m_compObj != null)
        {
            m_compObj.SetActive(m_isComp);
        }
        if (m_achieveObj != null)
        {
            if (m_achieveMax != 0)
            {
                m_achieveObj.GetComponent<UILabel>().text = m_achieve.ToString() + "/" + m_achieveMax.ToString("D2");
            }
            else
            {
                m_achieveObj.SetActive(false);
            }
        }
        if (m_titleObj != null)
        {
            m_titleObj.GetComponent<UILabel>().text = m_title;
        }
        if (m_textObj != null)
        {
            m_textObj.GetComponent<UILabel>().text = m_text;
        }
        if (m_BGObj != null)
        {
            m_BGObj.GetComponent<UISprite>().spriteName = (m_read == false) ? "mail_window_color" : "mail_window";
        }

        // ここからプレゼント画像
        string imageAdress = string.Empty;
                
        // 通常
        if (m_data.presentData.ItemType != (int)PresentItemType.CHARACTER)
        {
			if(!string.IsNullOrEmpty(m_data.presentData.ItemImagePath))
			{
				imageAdress = m_data.presentData.ItemImagePath;
			}
			else
			{
				imageAdress = DataBase.GetEventRewardIcon((EConsumeType)m_data.presentData.ItemId1);
			}
        }
        // キャラ
        else
        {
            imageAdress = DataBase.GetMailCharaIconAdress();
        }
        if (m_themeItemIcon != null)
        {
            gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_themeItemIcon.GetComponent<UITexture>(), imageAdress, true);
        }
    }

    public void SetThemePopObj(GameObject obj)
    {
        m_themePopObj = obj;
    }

    public void SetManagerObj(GameObject obj)
    {
        m_managerObj = obj;
    }

    /// <summary>
    /// Plays sound effect 0, then gives the popup this row's data and manager before showing it. It
    /// disables the row colliders through the manager and then opens the popup.
    /// </summary>
    public void ThemeOpen()
    {
        SoundManager.Instance.PlaySE(0);

        m_themePopObj.GetComponent<ThemePop>().DataSet(m_data);

        m_themePopObj.GetComponent<ThemePop>().SetManagerObj(m_managerObj);
        m_themePopObj.SetActive(true);

        m_managerObj.GetComponent<ThemeManager>().ChangeThemeItemBoxColider(false);

        m_managerObj.GetComponent<ThemeManager>().OpenPop();
    }
}

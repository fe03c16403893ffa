/*
 * Holds inspector references and private state for a home banner test screen: banner prefab and
 * panels, login bonus popup and info, shop object, group and push modes, and buttons.
 */
using UnityEngine;

public class HomeBannerTestManager : MonoBehaviour {

  public GameObject m_bannerPrefab;
  public PromotionLoginBonusPopup m_loginBonus;
  public GameObject m_shopObject;
  private GameObject m_shopObjectInstance;
  private PromotionLoginBonusInfo[][] m_loginBounsInfo;
  private int m_preGroupMode;
  private int m_groupMode;
  private int m_pushType;
  public UIButton m_backBtn;
  public UIButton m_changeBtn;
  public UIButton m_pushTypeBtn;
  public UILabel m_modeLabel;
  public UILabel m_pushTypeLabel;
  private SAnnounceInfo[] m_bannerInfo;
  public GameObject[] m_bannerPanels;
  public GameObject m_webViewObject;
}

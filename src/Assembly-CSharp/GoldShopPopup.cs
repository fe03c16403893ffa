/// <summary>
/// Shows a message popup: Bllingin activates it, plays the in animation and shows or hides the
/// confirm button. Dissmiss starts the out animation once the in animation has ended, and Update
/// deactivates the object when the out animation ends; GoldShopMenu waits for that through
/// activeSelf.
/// </summary>
public class GoldShopPopup : UnityEngine.MonoBehaviour
{
  public UILabel m_sText;
  public UIButton m_sConfirmButton;
  public UIButton m_sCancelButton;
  public GoldShopPopupAnim m_sAnimCtrl;
  private bool m_bOut;

  public string Text
  {
    get
    {
      return this.m_sText.text;
    }
    set
    {
      this.m_sText.text = value;
    }
  }

  private void Update()
  {
    if (!this.m_bOut || !this.m_sAnimCtrl.IsAnimationEnd())
      return;
    this.gameObject.SetActive(false);
  }

  public void OnEnable()
  {
  }

  public void Bllingin(bool dispCnfirmButton)
  {
    this.m_bOut = false;
    this.gameObject.SetActive(true);
    this.m_sAnimCtrl.PlayInAnimation();
    this.m_sConfirmButton.gameObject.SetActive(dispCnfirmButton);
  }

  public void Dissmiss()
  {
    if (!this.m_sAnimCtrl.IsAnimationEnd() || this.m_bOut)
      return;
    this.m_sAnimCtrl.PlayOutAnimation();
    this.m_bOut = true;
  }
}

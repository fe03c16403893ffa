/*
 * Runs a popup that shows a web page through the shared WebViewNP instance. Update steps from
 * eINIT to eEND. It starts the in-animation with the chosen background, then enables the buttons
 * and creates the native view when the animation ends. A close request plays the out-animation and
 * destroys the object named "WebViewObject". After the out-animation the GameObject is
 * deactivated, and eEND turns back into eINIT, so reactivating the object runs the sequence again.
 */
using UnityEngine;

public class Webview : MonoBehaviour {
    
    public enum WebView_STEP
    {
        eINIT, 
        eOPEN,
        eWait,
        eCLOSE,
        eEND
    };

    WebView_STEP m_step;

    public AnimationController m_animCon;

    bool m_bRequestClose = false;

    public string m_Url;

    bool m_bBackBlack = true;

    public GameObject[] m_bgObjects;
    int m_bgElement;

    public void SetBackBlack(bool black)
    {
        m_bBackBlack = black;
    }

    void Update()
    {
        switch(m_step)
        {
            case WebView_STEP.eINIT:
                {
                    Bringin();
                    // m_step++ relies on the enum order eINIT, eOPEN, eWait.
                    m_step ++;
                }
                break;
            case WebView_STEP.eOPEN:
                {
                    if(m_animCon.IsAnimationEnd())
                    {
                        OnActive();
                        m_step ++;

                        // The URL is set before WebViewCreate because that call loads m_Url
                        // straight away.
                        WebViewNP.GetInst().SetVisibility(true);
                        WebViewNP.GetInst().SetURL(m_Url);
                        WebViewNP.GetInst().WebViewCreate();

                    }
                }
                break;
            case WebView_STEP.eWait:
                {
                    if(m_bRequestClose)
                    {
                        SetButtonEnable(false);
                        m_animCon.PlayOutAnimation();
                        m_step = WebView_STEP.eCLOSE;

                        WebViewNP.GetInst().SetVisibility(false);

                        // The name lookup finds the object that WebViewNP.WebViewCreate spawned.
                        GameObject destroyObject = GameObject.Find("WebViewObject");
                        Destroy(destroyObject);
                    }
                }
                break;
            case WebView_STEP.eCLOSE:
                {
                    if(m_animCon.IsAnimationEnd())
                    {
                        OnFinish();
                        // The background index goes back to 0, so the next opening uses the first
                        // background unless SetBgElement is called again.
                        m_bgElement = 0;
                        m_step = WebView_STEP.eEND;
                    }
                }
                break;
            case WebView_STEP.eEND:
                {
                    m_step = WebView_STEP.eINIT;
                }
                break;
            default:
                break;
        }
    }

    private void Bringin(){

        //アクティブにするオブジェクト以外を非アクティブに
        for (int i = 0; i < m_bgObjects.Length; i++)
        {
            // Only the entry at m_bgElement is activated; an out-of-range index leaves every
            // background hidden.
            if (i == m_bgElement)
            {
                //アクティブ
                m_bgObjects[i].SetActive(true);
            }
            else
            {
                //非アクティブ
                m_bgObjects[i].SetActive(false);
            }
        }

        m_bRequestClose = false;
        // Buttons stay disabled during the in-animation and are enabled in OnActive.
        SetButtonEnable(false);

        if(m_bBackBlack)
            PopUpManager.Instance.CreatePopUpBG();

        m_animCon.PlayInAnimation();
    }

    protected void OnActive()
    {
        SetButtonEnable(true);
    }

    private void SetButtonEnable(bool enable)
    {
        UIButton[] buttons = GetComponentsInChildren<UIButton>();
        foreach (UIButton button in buttons)
        {
            button.enabled = enable;
        }
    }

    private void Dismiss()
    {
        // Close requests are accepted only in eWait, so presses during either animation are
        // ignored.
        if (m_step != WebView_STEP.eWait)
            return;

        m_bRequestClose = true;

        SoundManager.Instance.PlaySE(2);
    }

    protected void OnFinish()
    {
        gameObject.SetActive(false);
        if(m_bBackBlack)
            PopUpManager.Instance.DestroyPopUpBG();
    }

    public void SetBgElement(int bgElement)
    {
        m_bgElement = bgElement;
    }

    // 背景( m_bgObjects の番号 )をボタンの文言で呼ぶ名前: 閉じるボタンは、ほかのお知らせ( 親密度・メンテナンス )が番号で選ぶのと同じ背景
    public enum e_ButtonTextType
    {
        eCLOSE = 1,
    }

    public void SetBgElement(e_ButtonTextType type)
    {
        SetBgElement((int)type);
    }
}

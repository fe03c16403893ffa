/*
 * Creates a native web view in Start, with margins taken from inspector fractions of the screen
 * size, then pushes m_visibility to it every frame.
 */
using UnityEngine;

public class WebViewNP2 : MonoBehaviour
{
    public bool m_visibility = true;
    public string m_Url;
    public float m_fMarginLeft;
    public float m_fMarginTop;
    public float m_fMarginRight;
    public float m_fMarginBottom;


    private WebViewObject m_webViewObject;
    void Start()
    {
        bool webPageEnabled = true;
        if (webPageEnabled)
        {
            // WebViewを生成.
            m_webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
            m_webViewObject.Init(null);
            m_webViewObject.LoadURL(m_Url);

            // Web画面のMargin設定.
            int nMarginLeft = 0 + (int)(((float)Screen.width) * m_fMarginLeft);
            int nMarginTop = 0 + (int)(((float)Screen.height) * m_fMarginTop);
            // The right and bottom margins add the height–width difference with opposite signs;
            // e.g. on 1136×640 the right margin gets -496 and the bottom +496 before the
            // fractional part is added.
            int nMarginRight = ((int)Screen.height - (int)Screen.width) + (int)(((float)Screen.width) * m_fMarginRight);
            int nMarginBottom = ((int)Screen.width - (int)Screen.height) + (int)(((float)Screen.height) * m_fMarginBottom);
            m_webViewObject.SetMargins(nMarginLeft, nMarginTop, nMarginRight, nMarginBottom);
            m_webViewObject.SetVisibility(m_visibility);
        }
    }


    void Update()
    {
        if (m_webViewObject)
        {
            m_webViewObject.SetVisibility(m_visibility);

        }
    }
}

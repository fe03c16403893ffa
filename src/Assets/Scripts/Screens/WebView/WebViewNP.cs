/*
 * Manages a native WebViewObject placed over a region of the NGUI screen. Awake stores the
 * instance in a static slot that GetInst returns, so whichever instance wakes last is the one
 * other scripts reach. Callers set the URL and visibility and then call WebViewCreate. That call
 * spawns a GameObject named "WebViewObject", loads the URL, and turns the world positions of the
 * Right_Top and Left_Bottom markers into pixel margins. While the view exists, Update applies
 * m_visibility again every frame.
 */
using UnityEngine;

public class WebViewNP : MonoBehaviour
{

	static WebViewNP g_srcInst = null;
	
	public void Awake(){
		g_srcInst = this;
	}
	
	
	public static WebViewNP GetInst(){
		
		return g_srcInst;
	}
	


    /// <summary>
    /// Written by SetVisibility and read by Update, so a change takes effect on the next frame even
    /// after creation.
    /// </summary>
    private bool m_visibility = false;
    public string m_Url;
    public float m_fMarginLeft;
    public float m_fMarginTop;
    public float m_fMarginRight;
    public float m_fMarginBottom;


    private WebViewObject m_webViewObject;
	
    public Camera WebViewCamera;
    public GameObject Right_Top;
    public GameObject Left_Bottom;
	
	void Update () {
        if (m_webViewObject)
        {
            m_webViewObject.SetVisibility(m_visibility);
        }
	}



    public void WebViewCreate()
    {
        bool webPageEnabled = true;
        if (webPageEnabled)
        {
            // WebViewを生成.
            m_webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
            m_webViewObject.Init(null);
            m_webViewObject.LoadURL(m_Url);

            // Web画面のMargin設定.
            Vector2 ScreenSize = new Vector2(Screen.width, Screen.height);
            Vector3 ScreenSize_WorldPoint = WebViewCamera.ScreenToWorldPoint(ScreenSize);

            Vector3 ZeroSize_WorldPoint = WebViewCamera.ScreenToWorldPoint(Vector3.zero);
            // World-space size of the whole screen, used to turn marker offsets into 0–1 fractions
            // of the screen.
            Vector3 Correction_ScreenSize = ScreenSize_WorldPoint - ZeroSize_WorldPoint;

            Vector3 Right_Top_WorldPoint = Right_Top.transform.position - ZeroSize_WorldPoint;
            // For example, a top-right marker at 0.8 of the width gives 0.8 here, and 1 minus it,
            // 0.2, is later used for the right pixel margin.
            float world_MarginRight = Right_Top_WorldPoint.x / Correction_ScreenSize.x;
            float world_MarginLeft = 1.0f - world_MarginRight;  //Left
            float world_MarginTop = Right_Top_WorldPoint.y / Correction_ScreenSize.y;
            float world_MarginBottom = 1.0f - world_MarginTop;   //Bottom

            Vector3 Left_Bottom_WorldPoint = Left_Bottom.transform.position - ZeroSize_WorldPoint;
            float world_MarginLeft2 = Left_Bottom_WorldPoint.x / Correction_ScreenSize.x;
            float world_MarginRight2 = world_MarginLeft2;  //Left
            float world_MarginBottom2 = Left_Bottom_WorldPoint.y / Correction_ScreenSize.y;
            float world_MarginTop2 = world_MarginBottom2;   //Bottom

            // The left and bottom margins come from the bottom-left marker's fractions, and the
            // right and top margins from one minus the top-right marker's fractions; e.g. a width
            // of 1136 with the bottom-left marker at 0.1 gives a left margin of 113.
            int nMarginLeft = (int)(world_MarginRight2 * (((float)Screen.width)));
            int nMarginTop = (int)(world_MarginBottom * (((float)Screen.height)));
            int nMarginRight = (int)(world_MarginLeft * (((float)Screen.width)));
            int nMarginBottom = (int)(world_MarginTop2 * (((float)Screen.height)));

            m_webViewObject.SetMargins(nMarginLeft, nMarginTop, nMarginRight, nMarginBottom);
            m_webViewObject.SetVisibility(m_visibility);
        }
    }
	
	/// <summary>
	/// Only stores the flag and returns the value just set; the native view picks it up in Update.
	/// </summary>
	public bool SetVisibility(bool visibility) {
		
		m_visibility = visibility;
		
		
		return m_visibility;
		
	}
	
	
	public string SetURL(string URL){
		
		m_Url = URL;
		
		return m_Url ;
	}


}

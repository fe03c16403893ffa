/*
 * Fits the attached camera to a 1280x720 aspect ratio by shrinking its viewport, and adds a
 * full-screen background camera that clears the bars around it to black. Runs in edit mode too,
 * and turns off multi-touch.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class GUI_CamResizer : MonoBehaviour
{
    public Vector2		m_screenSize = new Vector2(1280.0f,720.0f);
    public CameraClearFlags m_clearFlag = CameraClearFlags.SolidColor;

    void Awake() 
    {
        ResizeMainCamera();
        CreateBackgroundCamera();
        Input.multiTouchEnabled = false;
    }

    private void ResizeMainCamera()
    {
		Camera cam = camera;
		cam.transform.position = new Vector3(0,0,cam.transform.position.z);
		cam.orthographic = true;
		cam.orthographicSize = 350.0f;
		cam.clearFlags = m_clearFlag;
		cam.backgroundColor = Color.black;

	    float wDivH = (float)Screen.width/(float)Screen.height;  	// 元解像度横縦比
	    float tDivH = m_screenSize.x/m_screenSize.y;            	// 目標解像度横縦比
		// Below 1 the screen is taller than the target and the bars go top and bottom: 1280x960
		// gives 1.333/1.778 = 0.75, a viewport 0.75 high starting at y 0.125. Above 1 the bars go
		// left and right: 2400x1080 gives 1.25, a width of 0.8 starting at x 0.1.
		float gainWH = wDivH/tDivH;	// Screen.width と Screen.height の横縦比の差をゲインに補正

		Rect	rect;
		rect = new Rect();
		if( gainWH < 1.0f )
		{
		    rect.x = 0;
		    rect.y = (1.0f-gainWH)/2.0f;
		    rect.width = 1.0f;
		    rect.height = gainWH;
		}
		else
		{
		    float invGainWH = 1.0f/gainWH;
		    rect.x = (1.0f - invGainWH)/2.0f;
		    rect.y = 0;
		    rect.width = invGainWH;
		    rect.height = 1.0f;
		}
		cam.rect = rect;
    }

    void CreateBackgroundCamera() 
    {
        // 余白部分を塗りつぶすため解像度に依存したサイズのカメラを追加。
        GameObject findBG = GameObject.Find("BGCamera");
        // If a GameObject named BGCamera already exists in the scene, no new one is created.
        if(findBG != null) { return; }

        GameObject go = new GameObject("BGCamera",typeof(Camera));
		Camera backGrounCam = go.camera;
        backGrounCam.orthographic = true;
        backGrounCam.orthographicSize = m_screenSize.y/2;
		// The lowest depth makes it draw first, and culling mask 0 means it only clears the
		// screen.
		backGrounCam.depth = int.MinValue;
        backGrounCam.clearFlags = m_clearFlag;
        backGrounCam.backgroundColor = Color.black;
        backGrounCam.cullingMask = 0;
        backGrounCam.transform.parent = transform;
        backGrounCam.transform.localPosition = Vector3.zero;
    }
}

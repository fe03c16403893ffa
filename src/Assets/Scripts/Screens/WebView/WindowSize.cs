/*
 * Keeps the NGUI UIRoot's manual height matched to the screen aspect at a fixed width of 1136
 * units, recomputing it in Awake, in every Update and in SetAspect.
 */
using UnityEngine;

public class WindowSize : MonoBehaviour {

    const float windowWidth = 1136.0f;


	// Use this for initialization
	void Awake () {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        // E.g. a 1920×1080 screen gives 1136 / 1920 × 1080 = 639; the int cast below drops any
        // fraction.
        float windowHeight = windowWidth / screenWidth * screenHeight;

        UIRoot uiRoot = this.gameObject.GetComponent<UIRoot>();

        uiRoot.manualHeight = (int)windowHeight;
	}
	
	// Update is called once per frame
	void Update () {

        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        float windowHeight = windowWidth / screenWidth * screenHeight;

        UIRoot uiRoot = this.gameObject.GetComponent<UIRoot>();

        uiRoot.manualHeight = (int)windowHeight;
	}

    public void SetAspect()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        float windowHeight = windowWidth / screenWidth * screenHeight;

        UIRoot uiRoot = this.gameObject.GetComponent<UIRoot>();

        uiRoot.manualHeight = (int)windowHeight;
    }

}

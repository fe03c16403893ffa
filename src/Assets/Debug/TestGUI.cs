/*
 * Draws a box labelled "Dummy Scene" at 10,10, sized 100 by 90, on every GUI pass.
 */
using UnityEngine;

public class TestGUI : MonoBehaviour
{
    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 100, 90), "Dummy Scene");
    }
}

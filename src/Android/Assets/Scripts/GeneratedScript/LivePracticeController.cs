/*
 * Runs the live practice screen flow: CreateBootScreen instantiates the "LivePractice" prefab
 * through ObjectGenerator and initializes its Screen_LivePractice_Top component, which Dispose
 * tears down before the base controller's own teardown.
 */
using UnityEngine;

public class LivePracticeController : ScreenControllerBase
{
    public static ShopSController SharedInstance { get; private set; }

    private Screen_LivePractice_Top m_screen_LivePractice_Top = null;

    public override void Dispose()
    {
        if(m_screen_LivePractice_Top != null)
        {
            m_screen_LivePractice_Top.Dispose();
            // Clearing the reference lets a repeated Dispose skip straight to the base teardown.
            m_screen_LivePractice_Top = null;
        }
        base.Dispose();
    }

    public override void Init(System.Action<bool> didConnectEnd)
    {
        base.Init(didConnectEnd);
    }

    public override void CreateBootScreen()
    {
        GameObject obj = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "LivePractice");
        m_screen_LivePractice_Top = obj.GetComponent<Screen_LivePractice_Top>();
        m_screen_LivePractice_Top.Init((isSuccess) =>
        {

        });
    }

    private static System.Action<bool> vp;
}

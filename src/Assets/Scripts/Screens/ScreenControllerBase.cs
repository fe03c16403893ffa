/*
 * Abstract base for screen controllers: Create spawns a new GameObject carrying the component,
 * Dispose destroys that object, and Init reports success to its callback at once unless
 * overridden.
 */
using UnityEngine;

public abstract class ScreenControllerBase : MonoBehaviour, System.IDisposable
{
    protected ScreenControllerBase() { }

    public static T Create<T>()where T:ScreenControllerBase
    {
        GameObject go = new GameObject("ScreenController");
        return go.AddComponent<T>();
    }
	
    public virtual void Dispose()
    {
        Destroy(this.gameObject);
    }

    public virtual void Init(System.Action<bool> didConnectEnd)
    {
        didConnectEnd(true);
    }

    public abstract void CreateBootScreen();
}

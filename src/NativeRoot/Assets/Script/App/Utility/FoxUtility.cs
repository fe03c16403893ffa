/*
 * Sends a FoxPlugin start-session event when the component wakes, whenever Update sees the loaded
 * scene name change, and whenever the app resumes from pause. Awake keeps the first instance alive
 * across scene loads and destroys any extra copies.
 */
using UnityEngine;

public class FoxUtility : MonoBehaviour
{
    private static FoxUtility instance;

    private string strLoadedLevelName;

    public static FoxUtility Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (FoxUtility)FindObjectOfType(typeof(FoxUtility));
            }

            return instance;
        }
    }

    void Awake()
    {
        FoxUtility[] objects = FindObjectsOfType<FoxUtility>();

        if (1 < objects.Length) 
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }

        strLoadedLevelName = Application.loadedLevelName;

        FoxSendStartSession();
    }

    void Start()
    {
    }

    void Update()
    {
        // The stored name is updated after sending, so each scene change triggers exactly one
        // send.
        if (Application.loadedLevelName != strLoadedLevelName)
        {
            FoxSendStartSession();
            strLoadedLevelName = Application.loadedLevelName;
        }
    }

    void OnApplicationPause(bool pause)
    {
        if ( pause == false )
            FoxSendStartSession();
    }

    public static void FoxSendStartSession()
    {
        string strLoadedLevel = Application.loadedLevelName;
        string[] str = new string[]{ string.Empty };

        bool bSend = true;
        // A send is skipped only when the scene name equals an entry of str, whose one entry is
        // the empty string, so every named scene sends.
        foreach (string s in str)
        {
            if (s == strLoadedLevel)
            {
                bSend = false;
            }
        }

        if (bSend)
        {
            FoxPlugin.sendStartSession();
        }       
    }
}

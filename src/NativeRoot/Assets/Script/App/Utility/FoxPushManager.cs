/*
 * Keeps one push-notification component alive across scenes. An object whose Awake runs after
 * sInstance is set destroys itself; otherwise it registers with FoxPlugin, survives scene loads
 * and becomes sInstance. Registration is repeated each time the app resumes, while m_PushEnableFlg
 * is true.
 */
using UnityEngine;

public class FoxPushManager : MonoBehaviour
{
	protected static FoxPushManager sInstance;
	
	public string	m_AndroidProjectNumber	= "YOUR_ANDROID_PROJECT_NUMBER";
	
	public bool		m_PushEnableFlg	= true;

    public static FoxPushManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = (FoxPushManager)FindObjectOfType(typeof(FoxPushManager));
            }

            return sInstance;
        }
    }

    void Awake()
    {
        if (sInstance != null)
        {
            Destroy(gameObject);
            return;
        }

		// Registration passes m_AndroidProjectNumber; turning the flag off skips registration both
		// here and on resume.
		if( m_PushEnableFlg )
			FoxPlugin.registerForRemoteNotifications(m_AndroidProjectNumber);

        DontDestroyOnLoad(gameObject);

        sInstance = this;
    }

    public void onOpenURL(string url)
    {
    }

    void OnDestroy()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
		// pauseStatus false means the app is resuming, so registration runs again then.
		if( m_PushEnableFlg && pauseStatus == false )
			FoxPlugin.registerForRemoteNotifications(m_AndroidProjectNumber);
    }
}

/*
 * Keeps one persistent instance that, whenever the app is paused, schedules a local notification
 * for the moment life points will be full, and cancels it when the app resumes or starts. The
 * delay, the scheduling time and the notification id are saved in PlayerPrefs, so
 * CancelNotifications can find a pending notification even after a restart.
 */
using UnityEngine;

public class LocalMessageManager : MonoBehaviour {

    protected static LocalMessageManager sInstance;
    private static System.DateTime reserveDateTime;
    private static int deraySecond;

	public ELANNotification notification;

    public static LocalMessageManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = (LocalMessageManager)FindObjectOfType(typeof(LocalMessageManager));

                if (sInstance == null)
                {
                }
            }
            return sInstance;
        }
    }


    void Awake()
    {
        // A second instance destroys its own GameObject, so the first one, kept across scene
        // loads, remains the only one.
        if(sInstance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        sInstance = this;
    }
	
	// Use this for initialization
	void Start () {
        CancelNotifications();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnApplicationPause(bool pauseStatus)
    {
        if (GameStateManager.g_pushFlg)
        {
            //スタミナの分から秒に変換
            int lifePoint = 0;
            int totalSpan = 0;
            string title = SystemGlobalText.Instance.GetText(0, 583);
            string message = SystemGlobalText.Instance.GetText(0, 585);

            //	ApplicationがPauseになった場合
            if (pauseStatus)
            {
                // Any earlier notification is cancelled first, so at most one is pending.
                CancelNotifications();

                //Pauseの時に、スタミナが最大でなければ
                if (GameStateManager.g_lifePointNum < GameStateManager.g_lifePointMaxNum)
                {
                    //スタミナの分から秒に変換
                    lifePoint = GameStateManager.g_lifePointMaxNum - GameStateManager.g_lifePointNum;


                    // Example: with max 100, current 90, g_lifePointOneSecond 180 and
                    // g_lifePointFrac 60, the delay is 10*180 - 60 = 1740 seconds.
                    totalSpan = (lifePoint*GameStateManager.g_lifePointOneSecond) - GameStateManager.g_lifePointFrac;


                    notification.title = title;
                    notification.message = message;
                    notification.delay = totalSpan;
                    notification.delayTypeTime = EnumTimeType.SECOND;
                    notification.send();

                    deraySecond = totalSpan;
                    reserveDateTime = System.DateTime.Now;
                    notificationID = notification.ID;

                    PlayerPrefs.SetInt(PLAYERPREF_NAME.LOCAL_NOTIFICATION_FIRE, deraySecond);
                    PlayerPrefs.SetString(PLAYERPREF_NAME.LOCAL_NOTIFICATION_SET, reserveDateTime.ToString());
                    PlayerPrefs.SetInt(PLAYERPREF_NAME.LOCAL_NOTIFICATION_ID, notificationID);
                    PlayerPrefs.Save();
                }
            }
            else //	ApplicationがPause解除になった場合
            {
                //確認後、削除しておく
                CancelNotifications();
            }
        }
    }

    private static int notificationID = -1;

    /// <summary>
    /// Acts only when both the delay and the scheduling time are stored. It cancels the stored id
    /// only while the delay has not yet run out, then removes those two keys so the check is not
    /// repeated; the id key is left in place.
    /// </summary>
    public void CancelNotifications()
    {
        if (PlayerPrefs.HasKey(PLAYERPREF_NAME.LOCAL_NOTIFICATION_FIRE) && PlayerPrefs.HasKey(PLAYERPREF_NAME.LOCAL_NOTIFICATION_SET))
        {
            System.DateTime reserveDateTime = System.DateTime.Parse(PlayerPrefs.GetString(PLAYERPREF_NAME.LOCAL_NOTIFICATION_SET));
            System.TimeSpan span = System.DateTime.Now - reserveDateTime;
            if (span.TotalSeconds < PlayerPrefs.GetInt(PLAYERPREF_NAME.LOCAL_NOTIFICATION_FIRE))
            {
                int ID = PlayerPrefs.GetInt(PLAYERPREF_NAME.LOCAL_NOTIFICATION_ID);
                notification.cancel(ID);
            }

            PlayerPrefs.DeleteKey(PLAYERPREF_NAME.LOCAL_NOTIFICATION_FIRE);
            PlayerPrefs.DeleteKey(PLAYERPREF_NAME.LOCAL_NOTIFICATION_SET);
        }
    }
}

/*
 * Represents one banner cell in the row. It loads its picture from the image path and keeps the
 * link path and index that BannerManager reads. A drag longer than the long-tap cancel distance
 * restarts the manager's auto-swipe timer.
 */
using UnityEngine;

public class BannerItem : MonoBehaviour 
{
	public UnityEngine.GameObject m_labelObj;
	public UnityEngine.GameObject m_picObj;
	
	public string BannerPath = string.Empty;
	public int BannerNumber;
	
	private UnityEngine.GameObject m_managerObj;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	public void ChangeBanner(SAnnounceInfo data)
	{
		// m_picObj must carry a UITexture, which is the target of the asset bundle load.
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_picObj.GetComponent<UITexture>(), data.m_imagePass, true );
	}
	
	//===================================================
	/// <summary>バナーナンバーの設定</summary>
	public int SetBannerNumber( int num )
	{
		BannerNumber = num;
		return BannerNumber;
	}
	//===================================================
	/// <summary>バナーパスをセットする</summary>
	/// <param name='data'>バナーのデータ</param>
	public void SetBannerPass( SAnnounceInfo data  )
	{
		// BannerManager.BannerPush reads this link string to decide where a tap leads.
		BannerPath = data.m_linkPass;
	}
	//===================================================
	/// <summary>リセット用マネージャーをセットする</summary>
	/// <param name='manager'>マネージャー</param>
	public void SetManager( UnityEngine.GameObject manager )
	{
		m_managerObj = manager;
	}
		
	public void OnDrag( Vector2 delta ){
	   // The squared length of the drag delta is compared directly against
	   // g_longTapCancelDistance.
	   if( delta.sqrMagnitude > GameStateManager.g_longTapCancelDistance )
       {
			// m_managerObj must be set through SetManager before any drag arrives.
			if( m_managerObj.GetComponent<BannerManager>() != null )
			{
            	m_managerObj.GetComponent<BannerManager>().ResetTimer();
			}
        }
	}
}

/*
 * Shows one avatar icon cell: SetData loads the texture and sets the cursor, and a press released
 * without a long drag sends SelectAvatar to the manager unless this icon is already highlighted.
 */
using UnityEngine;

public class IconItem : MonoBehaviour
{

	public int m_id;
	public UITexture m_icon;
	public GameObject m_cursor;

	public GameObject m_manager;

	public	bool m_tapFlag;
	public	float	m_lastTap;

	public void SetData(GameObject manager, int id, bool flg)
	{
		m_manager	=	manager;
		m_id = id;

		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_icon, DataBase.GetProfileIcon(m_id), true);
		SetCurrent(flg);
	}

	public	void	OnPress(bool isDown)
	{
		if ( isDown )
		{
			// Arms the tap; a drag beyond the threshold disarms it before release.
			m_tapFlag	= true;
			m_lastTap	=	Time.realtimeSinceStartup;
		}
		else
		{
			if ( m_tapFlag )
			{
				if ( !m_cursor.activeSelf )
				{
					m_manager.SendMessage( "SelectAvatar", gameObject );
				}

				SoundManager.Instance.PlaySE( EnSE.Tap );
			}
		}
	}

	public	void	OnDrag( Vector2	delta )
	{
		// Compares the squared drag delta against g_longTapCancelDistance, which avoids a square
		// root per drag event.
		if ( m_tapFlag && GameStateManager.g_longTapCancelDistance < delta.sqrMagnitude )
		{
			m_lastTap	=	Time.realtimeSinceStartup;
			m_tapFlag	=	false;
		}
	}

	public void SetCurrent(bool flg)
	{
		m_cursor.SetActive(flg);
	}
}

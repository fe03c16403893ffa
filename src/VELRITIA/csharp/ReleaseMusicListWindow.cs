/*
 * Shows a window listing released music. Opening plays the in-animation and activates the window.
 * The first time only, it also starts a coroutine that requests the list from Select_NW_Manager,
 * polls until the access ends, then adds one prefab row per entry under the grid. Closing plays
 * the out-animation, waits for it to finish, runs the stored callback and deactivates the window.
 */
using System.Collections;
using UnityEngine;

public class ReleaseMusicListWindow : MonoBehaviour {
	
	private bool m_isCreateEnd = false;
	
	public GameObject m_releaseMusicPrefab;
	public GameObject m_grid;
	
	public GameObject m_animation;
	
	System.Action m_closeAction;	// 閉じる時のコールバック
	
	public void OpenReleaseMusicList(System.Action closeAction=null)
	{
		m_animation.GetComponent<AnimationController>().PlayInAnimation();
		
		m_closeAction = closeAction;
		
		gameObject.SetActive(true);
		
		// m_isCreateEnd becomes true only after the rows are built, so later openings reuse the
		// existing rows instead of requesting again.
		if(!m_isCreateEnd){
			
			StartCoroutine(RquestReleaseMusicList());
			
		}
	}
	
	IEnumerator RquestReleaseMusicList()
	{
		Select_NW_Manager.GetInst().RequestGetReleaseMusicList();
		while(!Select_NW_Manager.GetInst().IsAccessEnd()) {
			yield return null;
		}
		
		ReleaseMusicData[] releaseMusicList = Select_NW_Manager.GetInst().GetReleaseMusicList();
		
		for(int idx = 0 ; idx < releaseMusicList.Length ; ++ idx)
		{
			GameObject obj = Instantiate( m_releaseMusicPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
			
			// Parenting resets the inherited transform, so scale and local position are forced
			// back to defaults for the grid to lay out.
			obj.transform.parent = m_grid.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			
			obj.GetComponent<ReleaseMusicItem>().SetText(releaseMusicList[idx]);
		}
		
		m_grid.GetComponent<UIGrid>().repositionNow = true;
		
		// One frame passes so the grid can apply the reposition before the draggable panel resets
		// its scroll to the new content bounds.
		yield return null;
		
		m_grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		
		m_isCreateEnd = true;
	}
	
	public void Close()
	{
		StopCoroutine(RquestReleaseMusicList());
		StartCoroutine(CloseAnimWait());
	}
	
	IEnumerator CloseAnimWait()
	{
		m_animation.GetComponent<AnimationController>().PlayOutAnimation();
		
		yield return null; // アニメーションが終わっていない場合もあるので何フレームか待ちたい
		
		while( !m_animation.GetComponent<AnimationController>().IsAnimationEnd() )
		{
			yield return null;
		}
		
		if(m_closeAction != null) m_closeAction();
		
		gameObject.SetActive(false);
	}
	
}

/*
 * Fades a home-screen member photo in and out as it scrolls past the panel's centre. Each frame
 * the item's world X is compared with the scroll panel's X captured at Start, and the photo and
 * name alpha fall linearly with that distance. ChangeMyPhoto sets the ID and loads the texture
 * that the photo and the name item then show. When the item is close enough to count as centred,
 * it also shows or hides the side cursors according to m_isLeft and m_isRight.
 */
using UnityEngine;

public class HomePhotoItem : MonoBehaviour
{
	#region public変数
	public float posX;
	public float panelPosX;
	public GameObject m_photoObj;
	public GameObject m_scrollObj;
	public GameObject m_memberNameObj;
	#endregion
	#region private 変数
	private int m_id;						// IDが識別子
	private float m_alphaStartDist = 1.0f;	// アルファ値計算を始める距離
	private float m_alpha1Dist = 0.1f;		// アルファ値が1になる距離
	#endregion
	public bool m_isLeft;
	public bool m_isRight;
	public GameObject m_leftCursor;
	public GameObject m_rightCursor;

	public GameObject m_managerObj = null;

	// Use this for initialization
	void Start()
	{
		// Captured once, so later moves of the scroll object itself are not tracked; every
		// distance test measures this item against this fixed X.
		panelPosX = m_scrollObj.transform.position.x;
	}

	// Update is called once per frame
	void Update()
	{
		PhotoAndNameUpdate();
	}

	void PhotoAndNameUpdate()
	{
		posX = this.gameObject.transform.position.x;
		// 離れただけアルファ値は近づきます
		// アルファ値が1になるなら
		if (Mathf.Abs(panelPosX - posX) <= m_alpha1Dist)
		{
			// Within 0.1 units of the panel X the item counts as centred: both textures are fully
			// opaque, the name switches to this ID, and the cursors follow the edge flags.
			m_photoObj.GetComponent<UITexture>().alpha = 1;
			m_memberNameObj.GetComponent<UITexture>().alpha = 1;
			m_memberNameObj.GetComponent<HomeMemberNameItem>().ChangeName(m_id);

			ModelUpdate();

			// A true m_isLeft hides the left cursor and a false one shows it; the right cursor
			// follows m_isRight the same way.
			if (m_isLeft)
			{
				m_leftCursor.SetActive(false);
			}
			else
			{
				m_leftCursor.SetActive(true);
			}

			if (m_isRight)
			{
				m_rightCursor.SetActive(false);
			}
			else
			{
				m_rightCursor.SetActive(true);
			}

		}
		// アルファ値の割合を計算(0～1の間の値)
		else if (Mathf.Abs(panelPosX - posX) <= m_alphaStartDist)
		{
			// Alpha is 1 minus the distance: a gap of 0.4 gives alpha 0.6, and from a gap of 0.1
			// inward the branch above snaps it to 1.
			m_photoObj.GetComponent<UITexture>().alpha = m_alphaStartDist - Mathf.Abs(panelPosX - posX);
			m_memberNameObj.GetComponent<UITexture>().alpha = m_alphaStartDist - Mathf.Abs(panelPosX - posX);
			m_memberNameObj.GetComponent<HomeMemberNameItem>().ChangeName(m_id);
		}
		// アルファ値を0に
		else
		{
			m_photoObj.GetComponent<UITexture>().alpha = 0;
		}
	}

	void ModelUpdate()
	{
	}

	public void ChangeMyPhoto(int id)
	{
		m_id = id;

		// The ID is padded to four digits with leading zeros (7 becomes 0007) to build the
		// Resources path; the "as" cast yields null if nothing loads there or the asset is not a
		// Texture2D.
		Texture2D t =
			Resources.Load("UI/RealBody/member_phot_" + m_id.ToString("D4")) as Texture2D;

		this.m_photoObj.GetComponent<UITexture>().GetComponent<UITexture>().mainTexture = t;
		this.m_photoObj.SetActive(true);
	}

}

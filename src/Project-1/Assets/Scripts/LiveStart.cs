/*
 * Runs the opening of a live. Start hides the game-start object and loads member photos, picked by
 * CharacterCreate's character numbers, into two arrays of UITextures. Update pushes m_moveY into
 * CharacterControl every frame. Once m_liveStartTime has passed, it lowers m_moveY until it drops
 * below zero. It then shows the game-start object, destroys the intro objects and disables this
 * component.
 */
using UnityEngine;

public class LiveStart : MonoBehaviour
{
	/// <summary>
	/// Objects destroyed when the opening ends; m_liveStartObjectAll and m_memberSpriteObjects only
	/// receive photos.
	/// </summary>
	public GameObject[] m_liveStartObject;
	public GameObject[] m_liveStartObjectAll;
	public GameObject[] m_memberSpriteObjects;
	public GameObject m_gameStartObject;
	public float m_liveStartTime;
	private float m_time;

	public GameObject m_modelObject;

	private float m_moveY;



	// Use this for initialization
	void Start()
	{
		m_gameStartObject.SetActive(false);

		m_time = 0.0f;

		// Lowered by 0.001 per second after m_liveStartTime, so starting at 0.002 it goes below
		// zero about two seconds later.
		m_moveY = 0.002f;

		// Needs an object tagged model_parent carrying CharacterCreate; its m_charaNo_01 to
		// m_charaNo_06 pick the photos.
		CharacterCreate characterData = GameObject.FindGameObjectWithTag("model_parent").GetComponent<CharacterCreate>();

		///----------------------------------------
		/// 3Dえりや
		///----------------------------------------
		for(int i = 0; i < m_memberSpriteObjects.Length; i++)
		{
			// Slot i takes the photo for m_charaNo_0(i+1); entries past index 5 are left
			// untouched, and each slot adds its own AttachAssetBundleTexture component to this
			// object.
			if(i == 0)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_memberSpriteObjects[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_01, 1), true);
			}
			else if(i == 1)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_memberSpriteObjects[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_02, 1), true);
			}
			else if(i == 2)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_memberSpriteObjects[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_03, 1), true);
			}
			else if(i == 3)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_memberSpriteObjects[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_04, 1), true);
			}
			else if(i == 4)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_memberSpriteObjects[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_05, 1), true);
			}
			else if(i == 5)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_memberSpriteObjects[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_06, 1), true);
			}
		}

		// Same slot-to-character mapping as above, applied to the second array.
		for(int i = 0; i < m_liveStartObjectAll.Length; i++)
		{
			if(i == 0)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_liveStartObjectAll[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_01, 1), true);
			}
			else if(i == 1)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_liveStartObjectAll[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_02, 1), true);
			}
			else if(i == 2)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_liveStartObjectAll[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_03, 1), true);
			}
			else if(i == 3)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_liveStartObjectAll[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_04, 1), true);
			}
			else if(i == 4)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_liveStartObjectAll[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_05, 1), true);
			}
			else if(i == 5)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_liveStartObjectAll[i].GetComponent<UITexture>(), DataBase.GetMemberPhoto(characterData.m_charaNo_06, 1), true);
			}
		}


	
	}

	// Update is called once per frame
	void Update()
	{
		m_time += Time.deltaTime;

		// Sent every frame, so before m_liveStartTime the model keeps receiving the initial 0.002.
		m_modelObject.GetComponent<CharacterControl>().SetMoveY(m_moveY);

		if(m_liveStartTime < m_time)
		{
			// The amount scales with frame time, so the descent takes the same real time at any
			// frame rate.
			m_moveY -= Time.deltaTime * 0.001f;
			m_modelObject.GetComponent<CharacterControl>().SetMoveY(m_moveY);

			if(m_moveY < 0.0f)
			{
				m_gameStartObject.SetActive(true);
				for(int i = 0; i < m_liveStartObject.Length; i++)
				{
					GameObject.Destroy(m_liveStartObject[i].gameObject);
					// The component is disabled inside the loop, so Update stops only when
					// m_liveStartObject has at least one entry.
					this.gameObject.GetComponent<LiveStart>().enabled = false;
				}
			}
		}
	}

}

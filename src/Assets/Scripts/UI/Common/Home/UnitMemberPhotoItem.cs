/*
 * Shows one member's photo and name: ChangeMyPhoto stores the id, passes it to the name component,
 * loads the member photo texture onto the photo object and then shows it.
 */
using UnityEngine;

public class UnitMemberPhotoItem : MonoBehaviour 
{
	//フォトオブジェクトの取得
	public GameObject m_photoObj;

	//スクロールオブジェクトの取得
	public GameObject m_scrollObj;

	//メンバー名オブジェクトの取得
	public GameObject m_memberNameObj;

    //ID情報の貯蓄容量取得
	private int m_id;
	
	void Start()
	{
	}
	
	void Update()
	{
	}

    //メンバーの名前とメンバーのフォト設定
	void PhotoAndNameUpdate()
	{
	}

    //メンバーのフォトの変更
	public void ChangeMyPhoto(int id)
	{
		//受取ったメンバーのIDの取得
        m_id = id;
        m_memberNameObj.GetComponent<HomeMemberNameItem>().ChangeName(m_id);
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_photoObj.GetComponent<UITexture>().GetComponent<UITexture>(), DataBase.GetMemberPhoto(m_id, 1), true);
		m_photoObj.SetActive(true);
    }

}

using UnityEngine;

public class HomeMemberNameItem : MonoBehaviour {

	private int m_nameId;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//名前変更
	public void ChangeName(int nameId){
		// Loads only when the id changes, so the first call with id 0 loads nothing.
		if (m_nameId != nameId) {
			m_nameId = nameId;
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( gameObject.GetComponent<UITexture>(),DataBase.GetMemberNameMember(nameId),true);	
		}
	}
}

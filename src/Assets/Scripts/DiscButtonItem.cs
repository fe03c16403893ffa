using UnityEngine;

public class DiscButtonItem : MonoBehaviour {

	public int m_buttonNum;
	public GameObject m_cdManagerObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void OnClick(){
		// m_buttonNum is 1-based; PlayAuto subtracts one.
		m_cdManagerObj.GetComponent<CDHomeMenuItem>().PlayAuto(m_buttonNum);
	}

	public void PressButton(){
		m_cdManagerObj.GetComponent<CDHomeMenuItem>().PlayAuto(m_buttonNum);
	}
}

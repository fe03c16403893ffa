using UnityEngine;

public class ReconnectPopUp : MonoBehaviour {

	bool m_close;
	public GameObject m_label;

	// Use this for initialization
	void Start () {
		m_close = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Reconnect() {
		// m_close makes Restart and Destroy run only once, even if Reconnect is called again
		// before the object is gone.
		if ( !m_close ) {
			m_close = true;
			Network_Manager.GetInst().Restart();
			Destroy( this.gameObject );
		}
	}

	public
	void SetLabel( string str ) {
		m_label.GetComponent< UILabel >().text = str;
	}
}

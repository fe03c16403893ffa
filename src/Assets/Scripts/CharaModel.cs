/*
 * Keeps the split body and accessory nodes aligned with the animated head node. Once setup is
 * marked finished, each LateUpdate copies the head's local position and rotation onto whichever of
 * the two is set. Setup is either the three Setup calls followed by SetupFinish, or a single
 * SetupCharacter call.
 */
using UnityEngine;

public class CharaModel : MonoBehaviour {
	public Transform m_head;
	public Transform m_body;
	public Transform m_acc;
	
	private bool m_inited;
	
	void Start () {
	}

	void LateUpdate () {
		// The head must be assigned by this point; only the body and accessory are checked for
		// null.
		if(m_inited) {
			if (m_body) {
				m_body.localPosition = m_head.localPosition;
				m_body.localRotation = m_head.localRotation;
			}
			if(m_acc){
				m_acc.localPosition = m_head.localPosition;
				m_acc.localRotation = m_head.localRotation;
			}
		}
	}
	
	public void SetupHead(Transform head) {
		m_head = head;
	}
	
	public void SetupBody(Transform body) {
		m_body = body;
	}
	
	public void SetupAcc(Transform acc) {
		m_acc = acc;
	}
	
	public void SetupFinish() {
		m_inited = true;
	}
	
	public void SetupCharacter(Transform head, Transform body, Transform acc) {
		m_head = head;
		m_body = body;
		m_acc = acc;
		
		m_inited = true;
	}
}

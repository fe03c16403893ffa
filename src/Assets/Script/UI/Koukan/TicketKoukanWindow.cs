using UnityEngine;

public class TicketKoukanWindow : MonoBehaviour 
{
	public GameObject m_ticketNumLabel;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Refreshed every frame so the label follows g_ticketNum. "#,0" groups thousands, so 12345
		// shows as "12,345".
		m_ticketNumLabel.GetComponent<UILabel>().text = GameStateManager.g_ticketNum.ToString("#,0");
	}
}

/*
 * Confirmation dialog for a ticket exchange. SetTicketInfo fills the text, rarity stars and face
 * icon and keeps the info. Each button stores a yes or no result and hides the window, after which
 * a caller reads GetResult and GetInfo.
 */
using UnityEngine;

public class TicketKoukanConfirmWindow : MonoBehaviour 
{

	public GameObject m_titleLabel;
	public GameObject m_text1;
	public GameObject m_text2;
	public GameObject m_faceItem;
	public GameObject[] m_stars;

	enTicketKoukanConfYesNo m_result;
	stTicketItemInfo m_info;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public stTicketItemInfo GetInfo()
	{
		return m_info;
	}

	public enTicketKoukanConfYesNo GetResult()
	{
		return m_result;
	}

	public void SetTicketInfo(stTicketItemInfo info)
	{
		// Three lines: the ticket count, then text table 4 looked up by unit id, then table 9
		// looked up by kind.
		m_text1.GetComponent<UILabel>().text = "チケット" + info.m_ticketNum.ToString() + "枚と\n" + 
			SystemGlobalText.Instance.GetText(4, info.m_unitParam.id) + "\n" + 
			SystemGlobalText.Instance.GetText(9, info.m_unitParam.kind);

		for( int i = 0; i < m_stars.Length; i ++ ){
			// Star i is lit when rarity exceeds i, so rarity 3 shows stars 0 to 2 and hides the
			// rest.
			m_stars[i].SetActive( info.m_unitParam.rarity > i );
		}

		m_faceItem.GetComponent<CharacterFaceSelectIcon>().SetParam( null, info.m_unitParam );

		m_info = info;
	}

	public void ButtonFunction1()
	{
		m_result = enTicketKoukanConfYesNo.enYes;
		gameObject.SetActive(false);
	}

	public void ButtonFunction2()
	{
		m_result = enTicketKoukanConfYesNo.enNo;
		gameObject.SetActive(false);
	}
}

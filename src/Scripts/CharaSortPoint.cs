/*
 * Fills the sort-point labels in one of two modes: choice/max only, with the heart and ticket
 * group hidden, or all values shown.
 */
using UnityEngine;

public class CharaSortPoint : MonoBehaviour {

    public GameObject m_heartLabel;
    public GameObject m_ticketLabel;
    public GameObject m_choiceLabel;

    public GameObject m_ticketHeartObject;

    void Start () {
    }

    void Update () {
    }

    public void SetParamOnlyChoiceMember(int choice, int max) {
        m_ticketHeartObject.SetActive(false);
        // Padded to four digits, e.g. 7 of 120 reads 0007/0120.
        m_choiceLabel.GetComponent<UILabel>().text = choice.ToString("D4") + "/" + max.ToString("D4");
    }

    public void SetParamDispAll(int heart, int ticket, int choice, int max) {
        m_ticketHeartObject.SetActive(true);
        m_heartLabel.GetComponent<UILabel>().text = heart.ToString("#,0");
        m_ticketLabel.GetComponent<UILabel>().text  = ticket.ToString("#,0");
        // Two-digit padding here: 5 of 30 reads 05/30, and wider numbers are not cut.
        m_choiceLabel.GetComponent<UILabel>().text  = choice.ToString("D2") + "/" + max.ToString("D2");
    }
}

/*
 * Shows one object at a time from testGameObject. Start shows index 0, and TestButton moves to the
 * next index, wrapping to 0 after the last.
 */
using UnityEngine;

public class TestButtonMessage : MonoBehaviour
{
    void Start()
    {
        m_maxLength = testGameObject.Length;

        m_count = 0;

        for (int i = 0; i < m_maxLength; i++)
        {
            // The current object plays its Animation if it has one, or is otherwise activated;
            // other objects are deactivated only when they have no Animation.
            if (m_count == i)
            {
                if (testGameObject[i].GetComponent<Animation>() != null)
                {
                    testGameObject[i].GetComponent<Animation>().Play();
                }
                else
                {
                    testGameObject[i].SetActive(true);
                }
            }
            else
            {
                if (testGameObject[i].GetComponent<Animation>() == null)
                {
                    testGameObject[i].SetActive(false);
                    continue;
                }
            }
        }
    }

    void Update()
    {

    }

    void TestButton()
    {
        m_count++;
        // With 3 objects the index goes 0, 1, 2, 0; with none, m_count goes back to 0 and the loop
        // does nothing.
        if (m_maxLength <= m_count)
        {
            m_count = 0;
        }

        for (int i = 0; i < m_maxLength; i++)
        {
            if (m_count == i)
            {
                if (testGameObject[i].GetComponent<Animation>() != null)
                {
                    testGameObject[i].GetComponent<Animation>().Play();
                }
                else
                {
                    testGameObject[i].SetActive(true);
                }
            }
            else
            {
                if (testGameObject[i].GetComponent<Animation>() == null)
                {
                    testGameObject[i].SetActive(false);
                    continue;
                }
            }
        }
    }

    public GameObject[] testGameObject;

    private int m_maxLength;

    private int m_count;
}

/*
 * Shows one of the preset stage objects. Start hides them all. Each Update takes positive StageNo
 * and SongNo values from the live data, then turns on stage 4's base, or else the common base with
 * the light for song 4 or the default light. Objects are only switched on here, never off.
 */
using UnityEngine;

public class TestStageCreate : MonoBehaviour
{
    public GameObject m_stagBase000;
    public GameObject m_stagLight000_000;
    public GameObject m_stagLight000_004;

    public GameObject m_stagBase004;

    public int m_stageNo;
    public int m_songNo;

    void Start()
    {
        m_stagBase000.SetActive(false);
        m_stagLight000_000.SetActive(false);
        m_stagLight000_004.SetActive(false);

        m_stagLight000_004.SetActive(false);
        m_stagBase004.SetActive(false);
    }

    void Update()
    {
        if (0 < GameStateManager.g_LiveData.StageNo)
        {
            m_stageNo = GameStateManager.g_LiveData.StageNo;
        }

        if (0 < GameStateManager.g_LiveData.SongNo)
        {
            m_songNo = GameStateManager.g_LiveData.SongNo;
        }

        if (m_stageNo == 4)
        {
            m_stagBase004.SetActive(true);
        }
        else
        {
            m_stagBase000.SetActive(true);
            if (m_songNo == 4)
            {
                m_stagLight000_004.SetActive(true);
            }
            else
            {
                m_stagLight000_000.SetActive(true);
            }
        }
    }
}

/*
 * Shows a window that lists stage items built from GameStateManager.g_outputResultData and plays
 * in and out through an AnimationController. CreateWindow creates one StageOpenItem per matching
 * song, optionally followed by locked next songs with their unlock rank, and moves the window into
 * its play step. Update then advances through play, a wait for PressDecide, the out animation and
 * the end step, and hides the object at the end so that IsEnd reports true. StageOpenItem loads
 * its banners as asset bundle textures, picks a group sprite from four flags, and draws an unlock
 * rank by showing the digit container whose range holds the rank.
 */
using UnityEngine;
using System.Collections;

public class StageOpenItem : MonoBehaviour
{
    public UITexture m_songName;
    public UITexture m_stageName;
    public GameObject m_groupLabel;
    public GameObject m_musicLock;
    public GameObject m_numberSet;
	public GameObject m_endLine;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        m_groupLabel = null;
        m_songName = null;
        m_stageName = null;
    }



    public void SetText(int songid, int stageid, bool akbFlag, bool skeFlag, bool nmbFlag, bool hktFlag)
    {
        // SetUnlockRank turns the lock display back on, so for locked items it must be called
        // after this method.
        m_musicLock.SetActive(false);

        // Each call adds two new AttachAssetBundleTexture components to this object: one for the
        // stage texture and one for the song banner.
        this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_stageName, DataBase.GetStageBgTextAdress(stageid), true);
        this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_songName, DataBase.GetMusicTitleBanner(songid), true);

        string head = "charactor_face_group";
        string[] groupSpriteTail = { "_akb_ske", "_akb", "_ske", "_nmb", "_hkt" };

        // The combined tail is the fallback when no flag is set. Otherwise the first true flag in
        // the order akbFlag, skeFlag, nmbFlag, hktFlag wins; for example, skeFlag and nmbFlag both
        // true gives the _ske sprite.
        m_groupLabel.GetComponent<UISprite>().spriteName = head + groupSpriteTail[0];
        if (akbFlag)
        {
            m_groupLabel.GetComponent<UISprite>().spriteName = head + groupSpriteTail[1];
        }
        else if (skeFlag)
        {
            m_groupLabel.GetComponent<UISprite>().spriteName = head + groupSpriteTail[2];
        }
        else if (nmbFlag)
        {
            m_groupLabel.GetComponent<UISprite>().spriteName = head + groupSpriteTail[3];
        }
        else if (hktFlag)
        {
            m_groupLabel.GetComponent<UISprite>().spriteName = head + groupSpriteTail[4];
        }
    }



    public void SetUnlockRank(int rank)
    {
        m_musicLock.SetActive(true);

        foreach (GameObject go in m_numberSet.GetChildren())
        {
            // Children whose names contain _digit are digit containers. The name with _digit
            // removed must parse as an integer n, or int.Parse throws.
            if (go.name.IndexOf("_digit") != -1)
            {
                string s = go.name;
                int n = int.Parse(s.Replace("_digit", ""));

                // A container is shown only when the rank falls in the range n to n*10-1. For
                // example, n of 10 covers ranks 10 to 99 and n of 1 covers ranks 1 to 9. A rank
                // outside every range, such as 0, leaves all containers hidden.
                if (rank >= n && rank < n * 10)
                {
                    go.SetActive(true);

                    string rankS = "" + rank;

                    foreach (GameObject g in go.GetChildren())
                    {

                        if (g.name.IndexOf("sprite_") != -1)
                        {
                            // The number after sprite_ counts digit positions from the right. For
                            // rank 42, sprite_1 shows 2 and sprite_2 shows 4; a position beyond
                            // the rank's length would index outside the string.
                            int keta = int.Parse(g.name.Replace("sprite_", ""));

                            string spriteS = rankS[rankS.Length - keta].ToString();
                            string spriteName = "music_lock_num_" + spriteS;

                            g.GetComponent<UISprite>().spriteName = spriteName;
                        }
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }
    }
}

public class StageOpenWindow : MonoBehaviour
{
    enum enOpenStep
    {
        enInit,
        enPlay,
        enWait,
        enOut,
        enEnd,
    };

    public GameObject m_Prefab;
    public GameObject m_Grid;
    public AnimationController m_animCon;
    public GameObject m_button;

    bool m_pushButton;
    /// <summary>
    /// Starts as enInit, the enum default, and stays there until CreateWindow sets enPlay. Update
    /// does nothing in enInit or enEnd.
    /// </summary>
    enOpenStep m_step;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        switch (m_step)
        {
            case enOpenStep.enInit:
                break;
            case enOpenStep.enPlay:
                if (m_animCon.IsAnimationEnd())
                {
                    m_step = enOpenStep.enWait;
                    m_button.SetActive(true);
                }
                break;
            case enOpenStep.enWait:
                // m_pushButton is only checked in enWait, so a PressDecide during the in animation
                // takes effect as soon as the wait step begins.
                if (m_pushButton)
                {
                    m_step = enOpenStep.enOut;
                    m_animCon.PlayOutAnimation();
                    m_button.SetActive(true);
                }
                break;
            case enOpenStep.enOut:
                if (m_animCon.IsAnimationEnd())
                {
                    m_step = enOpenStep.enEnd;
                    // Deactivating the object stops further Update calls, while IsEnd keeps
                    // reporting enEnd to the caller.
                    this.gameObject.SetActive(false);
                }
                break;
            case enOpenStep.enEnd:
                break;
        }
    }

    public void CreateWindow(bool newsonng)
    {
        this.gameObject.SetActive(true);
        m_animCon.PlayInAnimation();
        m_step = enOpenStep.enPlay;

        GameObject lastItem = null;

        for (int createCount = 0; createCount < GameStateManager.g_outputResultData.songData.Length; createCount++)
        {
            // Only songs whose newSongFlag equals the argument get an item; for example, passing
            // false lists only the songs not flagged new.
            if (GameStateManager.g_outputResultData.songData[createCount].newSongFlag != newsonng) continue;

            GameObject itemObj = Instantiate(m_Prefab, Vector3.zero, Quaternion.identity) as GameObject;
            itemObj.transform.parent = m_Grid.transform;
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = Vector3.zero;

            itemObj.GetComponent<StageOpenItem>().SetText(GameStateManager.g_outputResultData.songData[createCount].musicId,
                                                          GameStateManager.g_outputResultData.songData[createCount].stageId,
                                                          GameStateManager.g_outputResultData.songData[createCount].akbFlag,
                                                          GameStateManager.g_outputResultData.songData[createCount].skeFlag,
                                                          GameStateManager.g_outputResultData.songData[createCount].nmbFlag,
                                                          GameStateManager.g_outputResultData.songData[createCount].hktFlag);

            lastItem = itemObj;
        }

        // For the new song list, the next songs are appended after the matching items. Before they
        // are added, the last matching item's m_endLine is turned on, provided at least one
        // matching item was created.
        if (newsonng)
        {
            if (GameStateManager.g_outputResultData.nextSongData != null)
            {
                if (lastItem != null)
                {
                    lastItem.GetComponent<StageOpenItem>().m_endLine.SetActive(true);
                }

                for (int createCount = 0; createCount < GameStateManager.g_outputResultData.nextSongData.Length; createCount++)
                {
                    GameObject itemObj = Instantiate(m_Prefab, Vector3.zero, Quaternion.identity) as GameObject;
                    itemObj.transform.parent = m_Grid.transform;
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.transform.localPosition = Vector3.zero;

                    itemObj.GetComponent<StageOpenItem>().SetText(GameStateManager.g_outputResultData.nextSongData[createCount].musicId,
                                                                  GameStateManager.g_outputResultData.nextSongData[createCount].stageId,
                                                                  GameStateManager.g_outputResultData.nextSongData[createCount].akbFlag,
                                                                  GameStateManager.g_outputResultData.nextSongData[createCount].skeFlag,
                                                                  GameStateManager.g_outputResultData.nextSongData[createCount].nmbFlag,
                                                                  GameStateManager.g_outputResultData.nextSongData[createCount].hktFlag);

                    // Called after SetText because SetText hides the lock display and
                    // SetUnlockRank shows it again.
                    itemObj.GetComponent<StageOpenItem>().SetUnlockRank(GameStateManager.g_outputResultData.nextSongData[createCount].unlockRank);
                }
            }
        }

        // The items are instantiated in this frame, and the coroutine puts off the grid reposition
        // and panel reset until the next frame.
        StartCoroutine(ResetPosition());
    }

    public bool IsEnd()
    {
        return m_step == enOpenStep.enEnd;
    }

    public void PressDecide()
    {
        m_pushButton = true;
    }

    IEnumerator ResetPosition()
    {
        // Waits one frame, then asks the grid to reposition its children and the parent draggable
        // panel to reset its position.
        yield return null;
        m_Grid.GetComponent<UIGrid>().repositionNow = true;
        m_Grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
    }
}

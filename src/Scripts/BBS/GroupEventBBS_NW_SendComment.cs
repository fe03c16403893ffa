/*
 * Request object for the bbs_post API. SetComment and SetBBSID store the text and board type, and
 * SetFormParam sends them as post and bbs_type. Analysis parses the reply, which includes a
 * refreshed page of the board, into m_info returned by GetInfo.
 */
using UnityEngine;
using System;

public class GroupEventBBS_NW_SendComment : Network_NW_Base 
{

    public string m_comment;
    public bool m_can_ward;
    public GroupEventBBSInfo m_info;
    public int m_bbs_id;

    public void SetComment(string t_comment)
    {
        m_comment = t_comment;
    }

    public bool GetCanWard()
    {
        return m_can_ward;
    }

    public GroupEventBBSInfo GetInfo()
    {
        return m_info;
    }

    public void SetBBSID(int t_id)
    {
        m_bbs_id = t_id;
    }

    protected override void InitNetwork()
    {
        SetApiName("bbs_post");
    }

    protected override void SetFormParam()
    {
        AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
        AddField("page", "bbs", false);
        AddField("func", "bbs_post", false);
        AddField("aol_id", GameStateManager.GetAolId());
        AddField("platform", GameDefine.GetPlatForm());
        AddField("bbs_type", m_bbs_id);
        AddField("post", m_comment, true);   
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);
        // On a non-zero ERROR only the message is read. The other fields, including m_resume, keep
        // the values from this object's previous successful parse.
        m_info.m_status = GetInt("ERROR");
        if (m_info.m_status != 0)
        {
            m_info.m_error_msg = GetString("ERROR_MSG");
        }
        else
        {
            m_info.m_title = GetString("TITLE"); ;
            m_info.m_time = GetInt("TIME");
            m_info.m_page = GetInt("PAGE");
            m_info.m_max_page = GetInt("MAX_PAGE");
            m_info.m_resume = GetString("RESUME");
            JSONObject field = stData.jsonApiData.GetField("LIST");
            // If the printed list lacks VALID, m_data ends up null, and the board then shows no
            // rows and hides the scroll bar.
            m_info.m_data = new GroupEventBBSData[field.Count];
            string str = field.print();
            if (str.IndexOf("VALID") == -1)
            {
                m_info.m_data = null;
            }
            else
            {
                for (int i = 0; i < field.Count; i++)
                {
                    SetMainJsonObj(field[i]);
                    m_info.m_data[i].m_valid = GetInt("VALID");
                    // Only live posts (VALID 1) get id, author, name, avatar, rank, time, text and
                    // hash; the hash is what DeleteComment and BBSReport send.
                    if (m_info.m_data[i].m_valid == 1)
                    {
                        m_info.m_data[i].m_id = GetInt("ID");
                        m_info.m_data[i].m_aol_id = GetInt("AOL_ID");
                        m_info.m_data[i].m_name = GetString("NAME");
                        m_info.m_data[i].m_avatarId = GetInt("AVATAR_ID");
                        m_info.m_data[i].m_rank = GetInt("RANK");
                        m_info.m_data[i].m_comment_time = GetInt("TIME");
                        m_info.m_data[i].m_comment = GetString("POST");
                        m_info.m_data[i].m_hash = GetString("HASH");
                    }
                }
            }
        }
    }
}

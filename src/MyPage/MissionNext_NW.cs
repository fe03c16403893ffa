/*
 * Requests the next mission theme from the mission_next API and stores its title in
 * GameStateManager.g_nextThemeString. The base class drives the calls: InitNetwork names the API,
 * SetFormParam builds the form, and Analysis parses the reply.
 */
using UnityEngine;

public class MissionNext_NW : Network_NW_Base
{
    public MissionNext_NW()
        : base()
    {
    }

    protected override void InitNetwork()
    {
        SetApiName("mission_next");
    }

    protected override void SetFormParam()
    {
        DebugPrint_Normal("MissionNext_NW : START");
        AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
        AddField("page", "mission", false);
        AddField("func", "mission_next", false);
        AddField("aol_id", GameStateManager.GetAolId());
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);

        // With no LIST field the method returns and leaves g_nextThemeString as it was.
        JSONObject jsonNextData = stData.jsonApiData.GetField("LIST");
        if(jsonNextData == null)
        {
            return;
        }
        // Switching the main object makes GetString read TITLE from inside LIST.
        SetMainJsonObj(jsonNextData);

        GameStateManager.g_nextThemeString = GetString("TITLE");
    }
}

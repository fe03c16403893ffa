//**********************************************************
/// <summary>
/// ロード画面処理
/// </summary>
//**********************************************************

using UnityEngine;
using System.Collections;


/// <summary>
/// Runs once when its scene starts. It sends one POST for each entry of LoadManager.outPutStr, one
/// after another, stores each reply, and then moves to LoadManager.nextSceneName. A transport
/// failure or a RES_CODE other than 1 ends the run on another scene instead.
/// </summary>
public class LoadInfo : MonoBehaviour {
    /// <summary>
    /// Unity runs this IEnumerator as a coroutine, so each yield on a WWW request suspends it until
    /// that reply arrives, and requests never overlap. Callers must fill outPutStr, apiPage,
    /// apiFunc and nextSceneName in LoadManager before this scene loads. apiPage and apiFunc need
    /// at least as many entries as outPutStr.
    /// </summary>
    private IEnumerator Start()
    {
        WWWForm   form;
        



        // Both result arrays get one slot per request, indexed like outPutStr, apiPage and
        // apiFunc. With no requests they are empty, the loop below is skipped, and the next scene
        // loads at once.
        if (LoadManager.outPutStr.Length <= 0)
        {
            LoadManager.inPutData = new JSONObject[0];
            LoadManager.inPutDataAll = new JSONObject[0];
        }
        else
        {
            LoadManager.inPutData = new JSONObject[LoadManager.outPutStr.Length];
            LoadManager.inPutDataAll = new JSONObject[LoadManager.outPutStr.Length];
        }

        for (int n = 0; n < LoadManager.outPutStr.Length; ++n)
        {
            // A fresh form per request keeps fields from one call out of the next.
            form    = new WWWForm();
            // platform and apiVer are reassigned on every pass, so values a caller stored in
            // LoadManager are replaced by these before being sent.
            LoadManager.platform = "2";
            // aol_id is sent only when it is nonzero; with 0 the field is left out of the form.
            if (LoadManager.aolId != 0)
            {
                form.AddField("aol_id",LoadManager.aolId.ToString());
            }
            if (LoadManager.platform != null)
            {
                form.AddField("platform",LoadManager.platform);
            }
            LoadManager.apiVer = "1";
            if (LoadManager.apiVer != null)
            {
                form.AddField("api_ver",LoadManager.apiVer);
            }
            // A null page or func entry leaves that field out rather than sending an empty value.
            if (LoadManager.apiPage[n] != null)
            {
                form.AddField("page",LoadManager.apiPage[n]);

            }
            if (LoadManager.apiFunc[n] != null)
            {
                form.AddField("func",LoadManager.apiFunc[n]);
            }

            string strSssionId;
            strSssionId = PlayerPrefs.GetString("guid");

            // The guid is the value stored in PlayerPrefs under "guid". When none is stored, or it
            // is empty, the fixed text on the else branch is sent instead.
            if (!string.IsNullOrEmpty(strSssionId))
            {
                form.AddField("guid",PlayerPrefs.GetString("guid"));
            }
            else
            {
                form.AddField("guid","1234");
            }

            int cnt = 0;
            // Each key of this request's Hashtable becomes a form field holding its value's
            // ToString text. A null value would throw here, before anything is sent.
            foreach (string key in LoadManager.outPutStr[n].Keys)
            {
                form.AddField(key, LoadManager.outPutStr[n][key].ToString());
                cnt++;
            }

            WWW     www;
            // Every request goes to the same endpoint path under GameDefine.sc_strServerPath_API;
            // only the form fields differ between requests.
            www = new WWW(GameDefine.sc_strServerPath_API + "aol/aol.php", form);

            yield return    www;



            // A null error means the transfer succeeded. The body is then parsed three times: once
            // for RES_DATA, once kept whole, and once for SetUserData.
            if (www.error == null)
            {

                LoadManager.inPutData[n] = new JSONObject(www.text).GetField("RES_DATA");
                LoadManager.inPutDataAll[n] = new JSONObject(www.text);

                // User fields in RES_USER are copied into GameStateManager after every successful
                // reply, so a later request in the same run overwrites values from an earlier one.
                SetUserData(new JSONObject(www.text));

                // With no next scene set, the error scene is requested, yet this pass still goes
                // on to the RES_CODE check below.
                if (LoadManager.nextSceneName == null)
                {
                    GameStateManager.LoadLevel("error");
                }

                //---------------------
                // 追加 2012/12/19 Error処理を一律でこちらで行う様に
                if ( int.Parse( LoadManager.inPutDataAll[n].GetField( "RES_CODE" ).ToString() ) != 1 )
                {
                    // エラー那箇所に飛ばす
                    GameStateManager.LoadLevel("Op");
					// Leaving the coroutine here skips the remaining requests and the final scene
					// change, and leaves inPutData and inPutDataAll null at every index after n.
					yield break;
                }
                //---------------------


            }
            else
            {
                // A transport error sends the player to the error scene and stops, so the slots
                // from n onward stay null.
                GameStateManager.LoadLevel("error");
                yield break;
            }


        }

        // Assets no longer referenced are released before the scene change, which is reached only
        // when every request succeeded with RES_CODE 1.
        Resources.UnloadUnusedAssets();
        GameStateManager.LoadLevel(LoadManager.nextSceneName);
    }

    //ユーザー情報( RES_USER )の読み込み( APIの返信からも呼ばれる )
    public static void SetUserData(JSONObject jsonRes)
    {
                // Runs only when the reply has RES_USER; replies without it leave
                // LoadManager.UserData and every GameStateManager value untouched.
                if (jsonRes.GetField("RES_USER") != null)
                {
                    LoadManager.UserData = jsonRes.GetField("RES_USER");

                    // Each key is copied only when present, so the reply may carry a subset and
                    // absent keys keep their previous values. A value whose text is not an integer
                    // makes int.Parse throw a FormatException, and every key after it is skipped.
                    if (LoadManager.UserData.GetField("OTOISI") != null)
                    {
                        GameStateManager.g_freeStoneNum = int.Parse(LoadManager.UserData.GetField("OTOISI").ToString());
                    }

                    if (LoadManager.UserData.GetField("OTOISI_CHARGE") != null)
                    {
                        GameStateManager.g_PayStoneNum = int.Parse(LoadManager.UserData.GetField("OTOISI_CHARGE").ToString());
                    }

                    if (LoadManager.UserData.GetField("HEART") != null)
                    {
                        GameStateManager.g_heartNum = int.Parse(LoadManager.UserData.GetField("HEART").ToString());
                    }

                    if (LoadManager.UserData.GetField("HEART_MAX") != null)
                    {
                        GameStateManager.g_heartMaxNum = int.Parse(LoadManager.UserData.GetField("HEART_MAX").ToString());
                    }

                    if (LoadManager.UserData.GetField("FAVORITE_MEMBER") != null)
                    {
                        GameStateManager.g_oshimenId = int.Parse(LoadManager.UserData.GetField("FAVORITE_MEMBER").ToString());
                    }

                    if (LoadManager.UserData.GetField("FAVORITE_PICTURE") != null)
                    {
                        GameStateManager.g_oshimenPictureId = int.Parse(LoadManager.UserData.GetField("FAVORITE_PICTURE").ToString());
                    }

                    if (LoadManager.UserData.GetField("TICKET") != null)
                    {
                        GameStateManager.g_ticketNum = int.Parse(LoadManager.UserData.GetField("TICKET").ToString());
                    }

                    if (LoadManager.UserData.GetField("USER_RANK") != null)
                    {
                        GameStateManager.g_userRank = int.Parse(LoadManager.UserData.GetField("USER_RANK").ToString());
                    }

                    if (LoadManager.UserData.GetField("USER_EXP") != null)
                    {
                        GameStateManager.g_expNum = int.Parse(LoadManager.UserData.GetField("USER_EXP").ToString());
                    }

                    if (LoadManager.UserData.GetField("USER_EXP_MAX") != null)
                    {
                        GameStateManager.g_expMaxNum = int.Parse(LoadManager.UserData.GetField("USER_EXP_MAX").ToString());
                    }

                    if (LoadManager.UserData.GetField("LP_NOW") != null)
                    {
                        GameStateManager.g_lifePointNum = int.Parse(LoadManager.UserData.GetField("LP_NOW").ToString());
                    }

                    if (LoadManager.UserData.GetField("LP_MAX") != null)
                    {
                        GameStateManager.g_lifePointMaxNum = int.Parse(LoadManager.UserData.GetField("LP_MAX").ToString());
                    }

                    //---------------------
                    // 追加 2012/10/22

                    if (LoadManager.UserData.GetField("LP_FRAC") != null)
                    {
                        GameStateManager.g_lifePointFrac = int.Parse(LoadManager.UserData.GetField("LP_FRAC").ToString());
                    }
                    if (LoadManager.UserData.GetField("LP_TIME") != null)
                    {
                        GameStateManager.g_lifePointPrevTime = int.Parse(LoadManager.UserData.GetField("LP_TIME").ToString());
                    }
                    if (LoadManager.UserData.GetField("LP_ONE_SECOND") != null)
                    {
                        GameStateManager.g_lifePointOneSecond = int.Parse(LoadManager.UserData.GetField("LP_ONE_SECOND").ToString());
                    }
                    //---------------------

                    //------------------------
                    // 2013/01/29 ユーザ情報追加
                    if (LoadManager.UserData.GetField( "FRIEND_MAX" ) != null)
                    {
                        GameStateManager.MAX_FRIEND_NUM = int.Parse( LoadManager.UserData.GetField( "FRIEND_MAX" ).ToString() );
                    }
                    if (LoadManager.UserData.GetField("CHARACTER_MAX") != null)
                    {
                        GameStateManager.MAX_CHARA_NUM = int.Parse( LoadManager.UserData.GetField( "CHARACTER_MAX" ).ToString() );
                    }

                    // ユーザグループ
                    if ( LoadManager.UserData.GetField( "SELECT_GROUP" ) != null )
                    {
                        int id;

                        id  = int.Parse( LoadManager.UserData.GetField( "SELECT_GROUP" ).ToString() );
                        // The integer is cast to SELECTED_GROUP without a range check, so a number
                        // that matches no named member is still stored.
                        GameStateManager.g_selectedGroup    = ( SELECTED_GROUP )id;
                    }
                    if ( LoadManager.UserData.GetField( "CHANGED_GROUP" ) != null )
                    {
                        GameStateManager.g_changedGroup = int.Parse( LoadManager.UserData.GetField( "CHANGED_GROUP" ).ToString() );
                    }
                    if ( LoadManager.UserData.GetField( "SELECTED_AKB" ) != null )
                    {
                        GameStateManager.g_selectedAKB  = int.Parse( LoadManager.UserData.GetField( "SELECTED_AKB" ).ToString() );
                    }
                    if ( LoadManager.UserData.GetField( "SELECTED_SKE" ) != null )
                    {
                        GameStateManager.g_selectedSKE  = int.Parse( LoadManager.UserData.GetField( "SELECTED_SKE" ).ToString() );
                    }
                    if ( LoadManager.UserData.GetField( "SELECTED_NMB" ) != null )
                    {
                        GameStateManager.g_selectedNMB  = int.Parse( LoadManager.UserData.GetField( "SELECTED_NMB" ).ToString() );
                    }
                    if ( LoadManager.UserData.GetField( "SELECTED_HKT" ) != null )
                    {
                        GameStateManager.g_selectedHKT  = int.Parse( LoadManager.UserData.GetField( "SELECTED_HKT" ).ToString() );
                    }

                    // This overwrites any LP_TIME value stored above. After every call with
                    // RES_USER, g_lifePointPrevTime holds Time.realtimeSinceStartup at the moment
                    // of parsing, in seconds since the app started.
                    GameStateManager.g_lifePointPrevTime = Time.realtimeSinceStartup;
                    //------------------------
                }
    }
}

/// <summary>
/// Request that clears a mail's new flag. The mail id and page come from MailBox_NW_Manager, so
/// RequestMailRead stores the id before StartAccess.
/// </summary>
public class MailNewOff_NW : Network_NW_Base
{
    #region -- delegate methods	-----------------------
    /// <summary>
    /// Initializes the network.
    /// </summary>
    protected override void InitNetwork()
    {
    }

    /// <summary>
	/// Sets the form param.
	/// </summary>
    protected override void SetFormParam()
    {
        DebugPrint_Normal("GetMailData_NW : START");
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion);
        AddField("page", "mail");
        AddField("func", "mail_admin_new_off");
        AddField("aol_id", GameStateManager.GetAolId());
        // Read when the form is built, so this is the id from the most recent GetPresent,
        // DeleteMail or RequestMailRead call.
        AddField("mail_id", MailBox_NW_Manager.GetInst().GetMailId());
        AddField("page_id", MailBox_NW_Manager.GetInst().GetMailPage());
    }
    #endregion
    
    #region -- private method-functions-----------------------
    /// <summary>
    /// Analysis the specified api_body and param.
    /// </summary>
    /// <param name="stData">Received data.</param>
    protected override void Analysis(stReceivedApiData stData)
    {
    }
    #endregion
}

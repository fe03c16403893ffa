/// <summary>
/// Holds one server's alias, API base and asset root, as parsed from one line of the debug server
/// list.
/// </summary>
public class ServerInfo
{
    public string alias;
    public string api;
    public string asset;

    public ServerInfo(string stAlias, string stAPI, string stAsset)
    {
        alias = stAlias;
        api = stAPI;
        asset = stAsset;
    }
}

/// <summary>
/// One file entry: path, version, and whether it is flagged for download.
/// </summary>
public class stFirstDownloadInfo
{
	public string				m_sPath;
	public int					m_iVersion;
	public bool					m_bDownload;
}

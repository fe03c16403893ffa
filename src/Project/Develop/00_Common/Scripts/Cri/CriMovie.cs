/*
 * Plays one of a fixed set of movie files on a mesh through a CRI Mana movie controller. Play
 * prepares the file chosen by an enum value and sets m_WaitPrep. Update then waits until the
 * controller has a material and movie info, calls Flip to set the texture mapping and start the
 * player, and shows the mesh once playback time passes zero. When the movie ends, Update destroys
 * the object if m_autoDestroy is set. Without a Pro license, the methods skip the player and
 * report the movie as ended and stopped.
 */
using UnityEngine;

//CriWare動画クラス
public class CriMovie : MonoBehaviour
{
    public MeshRenderer m_mesh; //映像を映し出すメッシュ

    public CriManaMovieController m_criMana;    //動画を流すコンポーネント

    public bool m_playOnStart; //始まったときに再生を開始するかどうか
    public bool m_autoDestroy; //終了したら消滅するかどうか

    private bool m_WaitPrep;

    /// <summary>
    /// ムービー判別
    /// </summary>
    public enum EMovieType
    {
        /// <summary>
        /// Each value indexes csMovieName, so the enum and the array must stay in the same order
        /// and length.
        /// </summary>
        eMOVIE_01_READYGO = 0,
        eMOVIE_02_LIVE_SUCCESS,
        eMOVIE_03_RANKUP,
        eMOVIE_OP,
        eMOVIE_OVERTURE,
        eMOVIE_NEWSONG,
        eMOVIE_NEWMEMBER,
        eMOVIE_EXCELLENT,
        eMOVIE_EVENT,
		eMOVIE_OP_SKE,
        eMOVIE_OVERTURE_SKE,
		eMOVIE_OP_NMB,
        eMOVIE_OVERTURE_NMB,
		eMOVIE_OP_HKT,
        eMOVIE_OVERTURE_HKT,
    };


    //動画の名前一覧
    private static readonly string[] csMovieName =
        {
            "01_readygo/01_readygo.usm",
            "02_livesuccess/02_livesuccess.usm",
            "03_rankup/03_rankup.usm",
            "title/title.usm",
            "04_overture_short/04_overture_short.usm",
            "05_newsong/05_newsong.usm",
            "06_newmember/06_newmember.usm",
            "07_excellent/07_excellent.usm",
            "08_event/08_event.usm",
			"title_SKE/title_SKE.usm",
            "04_overture_short_SKE/04_overture_short_SKE.usm",
			"title_NMB/title_NMB.usm",
            "04_overture_short_NMB/04_overture_short_NMB.usm",
			"title_HKT/title_HKT.usm",
            "04_overture_short_HKT/04_overture_short_HKT.usm",
        };


    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // The player's starting volume comes from the shared SoundManager BGM volume.
        if (m_criMana)
        {
            // 初期設定
            m_criMana.player.SetVolume(SoundManager.Instance.volume.BGM);
        }
    }

    /// <summary>
    /// ムービーを再生する。
    /// </summary>
    /// <param name="type"></param>
    public void Play(EMovieType type)
    {
        if (!Application.HasProLicense()) return;

        // type is cast to an index into csMovieName; for example, eMOVIE_03_RANKUP is 2.
        string movieFile = "Movie/" + csMovieName[(int)type];

        m_criMana.player.SetFile(null, Util_Common.CachesDirectoryPath(movieFile));
        // Prepare only readies the file. Flip calls Start later, once Update sees both the
        // material and the movie info.
        m_criMana.player.Prepare();

        m_WaitPrep = true;
    }


    /// <summary>
    /// 反転する
    /// </summary>
    void Flip()
    {
        // Ratio of the displayed size to the decoded size. For example, 1280 shown out of 1296
        // gives about 0.988, so the part outside the display area is cropped.
        float dispRateX =
            (float)m_criMana.player.movieInfo.dispWidth / (float)m_criMana.player.movieInfo.width;

        float dispRateY =
            (float)m_criMana.player.movieInfo.dispHeight / (float)m_criMana.player.movieInfo.height;

        //上下反転
        float offX = dispRateX;
        // A negative scale with an offset equal to the ratio maps texture coordinate 0 to the
        // ratio and 1 to 0, mirroring each axis while keeping the crop.
        float scaleX = -dispRateX;
        float offY = dispRateY;
        float scaleY = -dispRateY;

        Material material = m_criMana.material;
        material.mainTextureScale = new Vector2(scaleX, scaleY);
        material.mainTextureOffset = new Vector2(offX, offY);

        m_criMana.material = material;

        // 再生開始
        m_criMana.player.Start();
    }

    // Update is called once per frame
    void Update()
    {
        if (IsPlaying())
        {
            // The mesh stays hidden until the player's time has moved past zero.
            if (!m_mesh.enabled &&
                m_criMana.player.GetTime() > 0.0f)
            {
                m_mesh.enabled = true;
            }
        }
        else if(IsEnd())
        {
            // Without a Pro license IsEnd is always true, so with m_autoDestroy set the object is
            // destroyed on the first Update.
            if (m_autoDestroy == true)
            {
                Destroy(this.gameObject);
            }
        }

        if (m_WaitPrep)
        {
            // Keeps polling each frame until both the material and the movie info exist, since
            // Flip needs both.
            if( m_criMana.material == null )
            {
                return;
            }

            CriMana.MovieInfo movieData = m_criMana.player.movieInfo;
            if (movieData == null)
            {
                return;
            }

            Flip();

            m_WaitPrep = false;
        }

    }

    /// <summary>
    /// ムービー再生中かを確認する
    /// </summary>
    /// <returns></returns>
    public bool IsPlaying()
    {
        if (!Application.HasProLicense()) return false;

        return m_criMana.player.status == CriMana.Player.Status.Playing;
    }

    /// <summary>
    /// ムービーが終了しているかチェックする
    /// </summary>
    /// <returns></returns>
    public bool IsEnd()
    {
        if (!Application.HasProLicense()) return true;

        return m_criMana.player.status == CriMana.Player.Status.PlayEnd;
    }

    /// <summary>
    /// ムービーが停止しているかチェックする
    /// </summary>
    /// <returns></returns>
    public bool IsStop()
    {
        if (!Application.HasProLicense()) return true;

        return m_criMana.player.status == CriMana.Player.Status.Stop;
    }

    /// <summary>
    /// ムービーを停止させる。
    /// </summary>
    public void StopMovie()
    {
        if (!Application.HasProLicense()) return;

        m_criMana.player.Stop();
    }

    /// <summary>
    /// 再生終了後自動消滅をさせる
    /// </summary>
    /// <param name="auto"></param>
    public void SetEndAutoDestroy(bool auto)
    {
        m_autoDestroy = auto;
    }
}

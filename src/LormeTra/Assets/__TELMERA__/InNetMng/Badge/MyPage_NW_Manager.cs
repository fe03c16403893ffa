/*
 * Requests one page of badges of a given type and turns the response into a BadgeData. The
 * response's LIST rows are read in order. A row whose PARENT is non-zero and equals the id of the
 * row just before is not added as a new entry; its values go into that entry's Ch fields instead.
 * The compacted array is handed to Badge_NW_Manager's single instance for the screens to read.
 */
using Function.DefineClass;
using Function.EventBus;

//----------
//バッジ
//----------


/*
 * バッジリスト取得
 */
public class Badge_NW_GetList : Network_NW_Base
{
	private EBadgeType m_type;
	private BadgeData m_data;
	/// <summary>
	/// Pages start at 1 unless SetPage is called before the access.
	/// </summary>
	private int m_page = 1;

	//----------------------
	// 通信時の挙動(派生先でオーバーライドして変更)
	//----------------------
	protected override void InitNetwork()
	{
		SetApiName( "badge_list" );
	}
	public BadgeData GetBadgeListData()
	{
		return m_data;
	}
	public void SetPage(int page)
	{
		m_page = page;
	}
	public void SetBadgeType(EBadgeType type)
	{
		m_type = type;
	}
	//----------------------
	// FormにJsonで投げる情報の設定
	//----------------------
	protected override void SetFormParam()
	{
		AddField( "api_ver", GameDefine.sc_iAPIVersion + "" );		// バージョン
		AddField( "page", "badge");	// API従来の分類
		AddField( "func", "badge_list" );			// API従来の分類
		AddField( "aol_id", GameStateManager.GetAolId());			// ユーザーID
		AddField( "platform", GameDefine.GetPlatForm());			// プラットフォーム
		AddField( "type", (int)m_type );
		AddField( "page_no", m_page );

	}

	// API解析、通信成功時処理
	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );

		BadgeData data = new BadgeData();

		// The page numbers are read before the LIST check, but if LIST is missing the method
		// returns early, so nothing reaches the manager and its earlier data stays.
		data.page = GetInt("PAGE");
		data.pageMax = GetInt("PAGE_MAX");

		JSONObject jsonList = stData.jsonApiData.GetField("LIST");
		if (jsonList == null)
		{
			return;
		}

		// The array is sized by COUNT, which is also how many rows of LIST the loop reads.
		int iNum = GetInt("COUNT");

		BadgeInfo[] list = new	BadgeInfo[iNum];
		BadgeInfo befInfo = new BadgeInfo();
		{
			int j = 0;	//i(jsonから取り出すまで)とj(項目が飛ぶため要素数が変わっている為)はシンクロしなくなっている。

			for( int i = 0 ; i < iNum ; i++ )
			{
				BadgeInfo info = new	BadgeInfo();

				SetMainJsonObj( jsonList[i] );

				{
					//親がいて

					string id = GetString("PARENT");
					// Example: row A has PARENT "0" and row B has PARENT equal to A's ID. A goes
					// into list[0] and j becomes 1. B's values fill A's Ch fields, and j stays 1.
					if (id != "0" && befInfo.id == id)
					{
						befInfo.idCh = GetString("ID");
						befInfo.typeCh = GetInt("TYPE");
						befInfo.category01Ch = GetInt("CATEGORY1");
						befInfo.category02Ch = GetInt("CATEGORY2");
						befInfo.category03Ch = GetInt("CATEGORY3");
						befInfo.seqIdCh = GetInt("SEQ_ID");
						befInfo.statusCh = GetInt("STATUS");
						befInfo.nameCh = GetString("NAME");
						befInfo.descriptionCh = GetString("DESCRIPTION");
						befInfo.howtogetCh = GetString("HOWTOGET");
						befInfo.progressCh = GetInt("PROGRESS");
						befInfo.progressMaxCh = GetInt("PROGRESS_MAX");

						// Writes back the same object already held at list[j-1], the entry that
						// was added just before.
						list[j-1] = befInfo;	//上書きしてるだけ

					}
					else
					{
						//親でない場合はここで入力
						info.id = GetString("ID" );
						info.type = GetInt("TYPE");
						info.category01 = GetInt("CATEGORY1");
						info.category02 = GetInt("CATEGORY2");
						info.category03 = GetInt("CATEGORY3");
						info.seqId = GetInt("SEQ_ID");
						info.status = GetInt("STATUS" );
						info.name = GetString("NAME");
						info.description = GetString("DESCRIPTION");
						info.howtoget = GetString("HOWTOGET");
						info.progress = GetInt("PROGRESS");
						info.progressMax = GetInt("PROGRESS_MAX");

						list[j] = info;
						j++;
					}

					//次回枠(寿命延ばし用)
					befInfo = info;

				}

			}

			// Copies only the j filled entries, so merged child rows leave no empty slots at the
			// end.
			data.badgeList = new BadgeInfo[j];
			{
				for (int i = 0; i < j; ++i)
				{
					data.badgeList[i] = list[i];
				}
			}

		}

		// Hands the parsed page to the manager, whose GetBadgeListData is where callers read it.
		Badge_NW_Manager.GetInst().SetBadgeListData(data);
	}



}

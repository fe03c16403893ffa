//----------------------------------------------------------------------------
//!	@brief	相互お気に入りポイント
//----------------------------------------------------------------------------
public struct FRIENDSHIP_POINT_DATA
{
	public string total_name;
	public string basic_name;
	public string center_name;
	public string full_name;
	public string variation_name;
	/// <summary>
	/// Both arrays are null in a default struct and are shared references when the struct is
	/// copied.
	/// </summary>
	public MEMBER_FRIENDSHIP_POINT_DATA[] memberFriendshipPointList;
	public FRIENDSHIP_REWARD_DATA[] FriendshipRewardList;
};

public enum FRIENDSHIP_RANK
{
	/// <summary>
	/// Ranks start at 1, so a default 0 is not a rank. RANK_NO_MAX holds 4, the value right after
	/// RANK_NO_03, not a count past the end.
	/// </summary>
	RANK_NO_01 = 1,
	RANK_NO_02 = 2,
	RANK_NO_03 = 3,
	RANK_NO_MAX = 4,
};

public struct FRIENDSHIP_REWARD_DATA
{
	public int seqno;
	public int item_type;
	public int item_count;
	public int item_id1;
	public int item_id2;
	public int item_id3;
	public int item_rarity;
	public int item_attribute;
};

public struct MEMBER_FRIENDSHIP_POINT_DATA
{
	public int seqno;
	public int total;
	public int basic;
	public int center;
	public int full;
	public int variation;
	public int before;
	public int after;
	public string url;
};

public struct MEMBER_POINT_DATA
{
	public string url;
	public int state;
	public int point;
	public UNIT_POINT_DATA[] unitPointList;
};

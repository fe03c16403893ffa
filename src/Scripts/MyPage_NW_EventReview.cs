/*
 * Network request for the event vote API: SetVoteId chooses the vote sent as an int form field,
 * and Analysis stores the VOTE_RESULT field that GetVoteResult returns.
 */
using UnityEngine;

public class MyPage_NW_EventReview : Network_NW_Base {
	
	private enEventReviewResult m_voteResult = enEventReviewResult.eOK;
	private enEventReviewVotoID m_voteID = enEventReviewVotoID.eIIne;

	public void SetVoteId( enEventReviewVotoID id ){
		m_voteID = id;
	}

	protected override void InitNetwork( ) {
		SetApiName( "event_vote" );
	}

	public enEventReviewResult GetVoteResult( ){
		return m_voteResult;	
	}

	protected override void SetFormParam( )	{
		AddField( "api_ver", string.Empty + GameDefine.sc_iAPIVersion );
		AddField( "page", "event" );
		AddField( "func", "event_vote" );
		AddField( "aol_id", GameStateManager.GetAolId() );
		AddField( "vote", (int)m_voteID );
		AddField ("platform", GameDefine.GetPlatForm ());
	}

	protected override void Analysis (stReceivedApiData stData){
		SetMainJsonObj (stData.jsonApiData);
		// Until a response has been analysed, GetVoteResult returns the initial eOK.
		m_voteResult = (enEventReviewResult)GetInt ("VOTE_RESULT");
	}
}

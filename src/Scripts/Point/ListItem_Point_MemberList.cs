/*
 * A member row showing the member's name and face; tapping it passes the trade id, not the member
 * id, to the callback given to Init, if one was given.
 */
using UnityEngine;
using System;

		

public class ListItem_Point_MemberList : ViewBase {

	private PointMemberData m_member;
	private Action<int> m_didTapAction;


	public void Init( PointMemberData member, Action<int> didTapAction ) {
		m_member = member;
		m_didTapAction = didTapAction;

		EventDelegate.Add( GetComponent<UIButton>().onClick, DidTapAction );
		
		string name = SystemGlobalText.Instance.GetText ( TableKey.MEMBER, member.m_memberId);
		GetScript<UILabel>( "label_name" ).text = name;

		UITexture icon_face = GetScript<UITexture>( "icon_face" );
		// The face image is picked by both member id and photo id.
		string assetName = DataBase.GetMemberFace( member.m_memberId, member.m_photoId );
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( icon_face, assetName, true );
	}

	private void DidTapAction() {
		if( m_didTapAction != null ) {
			m_didTapAction( m_member.m_tradeId );
		}
	}
}

/*
 * Holds inspector-assigned label, sprite, texture and slider references for a friendship display;
 * Start and Update are empty and nothing in this class writes to the fields.
 */
using UnityEngine;
using System.Collections.Generic;	// 配列クラスを使うのに必要
using System.Text;					// UTF8インコードに必要

public class MyPageSinmit : MonoBehaviour
{
	public UILabel m_friendShipNameLabel;		// フレンドシップラベル
	public UILabel m_friendShip02NameLabel;		// フレンドシップ02
	public UILabel m_friendShip03NameLabel;		// フレンドシップ03
	public UILabel m_getDressLabel;				// 獲得衣装ラベル
	public UILabel m_getDressMaxLabel;			// 獲得衣装最大ラベル
	public UILabel m_nextPresentLabel;			// プレゼントまで
	
	/// <summary>
	/// Sprite fields suffixed with powers of ten: three here, and seven in each of the two groups
	/// below.
	/// </summary>
	public UISprite m_FriendShipPercentSprite_100;
	public UISprite m_FriendShipPercentSprite_10;
	public UISprite m_FriendShipPercentSprite_1;
	
	public UISprite m_FriendShipSprite_1000000;
	public UISprite m_FriendShipSprite_100000;
	public UISprite m_FriendShipSprite_10000;  
	public UISprite m_FriendShipSprite_1000;	
	public UISprite m_FriendShipSprite_100;
	public UISprite m_FriendShipSprite_10;
	public UISprite m_FriendShipSprite_1;
	
	public UISprite m_FriendShipRestSprite_1000000;
	public UISprite m_FriendShipRestSprite_100000;
	public UISprite m_FriendShipRestSprite_10000;  
	public UISprite m_FriendShipRestSprite_1000;	
	public UISprite m_FriendShipRestSprite_100;
	public UISprite m_FriendShipRestSprite_10;
	public UISprite m_FriendShipRestSprite_1;
	
	public UITexture m_friendshipTexture;		// フレンドシップ画像
	public UISlider m_percentSlider;			// プログレス率

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

}

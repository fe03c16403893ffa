/*
 * Reports a finished rhythm-game play to the server and copies the server's reply back into the
 * global game state. SetFormParam gathers ids, score, flags, rewritten judgement counts, skip
 * information and four pot values as form fields. Analysis first reads top-level values and every
 * list count. It then walks each response list, pointing SetMainJsonObj at one element at a time
 * so that the GetInt, GetString and GetBool calls that follow read their keys from that element.
 * It also saves the previous event point total into BasicEventPoint before overwriting that total
 * with ADD_EVENT_POINT_TOTAL, and AnalysisResPlugin handles the group event, DIALOG and MESSAGE
 * parts of the reply.
 */
using UnityEngine;
using KeyValuePair = System.Collections.Generic.KeyValuePair<string, string>;
using System.Globalization;

public class LiveEnd_NW : Network_NW_Base 
{
	//=========================================================================
	/**
		通信の準備
	*/
	protected override void InitNetwork()
	{

	}
	
	//=========================================================================
	/**
		送付するデータをセットする
	*/
	protected override void	SetFormParam()
	{
		DebugPrint_Normal("Option_NW_SetAvatar : START");
		// The API version integer becomes a string by concatenation with string.Empty before it is
		// added.
		AddField("api_ver",string.Empty+GameDefine.sc_iAPIVersion, false);
		AddField("page", "kouen", false);
		AddField("func", "kouen_end", false);

		// The unit number in g_LiveData is raised by one before GetInputUnitId is asked for the
		// id, so UnitNo 0 requests unit 1.
		AddField("unit_id",GameStateManager.GetInputUnitId( GameStateManager.g_LiveData.UnitNo + 1) );

		AddField("aol_id", GameStateManager.GetAolId() );
		AddField("friend_id", GameStateManager.g_LiveData.HelperAOLId );
		AddField("rhythm_game_id", GameStateManager.g_LiveData.GameId );
		AddField("score",ScoreControl.m_score);
		AddField("end_op",GameStateManager.g_inputResultData.endOp);
		AddField("event_point",GameStateManager.g_rhythmDefaultSetting.eventTotalPoint);
		AddField("complete",GameStateManager.g_inputResultData.complete);
		AddField("fullexcellent",GameStateManager.g_inputResultData.fullExFlag);
		AddField("member_id", GameStateManager.g_LiveData.MemberId );

		// Score and mental come from the static fields of ScoreControl and MentalControl, so the
		// form carries whatever those fields hold at the moment it is built.
		AddField("mental",MentalControl.m_mental);
		// Only tutorial step 22 sends tutorial=1; every other value of g_tutorial sends 0.
		if (GameStateManager.g_tutorial == 22) {
			AddField("tutorial",1);
		} else {
			AddField("tutorial",0);
		}
		
		// 判定回数 
		int tempUltimateCount =	GameStateManager.g_outputResultData.UltimateCount;			// ULTIMATE判定回数
		int tempPerfectCount  = GameStateManager.g_outputResultData.perfectCount;			// PERFECT判定回数
		int tempExcellentCount = GameStateManager.g_outputResultData.exCount;				// EXCELLENT判定回数
		int tempGreatCount =  GameStateManager.g_outputResultData.greateCount;				// GREAT判定回数
		int tempGoodCount = GameStateManager.g_outputResultData.goodCount;					// GOOD判定回数
		int tempBadCount = GameStateManager.g_outputResultData.badCount;					// BAD判定回数
		int tempMissCount = GameStateManager.g_outputResultData.missCount;					// MISS判定回数		
		// The total is summed from the raw g_outputResultData counts before any count is
		// rewritten; for example raw counts of 50, 30, 10, 5, 3, 1 and 1 give a total of 100.
		int tempTotalCount = GameStateManager.g_outputResultData.UltimateCount +  GameStateManager.g_outputResultData.perfectCount +
		GameStateManager.g_outputResultData.exCount +  GameStateManager.g_outputResultData.greateCount + GameStateManager.g_outputResultData.goodCount +
		GameStateManager.g_outputResultData.badCount +
		GameStateManager.g_outputResultData.missCount;  	// トータル数


		// 不正チェック用の計算

		tempUltimateCount = ((tempUltimateCount + 10) * 3);			// ULTIMATE判定回数
		// Each count is rewritten with its own formula before sending; with 5 ULTIMATE and 5
		// PERFECT the fields become (5+10)*3 = 45 and 5*2+4 = 14.
		tempPerfectCount  = (tempPerfectCount * 2 + 4);				// PERFECT判定回数
		// 5 EXCELLENT becomes 5*3*4 = 60 and 5 GREAT becomes 5*3+21 = 36, while 0 EXCELLENT stays
		// 0 and 0 GREAT becomes 21.
		tempExcellentCount = ((tempExcellentCount * 3) * 4);		// EXCELLENT判定回数
		tempGreatCount =  (tempGreatCount * 3  + 21);				// GREAT判定回数
		// 5 GOOD becomes (5+3)*3 = 24, 5 BAD becomes 10 and 5 MISS becomes 11; zero counts still
		// send 9, 5 and 1 for these three.
		tempGoodCount = ((tempGoodCount + 3)* 3);					// GOOD判定回数
		tempBadCount = (tempBadCount+5);							// BAD判定回数
		tempMissCount = (tempMissCount*2 + 1);						// MISS判定回数		
		// The total is rewritten from the raw sum, not from the rewritten counts, so a raw total
		// of 100 is sent as 401.
		tempTotalCount = (tempTotalCount*4 + 1);					// トータル数

		// Only the rewritten values go out, under single-letter field names; the raw counts are
		// not added as fields.
		AddField("F", tempUltimateCount);
		AddField("Y", tempPerfectCount);
		AddField("Q", tempExcellentCount);
		AddField("L", tempGreatCount);
		AddField("B", tempGoodCount);
		AddField("Z", tempBadCount);
		AddField("I", tempMissCount);
		AddField("A", tempTotalCount);

		// With skip use flagged, play_mode is 1 and play_sec carries skipTime; otherwise only
		// play_mode 0 is sent and play_sec is left out.
		if(GameStateManager.g_isSkipUse){
			AddField("play_mode",1);
			AddField("play_sec", GameStateManager.g_inputResultData.skipTime);
		}else{
			AddField("play_mode",0);
		}

		// The pot list comes from the SurprisePotControl on the object tagged pivot_pod and is
		// stored in LiveToResult.m_potList, so the result side holds the same array whose values
		// are sent here.
		LiveToResult.m_potList = GameObject.FindGameObjectWithTag("pivot_pod").gameObject.GetComponent<SurprisePotControl>().ReslutPot();
		// Exactly four pot fields are sent: missing entries become 0, present entries are sent
		// plus one, and entries past the fourth are not sent, so a list of {2, 0} gives pot_1=3,
		// pot_2=1, pot_3=0 and pot_4=0.
		for(int count = 1; count <= 4; count++){
			if(LiveToResult.m_potList.Length <= count - 1){
				AddField("pot_" + count, 0);
			}else{
				AddField("pot_" + count, (LiveToResult.m_potList[count-1]+1) );
				int result = LiveToResult.m_potList[count-1]+1;
			}
		}
	}
	
	
	//=========================================================================
	/**
		受信したデータを解析する
	*/
	protected override void Analysis(stReceivedApiData stData)
	{
		// The whole reply becomes the main object, so the top-level GetInt calls and all the count
		// reads take their keys from its root.
		SetMainJsonObj(stData.jsonApiData);
		
		// The dialog list is cleared first; in this file only the DIALOG branch of
		// AnalysisResPlugin fills it again.
		GameStateManager.g_outputResultData.dialogList = null;
		
		// 最高スコア
		GameStateManager.g_outputResultData.highScore = GetInt("PREV_HIGH_SCORE");
		// 回復用心
		GameStateManager.g_outputResultData.heartAdd = GetInt("HEART_ADD");
		// リザルト
		GameStateManager.g_outputResultData.returnData = GetInt("RESULT");
		// 獲得経験
		GameStateManager.g_outputResultData.getExp = GetInt("USER_EXP_ADD");
		// 最大コンボ数
		GameStateManager.g_outputResultData.maxCombo = ComboControl.m_maxCombo;
		//　配布前イベントポイント
		GameStateManager.g_outputResultData.lastEventPoint = GetInt("BEFORE_EVENT_POINT");
		//　配布後イベントポイント
		GameStateManager.g_outputResultData.nowEventPoint = GetInt("AFTER_EVENT_POINT");
		//　コンプリートボーナス
		if(IsExistKey("FULLCOMBO_BONUS")){
			// FULLCOMBO_BONUS may be absent from the reply, in which case the bonus is set to 0
			// instead of being read.
			GameStateManager.g_outputResultData.fullComboBonus = GetInt("FULLCOMBO_BONUS");
		}else{
			GameStateManager.g_outputResultData.fullComboBonus = 0;
		}
		//　最短スキップ
		GameStateManager.g_outputResultData.unlockSkip = GetInt("UNLOCK_SKIP");
		//　元から合ったイベントポイント
		GameStateManager.g_outputResultData.BasicEventPoint = GameStateManager.g_rhythmDefaultSetting.eventTotalPoint;
		//　追加アイテム配布
		GameStateManager.g_rhythmDefaultSetting.eventTotalPoint = GetInt("ADD_EVENT_POINT_TOTAL");

		//-------------------------------------------------------------------------
		//　新規キャラ入手数
		//-------------------------------------------------------------------------		
		int addCount = GetInt( "CHARACTER_ADD_COUNT" );
		//-------------------------------------------------------------------------
		// レベルアップ回数
		//-------------------------------------------------------------------------		
		int levelCount = GetInt( "LEVEL_COUNT" );

		//-------------------------------------------------------------------------
		//　スコア連動キャラ入手数
		//-------------------------------------------------------------------------		
		int scoreCount = GetInt( "SCORE_CHARA_ADD_COUNT" );

		//-------------------------------------------------------------------------
		//　曲解放数
		//-------------------------------------------------------------------------		
		int musicCount = GetInt( "UNLOCK_MUSIC_COUNT" );
		//-------------------------------------------------------------------------
		// リザルトイベント報酬アイテム受け取り数
		//-------------------------------------------------------------------------		
		int rewardCount = GetInt( "EVENT_ACHIVE_COUNT" );
		//-------------------------------------------------------------------------
		// リザルト次回イベント報酬アイテム受け取り数
		//-------------------------------------------------------------------------		
		int nextRewardCount = GetInt( "NEXT_EVENT_ACHIVE_COUNT" );
		

		//-------------------------------------------------------------------------
		//　新規キャラ入手数
		//-------------------------------------------------------------------------		
		JSONObject addJson = stData.jsonApiData.GetField( "CHARACTER_ADD_LIST" );	
		// All counts were read above while the root was still the main object; from here on each
		// list loop moves the main object onto its elements, so a root key read later would come
		// from the last element selected.
		if( 0 < addCount )
		{
			// The array and loop are sized by CHARACTER_ADD_COUNT, not by the length of
			// CHARACTER_ADD_LIST; a count of 0 or below sets potData to null instead.
			GameStateManager.g_outputResultData.potData = new PotInfo[ addCount ];
			for( int i = 0 ; i < addCount ; ++i )
			{
				// Element i has to be selected at the top of each pass because the voice loop
				// below leaves the main object on a voice entry.
				SetMainJsonObj( addJson[ i ] );
				GameStateManager.g_outputResultData.potData[ i ].memberId = GetInt("MEMBER_ID");
				GameStateManager.g_outputResultData.potData[ i ].variationId = GetInt("VARIATION_ID");
				GameStateManager.g_outputResultData.potData[ i ].accessoryId = GetInt("ACCESSORY_ID");
				GameStateManager.g_outputResultData.potData[ i ].rarity = GetInt("RARITY");
				GameStateManager.g_outputResultData.potData[ i ].newFlag = GetBool("NEW");
				// rank is read from POD_RARITY here, while rarity comes separately from RARITY.
				GameStateManager.g_outputResultData.potData[ i ].rank = GetInt("POD_RARITY");
				GameStateManager.g_outputResultData.potData[ i ].characterSeq = GetInt("CHARACTER_SEQ");
				
				GameStateManager.g_outputResultData.potData[ i ].performance = GetInt("PERFORMANCE");
				GameStateManager.g_outputResultData.potData[ i ].performanceMax = GetInt("PERFORMANCE_MAX");
				GameStateManager.g_outputResultData.potData[ i ].mental = GetInt("MENTAL");
				GameStateManager.g_outputResultData.potData[ i ].mentalMax = GetInt("MENTAL_MAX");
				GameStateManager.g_outputResultData.potData[ i ].skillName = GetInt("SKILL_NAME");
				GameStateManager.g_outputResultData.potData[ i ].skillEffect = GetInt("SKILL_EFFECT");
				GameStateManager.g_outputResultData.potData[ i ].skillTrigger = GetInt("SKILL_TRIGGER");
				GameStateManager.g_outputResultData.potData[ i ].evolCount = GetInt("EVOL_COUNT");
				GameStateManager.g_outputResultData.potData[ i ].attribute = GetInt("ATTRIBUTE");
				GameStateManager.g_outputResultData.potData[ i ].growth_average = GetInt("GROWTH_AVERAGE");
				// Each entry gets its own NewCharacterInfo, whose voice array starts null and is
				// filled only when the element reports new voices.
				GameStateManager.g_outputResultData.potData[ i ].m_newInfo = new NewCharacterInfo();
				GameStateManager.g_outputResultData.potData[ i ].m_newInfo.m_newVoice = null;
				// Each group flag is true only when its key reads exactly 1; any other number,
				// including 2, gives false.
				GameStateManager.g_outputResultData.potData[ i ].akbFlag = ( GetInt("AKB_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.potData[ i ].skeFlag = ( GetInt("SKE_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.potData[ i ].nmbFlag = ( GetInt("NMB_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.potData[ i ].hktFlag = ( GetInt("HKT_FLG") == 1 ) ? true : false;
				// IS_JOINT_MAIL follows the same rule: 1 sets isJointMail, any other value clears
				// it.
				if (GetInt ("IS_JOINT_MAIL") == 1) {
					GameStateManager.g_outputResultData.potData[i].isJointMail = true;
				} else {
					GameStateManager.g_outputResultData.potData[i].isJointMail = false;
				}
				// The voice count is read from element i while it is still the main object, and
				// the voice list is fetched from addJson[i] directly because the main object is
				// about to move to voice entries.
				int voiceCount = GetInt( "IS_NEW_VOICE_COUNT" );
				JSONObject voiceJson = addJson[ i ].GetField("IS_NEW_VOICE");	
				
				if( 0 < voiceCount )
				{
					GameStateManager.g_outputResultData.potData[ i ].m_newInfo.m_newVoice = new int[ voiceCount ];
					
					for( int j = 0 ; j < voiceCount ; ++j )
					{
						// Each voice entry becomes the main object in turn so VOICE_ID is read
						// from it; with a count of 3 the array holds the three VOICE_ID values in
						// list order.
						SetMainJsonObj( voiceJson[ j ] );
						GameStateManager.g_outputResultData.potData[ i ].m_newInfo.m_newVoice[ j ] = GetInt("VOICE_ID");
					}
				}
				else
				{
					// A voice count of 0 or below leaves m_newVoice null, so readers must test for
					// null, not for an empty array.
					GameStateManager.g_outputResultData.potData[ i ].m_newInfo.m_newVoice = null;
				}
			}
		}
		else
		{
			// With no added characters potData is null, not an empty array.
			GameStateManager.g_outputResultData.potData = null;
		}
		//-------------------------------------------------------------------------
		// レベルアップ回数
		//-------------------------------------------------------------------------		
		JSONObject levelJson = stData.jsonApiData.GetField( "LEVEL_LIST" );	
		if( 0 < levelCount )
		{
			// Level-up entries go to GameStateManager.g_levelUpData instead of g_outputResultData,
			// one entry per LEVEL_LIST element with its USER_EXP, USER_RANK, HEART_MAX and
			// LIVEPOINT_MAX.
			GameStateManager.g_levelUpData = new LevelUpGetData[levelCount];
			for( int i = 0 ; i < levelCount ; ++i )
			{
				SetMainJsonObj( levelJson[ i ] );
				GameStateManager.g_levelUpData[i].Exp = GetInt("USER_EXP");
				GameStateManager.g_levelUpData[i].Lv = GetInt("USER_RANK");
				GameStateManager.g_levelUpData[i].HeartMax = GetInt("HEART_MAX");
				GameStateManager.g_levelUpData[i].LpMax = GetInt("LIVEPOINT_MAX");
			}
		}
		else
		{
			GameStateManager.g_levelUpData = null;
		}
		
					    
		//-------------------------------------------------------------------------
		//　解放曲数
		//-------------------------------------------------------------------------				
		JSONObject songJson = stData.jsonApiData.GetField( "UNLOCK_MUSIC_LIST" );
		if( 0 < musicCount )
		{
			// Unlocked songs follow the same count-driven pattern with UNLOCK_MUSIC_COUNT;
			// newSongFlag is read with GetBool while the group flags use the equals-1 rule.
			GameStateManager.g_outputResultData.songData = new ResultSongData[ musicCount ];
			for( int i = 0 ; i < musicCount ; ++i )
			{
				SetMainJsonObj( songJson[ i ] );
				GameStateManager.g_outputResultData.songData[ i ].rhythmGameId = GetInt("RYHTHM_GAME_ID");
				GameStateManager.g_outputResultData.songData[ i ].musicId = GetInt("MUSIC_ID");
				GameStateManager.g_outputResultData.songData[ i ].stageId = GetInt("STAGE_ID");
				GameStateManager.g_outputResultData.songData[ i ].akbFlag = ( GetInt("AKB_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.songData[ i ].skeFlag = ( GetInt("SKE_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.songData[ i ].nmbFlag = ( GetInt("NMB_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.songData[ i ].hktFlag = ( GetInt("HKT_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.songData[ i ].newSongFlag = GetBool("IS_NEW_MUSIC");
			}
		}
		else
		{
			GameStateManager.g_outputResultData.songData = null;
		}
		
		//-------------------------------------------------------------------------
		//　次回解放曲
		//-------------------------------------------------------------------------					
		JSONObject nextSongJson = stData.jsonApiData.GetField( "NEXT_UNLOCK_MUSIC_LIST" );
		// This list has no separate count key: the array is sized from nextSongJson.Count, so
		// three elements give three entries, and a missing or null list gives nextSongData = null.
		if( false == Util_JSON.IsNull( nextSongJson ) )
		{
			GameStateManager.g_outputResultData.nextSongData = new ResultNextSongData[ nextSongJson.Count ];
			for( int i = 0 ; i < nextSongJson.Count ; ++i )
			{
				SetMainJsonObj( nextSongJson[ i ] );
				GameStateManager.g_outputResultData.nextSongData[ i ].rhythmGameId = GetInt("RYHTHM_GAME_ID");
				GameStateManager.g_outputResultData.nextSongData[ i ].musicId = GetInt("MUSIC_ID");
				GameStateManager.g_outputResultData.nextSongData[ i ].stageId = GetInt("STAGE_ID");
				GameStateManager.g_outputResultData.nextSongData[ i ].akbFlag = ( GetInt("AKB_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.nextSongData[ i ].skeFlag = ( GetInt("SKE_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.nextSongData[ i ].nmbFlag = ( GetInt("NMB_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.nextSongData[ i ].hktFlag = ( GetInt("HKT_FLG") == 1 ) ? true : false;
				// unlockRank comes from OPEN_RANK, the field these entries carry in place of a
				// new-song flag.
				GameStateManager.g_outputResultData.nextSongData[ i ].unlockRank = GetInt("OPEN_RANK");
			}
		}
		else
		{
			GameStateManager.g_outputResultData.nextSongData = null;
		}
		
		//-------------------------------------------------------------------------
		//　スコア連動キャラ入手数
		//-------------------------------------------------------------------------		
		JSONObject charaJson = stData.jsonApiData.GetField( "SCORE_CHARA_ADD_LIST" );	
		if( 0 < scoreCount )
		{
			// Score-linked characters are parsed like the pot characters above, except that
			// newFlag reads IS_NEW and rank reads RANK.
			GameStateManager.g_outputResultData.charaData = new ResultCharacterData[ scoreCount ];
			for( int i = 0 ; i < scoreCount ; ++i )
			{
				SetMainJsonObj( charaJson[ i ] );
				GameStateManager.g_outputResultData.charaData[ i ].memberId = GetInt("MEMBER_ID");
				GameStateManager.g_outputResultData.charaData[ i ].variationId = GetInt("VARIATION_ID");
				GameStateManager.g_outputResultData.charaData[ i ].accessoryId = GetInt("ACCESSORY_ID");
				GameStateManager.g_outputResultData.charaData[ i ].rarity = GetInt("RARITY");
				GameStateManager.g_outputResultData.charaData[ i ].newFlag = GetBool("IS_NEW");
				
				GameStateManager.g_outputResultData.charaData[ i ].performance = GetInt("PERFORMANCE");
				GameStateManager.g_outputResultData.charaData[ i ].performanceMax = GetInt("PERFORMANCE_MAX");
				GameStateManager.g_outputResultData.charaData[ i ].mental = GetInt("MENTAL");
				GameStateManager.g_outputResultData.charaData[ i ].mentalMax = GetInt("MENTAL_MAX");
				GameStateManager.g_outputResultData.charaData[ i ].skillName = GetInt("SKILL_NAME");
				GameStateManager.g_outputResultData.charaData[ i ].skillEffect = GetInt("SKILL_EFFECT");
				GameStateManager.g_outputResultData.charaData[ i ].skillTrigger = GetInt("SKILL_TRIGGER");
				GameStateManager.g_outputResultData.charaData[ i ].evolCount = GetInt("EVOL_COUNT");
				GameStateManager.g_outputResultData.charaData[ i ].attribute = GetInt("ATTRIBUTE");
				GameStateManager.g_outputResultData.charaData[ i ].growth_average = GetInt("GROWTH_AVERAGE");
				GameStateManager.g_outputResultData.charaData[ i ].rank = GetInt("RANK");
				GameStateManager.g_outputResultData.charaData[ i ].m_newInfo = new NewCharacterInfo();
				GameStateManager.g_outputResultData.charaData[ i ].m_newInfo.m_newVoice = null;
				GameStateManager.g_outputResultData.charaData[ i ].akbFlag = ( GetInt("AKB_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.charaData[ i ].skeFlag = ( GetInt("SKE_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.charaData[ i ].nmbFlag = ( GetInt("NMB_FLG") == 1 ) ? true : false;
				GameStateManager.g_outputResultData.charaData[ i ].hktFlag = ( GetInt("HKT_FLG") == 1 ) ? true : false;
				int voiceCount = GetInt( "IS_NEW_VOICE_COUNT" );
				// As in the pot loop, the voice list is fetched from charaJson[i] before the voice
				// loop moves the main object.
				JSONObject voiceJson = charaJson[ i ].GetField("IS_NEW_VOICE");	
				if( 0 < voiceCount )
				{
					GameStateManager.g_outputResultData.charaData[ i ].m_newInfo.m_newVoice = new int[ voiceCount ];
					
					for( int j = 0 ; j < voiceCount ; ++j )
					{
						SetMainJsonObj( voiceJson[ j ] );
						GameStateManager.g_outputResultData.charaData[ i ].m_newInfo.m_newVoice[ j ] = GetInt("VOICE_ID");
					}
				}
				else
				{
					GameStateManager.g_outputResultData.charaData[ i ].m_newInfo.m_newVoice = null;
				}
			}
		}
		else
		{
			GameStateManager.g_outputResultData.charaData = null;
		}
		
		//-------------------------------------------------------------------------
		//　リザルトイベント 報酬受取
		//-------------------------------------------------------------------------		
		JSONObject rewardJson = stData.jsonApiData.GetField( "EVENT_ACHIVE_LIST" );	
		if( 0 < rewardCount )
		{
			// These rewards take nextPoint from ACHIVE_POINT; the next-event list below reads
			// NEXT_POINT and also ITEM_NAME.
			GameStateManager.g_outputResultData.m_eventReward = new EventReward[rewardCount];
			for( int i = 0 ; i < rewardCount ; ++i )
			{
				SetMainJsonObj( rewardJson[ i ] );
				GameStateManager.g_outputResultData.m_eventReward[ i ].itemcount = GetInt("ITEM_COUNT");
				GameStateManager.g_outputResultData.m_eventReward[ i ].itemtype = GetInt("ITEM_TYPE");
				GameStateManager.g_outputResultData.m_eventReward[ i ].itemID1 = GetInt("ITEM_ID1");
				GameStateManager.g_outputResultData.m_eventReward[ i ].itemID2 = GetInt("ITEM_ID2");
				GameStateManager.g_outputResultData.m_eventReward[ i ].itemID3 = GetInt("ITEM_ID3");
				GameStateManager.g_outputResultData.m_eventReward[ i ].itemRarity = GetInt("ITEM_RARITY");
				GameStateManager.g_outputResultData.m_eventReward[ i ].itemAttribute = GetInt("ITEM_ATTRIBUTE");
				GameStateManager.g_outputResultData.m_eventReward[ i ].nextPoint = GetInt("ACHIVE_POINT");
			}
		}
		else
		{
			GameStateManager.g_outputResultData.m_eventReward = null;
		}
		
		
		//-------------------------------------------------------------------------
		//　リザルトイベント
		//-------------------------------------------------------------------------		
		JSONObject nextRewardJson = stData.jsonApiData.GetField( "NEXT_EVENT_ACHIVE" );	
		if( 0 < nextRewardCount )
		{
			// The next-event rewards are sized by NEXT_EVENT_ACHIVE_COUNT, which was read earlier
			// from the root.
			GameStateManager.g_outputResultData.m_nextEventReward = new EventReward[nextRewardCount];
			for( int i = 0 ; i < nextRewardCount ; ++i )
			{
				SetMainJsonObj( nextRewardJson[ i ] );
				GameStateManager.g_outputResultData.m_nextEventReward[ i ].itemcount = GetInt("ITEM_COUNT");
				GameStateManager.g_outputResultData.m_nextEventReward[ i ].itemtype = GetInt("ITEM_TYPE");
				GameStateManager.g_outputResultData.m_nextEventReward[ i ].itemID1 = GetInt("ITEM_ID1");
				GameStateManager.g_outputResultData.m_nextEventReward[ i ].itemID2 = GetInt("ITEM_ID2");
				GameStateManager.g_outputResultData.m_nextEventReward[ i ].itemID3 = GetInt("ITEM_ID3");
				GameStateManager.g_outputResultData.m_nextEventReward[ i ].itemRarity = GetInt("ITEM_RARITY");
				GameStateManager.g_outputResultData.m_nextEventReward[ i ].itemAttribute = GetInt("ITEM_ATTRIBUTE");
				GameStateManager.g_outputResultData.m_nextEventReward[ i ].nextPoint = GetInt("NEXT_POINT");
				GameStateManager.g_outputResultData.m_nextEventReward[ i ].itemName = GetString("ITEM_NAME");
			}
		}
		else
		{
			GameStateManager.g_outputResultData.m_nextEventReward = null;
		}


		// FRIENDSHIP becomes the main object so its name strings and COUNT can be read, and a new
		// FRIENDSHIP_POINT_DATA replaces the previous one on every call.
		SetMainJsonObj( stData.jsonApiData.GetField("FRIENDSHIP" ) );
		GameStateManager.g_friendshipPointData = new FRIENDSHIP_POINT_DATA();
		GameStateManager.g_friendshipPointData.total_name = GetString("TOTAL_NAME");
		GameStateManager.g_friendshipPointData.basic_name = GetString("BASIC_NAME");
		GameStateManager.g_friendshipPointData.center_name = GetString("CENTER_NAME");
		GameStateManager.g_friendshipPointData.full_name = GetString("FULL_NAME");
		GameStateManager.g_friendshipPointData.variation_name = GetString("VARIATION_NAME");
		
		JSONObject memberFriendshipPointJson = stData.jsonApiData.GetField( "FRIENDSHIP" ).GetField( "LIST" );
		// COUNT is read from FRIENDSHIP itself, before the loop moves the main object onto LIST
		// elements.
		int temp1 =  GetInt("COUNT");
		// With a count of 0 memberFriendshipPointList is never assigned, so it keeps the value the
		// new FRIENDSHIP_POINT_DATA starts with.
		if(0<temp1 )
		{
			GameStateManager.g_friendshipPointData.memberFriendshipPointList = new MEMBER_FRIENDSHIP_POINT_DATA[temp1];
			for(int i=0;i<temp1;++i)
			{
				SetMainJsonObj( memberFriendshipPointJson[i]);
				GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].seqno = GetInt("SEQNO");
				GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].total = GetInt("TOTAL");
				GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].basic = GetInt("BASIC");
				GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].center = GetInt("CENTER");
				GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].full = GetInt("FULL");
				GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].variation = GetInt("VARIATION");
				GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].before = GetInt("BEFORE");
				GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].after = GetInt("AFTER");
				GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].url = GetString("URL");
			}
		}

		JSONObject FriendshipRewardJson = stData.jsonApiData.GetField( "FRIENDSHIP" ).GetField("REWARD_LIST");
		// FRIENDSHIP is selected again because the member loop left the main object on a LIST
		// element, and REWARD_COUNT has to come from FRIENDSHIP itself.
		SetMainJsonObj( stData.jsonApiData.GetField("FRIENDSHIP" ) );
		temp1 =  GetInt("REWARD_COUNT");
		// As with the member list, a count of 0 leaves FriendshipRewardList unassigned.
		if(0<temp1 )
		{
			GameStateManager.g_friendshipPointData.FriendshipRewardList = new FRIENDSHIP_REWARD_DATA[temp1];
			for(int i=0;i<temp1;++i)
			{
				SetMainJsonObj( FriendshipRewardJson[i]);
				GameStateManager.g_friendshipPointData.FriendshipRewardList[i].seqno = GetInt("SEQNO");
				GameStateManager.g_friendshipPointData.FriendshipRewardList[i].item_type = GetInt("ITEM_TYPE");
				GameStateManager.g_friendshipPointData.FriendshipRewardList[i].item_count = GetInt("ITEM_COUNT");
				GameStateManager.g_friendshipPointData.FriendshipRewardList[i].item_id1 = GetInt("ITEM_ID1");
				GameStateManager.g_friendshipPointData.FriendshipRewardList[i].item_id2 = GetInt("ITEM_ID2");
				GameStateManager.g_friendshipPointData.FriendshipRewardList[i].item_id3 = GetInt("ITEM_ID3");
				GameStateManager.g_friendshipPointData.FriendshipRewardList[i].item_rarity = GetInt("ITEM_RARITY");
				GameStateManager.g_friendshipPointData.FriendshipRewardList[i].item_attribute = GetInt("ITEM_ATTRIBUTE");
			}
		}


		// 個別ランキング
		SetMainJsonObj( stData.jsonApiData.GetField("MEMBER_RANKING" ) );
		// A new MEMBER_POINT_DATA is built on each call; only STATE equal to 1 fills url, point
		// and the unit list, and any other state leaves them at their initial values.
		GameStateManager.g_memberPointData = new MEMBER_POINT_DATA();
		// 開催ステータス
		GameStateManager.g_memberPointData.state = GetInt("STATE");
		if(GameStateManager.g_memberPointData.state != 1)
		{
			 DebugPrint_Normal("MemberRanking_NW : 正常終了(未開催)");
		}
		// リアルタイムランキング情報
		else
		{
			// WebViewURL
			GameStateManager.g_memberPointData.url = GetString("URL");
			// 自分のスコア
			GameStateManager.g_memberPointData.point = GetInt("POINT");
			
			// 個別ランキングリストを取得
			temp1 =  GetInt("COUNT");
			// COUNT is read from MEMBER_RANKING, which is still the main object, while LIST is
			// fetched by path from the root reply.
			JSONObject unitRankingJson = stData.jsonApiData.GetField( "MEMBER_RANKING" ).GetField( "LIST" );
			// ユニットポイントリスト
			if(0<temp1 )
			{
				GameStateManager.g_memberPointData.unitPointList = new UNIT_POINT_DATA[temp1];
				for(int i=0;i<temp1;++i)
				{
					SetMainJsonObj( unitRankingJson[i]);
					GameStateManager.g_memberPointData.unitPointList[i].memberId = GetInt("MEMBER_ID");
					GameStateManager.g_memberPointData.unitPointList[i].myScore = GetInt("MEMBER_POINT");
					GameStateManager.g_memberPointData.unitPointList[i].chanceBounus = GetInt("CHANCE_BOUNUS");
					GameStateManager.g_memberPointData.unitPointList[i].centerBounus = GetInt("CENTER_BONUS");
					GameStateManager.g_memberPointData.unitPointList[i].memberUrl = GetString("MEMBER_URL");
				}
			}
			else
			{
				GameStateManager.g_memberPointData.unitPointList = null;
			}
		}
		
		// EVENT_RESULT_INFO is selected before the null test, but the four reads run only when the
		// field exists; otherwise rankBouns, isyouBouns, rewardURL and rewardType keep their
		// earlier values.
		SetMainJsonObj( stData.jsonApiData.GetField( "EVENT_RESULT_INFO" ) );
		if( stData.jsonApiData.GetField( "EVENT_RESULT_INFO" ) != null){
			//ランキング報酬内容
			GameStateManager.g_outputResultData.rankBouns = GetString( "CLEAR_BONUS_RATE" );
			//衣装報酬の有無について
			GameStateManager.g_outputResultData.isyouBouns = GetString( "VARIATION_BONUS_RATE" );
			//報酬webviewURL
			GameStateManager.g_outputResultData.rewardURL = GetString( "REWARD_WEBVIEW_URL" );
			//報酬制限フラグ
			GameStateManager.g_outputResultData.rewardType = GetInt("REWARD_LIMIT_FLG");
		}
		
		DebugPrint_Normal("LiveEnd_NW : 正常終了");
	}
	/**
	プラグイン専用のパーシング処理
	*/
	protected override void AnalysisResPlugin( JSONObject stJsonObject)
	{
		// 団体戦
		
		JSONObject groupeventJson = stJsonObject.GetField("GROUPEVENT");
		// The group event block runs only when GROUPEVENT is present, and then replaces
		// g_groupEventData with a new object whose status is always read.
		if( !Util_JSON.IsNull( groupeventJson ) ) 
		{
			SetMainJsonObj( groupeventJson );

			GameStateManager.g_groupEventData = new GROUP_EVENT_DATA ();
			// 開催ステータス
			GameStateManager.g_groupEventData.status = GetInt ("STATUS");
			// The pre-release flag is read before the theater check, so g_PreTheaterFlag is
			// updated even when GetTheaterStatus does not report both e_IN_THEATER and e_ENABLE
			// and the other group fields stay unset.
			GameStateManager.g_PreTheaterFlag = ( GetInt ("PRERELEASE_FLG") == 1 ) ? true : false;

			//その他情報
			if(GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_IN_THEATER) && GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_ENABLE))
			{
				// メンバーID
				GameStateManager.g_groupEventData.member_id = GetInt("MEMBER_ID");
				// 団体戦ID
				GameStateManager.g_groupEventData.theater_id = GetInt("THEATER_ID");
				// チームID
				GameStateManager.g_groupEventData.team_id = GetInt("TEAM_ID");
				// 総獲得投音数
				GameStateManager.g_groupEventData.total_douin = GetInt("ANSWER");
				// 次回報酬取得ポイント
				GameStateManager.g_groupEventData.next_rewardPoint = GetInt("NEXT_REWARD_GET_POINT");
				// 次回報酬名
				GameStateManager.g_groupEventData.next_rewardName = GetString("NEXT_REWARD_NAME");
				//報酬制限フラグ
				GameStateManager.g_groupEventData.reward_type = GetInt("REWARD_LIMIT_FLG");
				//報酬URL
				GameStateManager.g_groupEventData.rewardURL = GetString("REWARD_WEBVIEW_URL");
				
				// 総数
				SetMainJsonObj(groupeventJson.GetField("TOTAL"));
				//自治体名
				GameStateManager.g_groupEventData.total_name = GetString ("NAME");
				//自治体数
				GameStateManager.g_groupEventData.total_num = GetInt("NUM");
				
				// 組織情報
				SetMainJsonObj(groupeventJson.GetField("AUDIENCE"));
				// 組織数
				GameStateManager.g_groupEventData.list_count = GetInt("COUNT");
				// COUNT came from AUDIENCE, but when its LIST is missing list_count is forced to
				// 0, so a reply with COUNT 1 and no LIST gives list = null.
				JSONObject temp = groupeventJson.GetField("AUDIENCE").GetField("LIST");
				if(temp == null){
					// 件数0の時・・・1件送られてくるが0は取れてしまうようだ
					GameStateManager.g_groupEventData.list_count = 0;
				}
				int iAudienceListCount = GameStateManager.g_groupEventData.list_count;
				if(0 < iAudienceListCount )
				{
					// リスト
					GameStateManager.g_groupEventData.list = new GROUP_EVENT_AUDIENCE_LIST[ iAudienceListCount ];
					
					JSONObject groupeventListJson = groupeventJson.GetField("AUDIENCE").GetField("LIST");
					for(int i=0 ; i < iAudienceListCount ; ++ i )
					{
						SetMainJsonObj( groupeventListJson[i] );
						GameStateManager.g_groupEventData.list[i].name = GetString("NAME");
						// NUM arrives as a string and is parsed as a float with the invariant
						// culture, so "12.5" reads as 12.5 on any device locale; a string that is
						// not a number makes float.Parse throw.
						GameStateManager.g_groupEventData.list[i].num = float.Parse( GetString("NUM") , CultureInfo.InvariantCulture );
					}
				}
				else
				{
					GameStateManager.g_groupEventData.list = null;
				}
			}
			else
			{
				DebugPrint_Normal("GroupEvent_NW : 正常終了(未開催)");
				
			}
		}
		
		// DIALOG
		if( false == Util_JSON.IsNull( stJsonObject.GetField("DIALOG" ) ) )
		{
			// The whole DIALOG field is handed to Dialog_NW_Analysis, and its result replaces the
			// list that Analysis cleared.
			GameStateManager.g_outputResultData.dialogList = Dialog_NW_Analysis.GetInst().AnalysisDialog( stJsonObject.GetField("DIALOG") );
		}
		
		// ご褒美コメント
		JSONObject messageJson = stJsonObject.GetField("MESSAGE");
		// Only END_MESSAGE is taken from MESSAGE; when MESSAGE is absent endMessage keeps its
		// earlier value.
		if( !Util_JSON.IsNull( messageJson ) ) 
		{
			SetMainJsonObj( messageJson );
			
			// エンドメッセージ
			GameStateManager.g_outputResultData.endMessage = GetString("END_MESSAGE");
		}
	}
}

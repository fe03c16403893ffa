// The start of the program: does the Unity player's part. Starts the server stand-in (unless PROGRAM_SERVER names one),
// creates the objects that the game keeps across scenes, builds each scene from a small table and runs frames,
// reading a person's taps as commands from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	// Scene name -> its GameObjects -> the game's component types on each (by name, as a scene file names them).
	// A component may name the length of a serialized array that its code indexes to a fixed count: "Type m_field=N",
	// the component that a prefab field's prefab holds: "Type m_field=PrefabComponent", a colour: "Type m_field=#RRGGBB",
	// and a reference to another object of the scene: "Type m_field='Name/Path'" (the object, or its component of the field's
	// type; '' leaves it empty; 'A,B,...' an array of objects; an object named further down is made then).
	// A name "Root/Child/..." is a child found under an object made before it (a placeholder gives a blank child of that name),
	// else made; "Root/" is that object itself. A field whose name a child under its component's object bears links to that
	// child (not to one that another component further down holds in its own field of that name). The component "inactive"
	// holds the object switched off, "at X,Y" places it, "scale S" scales it.
	private static readonly Dictionary<string, (string name, string tag, string[] components)[]> g_scenes = new Dictionary<string, (string, string, string[])[]>
	{
		{ "Splash", new[] { ("SplashManager", "Untagged", new[] { "SplashLoader", "SplashManager" }) } },
		{ "Title", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("Select_NW_Manager", "Untagged", new[] { "Select_NW_Manager" }), ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("TitleManager/m_chashClearWaitObject/m_chashClearWaitLabel", "Untagged", new[] { "UILabel" }), ("TitleManager", "Untagged", new[] { "TitleManager m_leftMember=5 m_rightMember=5" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/AKB_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/AKB_panel/texture_phot", "Untagged", new[] { "UITexture" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/SKE_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/SKE_panel/texture_phot", "Untagged", new[] { "UITexture" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/NMB_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/NMB_panel/texture_phot", "Untagged", new[] { "UITexture" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/HKT_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/HKT_panel/texture_phot", "Untagged", new[] { "UITexture" }) } },
		{ "takeover_code", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("TakeOverCodeManager", "Untagged", new[] { "TakeOverCodeManager" }) } },
		{ "takeover_code_check", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("TakeOverCodeCheckManager", "Untagged", new[] { "TakeOverCodeCheckManager" }) } },
		{ "StartLoad", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("StartLoad", "Untagged", new[] { "StartLoad" }) } },
		{ "error", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("NetworkError", "Untagged", new[] { "NetworkError" }) } },
		{ "Error", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("NetworkError", "Untagged", new[] { "NetworkError" }) } },
		{ "RefundScene", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("RefundManager", "Untagged", new[] { "RefundManager" }) } },
		{ "Maintenance", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("MaintenanceManager", "Untagged", new[] { "MaintenanceManager" }) } },
		{ "ServerSelect", new[] { ("ServerSelectManager/input_aolid/m_sAOLID", "Untagged", new[] { "UILabel" }), ("ServerSelectManager/input_aolid", "Untagged", new[] { "UIInput label='ServerSelectManager/input_aolid/m_sAOLID'" }), ("ServerSelectManager", "Untagged", new[] { "SplashLoader", "ServerSelectManager", "OpUserDelete" }) } },
		{ "Dummy", new[] { ("DummyManager", "Untagged", new[] { "DummyManager" }) } },
		{ "MovieScene", new[] { ("MovieScene", "Untagged", new[] { "MovieScene" }) } },
		{ "MovieTitle", new[] { ("MovieTitle", "Untagged", new[] { "MovieTitle" }) } },
		{ "Op", new[] { ("OpeningBtn", "Untagged", new[] { "OpeningBtn" }) } },
		{ "StartUp", new[] { ("FirstUserSelectMember_NW_Manager", "Untagged", new[] { "FirstUserSelectMember_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("StartUpManager", "Untagged", new[] { "UIRoot" }), ("StartUpManager/choiced_members/startup_charactor/m_choicedMemberBody0", "Untagged", new[] { "UITexture" }), ("StartUpManager/", "Untagged", new[] { "StartUpManager m_ChoiceFrameObject=5 m_choicedMemberBody=5 m_choicedMemberName=5", "NameFilterMenu m_filterButtons=11" }) } },
		{ "Startup", new[] { ("FirstUserSelectMember_NW_Manager", "Untagged", new[] { "FirstUserSelectMember_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("StartUpManager", "Untagged", new[] { "UIRoot" }), ("StartUpManager/choiced_members/startup_charactor/m_choicedMemberBody0", "Untagged", new[] { "UITexture" }), ("StartUpManager/", "Untagged", new[] { "StartUpManager m_ChoiceFrameObject=5 m_choicedMemberBody=5 m_choicedMemberName=5", "NameFilterMenu m_filterButtons=11" }) } },
		{ "FirstDownload", new[] { ("FirstDownloadManager", "Untagged", new[] { "FirstDownloadManager m_sHeaderPath='header_assetlist'", "FirstDownloadBgControl" }), ("Select_NW_Manager", "Untagged", new[] { "Select_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }) } },
		{ "Initial_input", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("UnitChange_NW_Manager", "Untagged", new[] { "UnitChange_NW_Manager" }), ("WebViewNP", "Untagged", new[] { "WebViewNP" }), ("InitialInputManager/m_TextInput", "Untagged", new[] { "UIInput" }), ("InitialInputManager/m_douiPolicyBox", "Untagged", new[] { "UIToggle" }), ("InitialInputManager/m_TwentyBox", "Untagged", new[] { "UIToggle" }), ("InitialInputManager/", "Untagged", new[] { "InitialInputManager" }) } },
		{ "NewShop", new[] { ("ShopSceneStarter", "Untagged", new[] { "ShopSceneStarter" }), ("Shop_NW_Manager", "Untagged", new[] { "Shop_NW_Manager" }), ("GachaMenu_NW_Manager", "Untagged", new[] { "GachaMenu_NW_Manager" }) } },
		{ "SerialCode", Bar(("SerialCodeManager/m_TextInput", "Untagged", new[] { "UIInput" }), ("SerialCodeManager", "Untagged", new[] { "SerialCodeManager m_commonObj='UI Root (2D)_common'" }), ("Serial_Code_NW_Manager", "Untagged", new[] { "Serial_Code_NW_Manager" })) },
		{ "PurchaseHistory", Bar(("PurchaseHistory", "Untagged", new[] { "PurchaseHistory m_commonObj='UI Root (2D)_common'" }), ("PurchaseHistory/m_NextButton", "Untagged", new[] { "UIButtonMessage target='PurchaseHistory' functionName='PressNext'" }), ("PurchaseHistory/m_PrevButton", "Untagged", new[] { "UIButtonMessage target='PurchaseHistory' functionName='PressPrev'" }), ("PurchaseHistory_NW_Manager", "Untagged", new[] { "PurchaseHistory_NW_Manager" })) },
		{ "Select", Bar(Enumerable.Range(0, 25).Select(i => ("SongSelectManager/m_unitSelectObj/m_unitDragPanelObj/units/m_unitFaceObjects_" + (i / 5 + 1) + i % 5, "Untagged", new[] { "UISprite", "CharacterFaceSelectIcon" })).Concat(new[] { ("SongSelectManager/m_unitSelectObj/m_unitDragPanelObj", "Untagged", new[] { "UIPanel", "UIDraggablePanel" }), ("SongSelectManager/m_unitSelectObj/m_unitDragPanelObj/units", "Untagged", new[] { "UIDragPanelContents" }), ("SongSelectManager/m_friendSelectObj/m_helperPanel", "Untagged", new string[0]), ("SongSelectManager/m_groupChangeManager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("SongSelectManager", "Untagged", new[] { "SongSelectManager m_commonObj='UI Root (2D)_common' m_stageObjects=5 m_subStageObjects=5 m_bonusIconObjects_01=5 m_bonusIconObjects_02=5 m_bonusIconObjects_03=5 m_bonusIconObjects_04=5 m_bonusIconObjects_05=5 m_eventBonusIconObjects_01=5 m_eventBonusIconObjects_02=5 m_eventBonusIconObjects_03=5 m_eventBonusIconObjects_04=5 m_eventBonusIconObjects_05=5 m_unitFaceObjects_1=5 m_unitFaceObjects_2=5 m_unitFaceObjects_3=5 m_unitFaceObjects_4=5 m_unitFaceObjects_5=5" }), ("SongSelectManager/m_leftObjRoot/left_list", "Untagged", new[] { "AnimationController" }), ("SongSelectManager/m_comment_list", "Untagged", new[] { "inactive", "ProfileCommentList m_profile=''" }), ("SongSelectManager/m_comment_input/m_common", "Untagged", new[] { "inactive", "Common" }), ("SongSelectManager/m_comment_input", "Untagged", new[] { "inactive", "ProfileCommentManager m_commonObj='SongSelectManager/m_comment_input/m_common'" }), ("SongSelectManager/m_boostBtnsRoot/btn_1", "Untagged", new[] { "UIButton", "UIToggle" }), ("SongSelectManager/m_boostBtnsRoot/btn_2", "Untagged", new[] { "UIButton", "UIToggle" }), ("SongSelectManager/m_boostBtnsRoot/btn_3", "Untagged", new[] { "UIButton", "UIToggle" }), ("SongSelectManager/m_stageObjects0", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("SongSelectManager/m_stageObjects1", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("SongSelectManager/m_stageObjects2", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("SongSelectManager/m_stageObjects3", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("SongSelectManager/m_stageObjects4", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("SongSelectManager/m_subStageObjects0", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("SongSelectManager/m_subStageObjects1", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("SongSelectManager/m_subStageObjects2", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("SongSelectManager/m_subStageObjects3", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("SongSelectManager/m_subStageObjects4", "Untagged", new[] { "SelectGridItem m_rewardGetObj=5 m_rewardNotGetObj=5 m_rewardRankObj=5" }), ("top_line", "Untagged", new[] { "UISprite" }), ("bottom_line", "Untagged", new[] { "UISprite" }), ("LeftScrollView", "Untagged", new string[0]), ("NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager", "Select_NW_Manager", "Friend_NW_Manager", "MyPage_NW_Manager", "LP_Recavery_NW_Manager" }) }).Append(GroupButton("SongSelectManager", "OnGroupChange")).ToArray()) },
		{ "TestModelAsset", new[] { ("LiveAssetDownLoad", "Untagged", new[] { "LivePrepare_NW_Manager", "LiveAssetDownLoad" }), ("LiveAssetDownLoad/m_bgObj", "Untagged", new[] { "UITexture" }) } },
		{ "Live", new[] { ("Rhythm/rhythm_icom_base_left", "rhythm_icom_base_left", new[] { "at 0,450" }), ("Rhythm/rhythm_icom_base_left/Sprite (sp_Rhythm_icom_arrow_base_W)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_icom_base_left/Sprite (sp_Rhythm_icom_arrow_outline)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_icom_base_right", "rhythm_icom_base_right", new[] { "at 0,450" }), ("Rhythm/rhythm_icom_base_right/Sprite (sp_Rhythm_icom_arrow_base_W)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_icom_base_right/Sprite (sp_Rhythm_icom_arrow_outline)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_listener_left", "rhythm_listener_left", new[] { "UISprite", "RhythmListenerControl" }), ("Rhythm/rhythm_listener_right", "rhythm_listener_right", new[] { "UISprite", "RhythmListenerControl" }), ("Rhythm/longtap/longtap_left", "longtap_left", new string[0]), ("Rhythm/longtap/longtap_right", "longtap_right", new string[0]), ("sound_parent", "sound_parent", new[] { "SoundControl" }), ("sound", "Untagged", new[] { "SoundCreater" }), ("Rhythm/eff_Rhythum_tap_wave", "Untagged", new string[0]), ("Rhythm/eff_Rhythum_flick_wave", "Untagged", new string[0]), ("UserOperation/m_tapEffectObject/eff_Rhythum_tap_wave", "Untagged", new[] { "Animation", "TapEffect" }), ("UserOperation/m_flickEffectObject/eff_Rhythum_flick_wave", "Untagged", new[] { "Animation", "FlickEffect" }), ("UserOperation", "Untagged", new[] { "UserOperation" }), ("score", "Untagged", new[] { "ScoreControl m_numSprite=8" }), ("mental", "Untagged", new[] { "MentalControl numObjectL=4 numObjectR=4" }), ("RhythmIcomCreater/m_skillInfo", "Untagged", new[] { "SkillControl m_charaIconStock=6" }), ("RhythmIcomCreater/m_feverTitleObject", "Untagged", new[] { "inactive" }), ("RhythmIcomCreater", "Untagged", new[] { "RhythmIcomCreater m_scoreObject='score' m_mentalControl='mental' m_rhythmIconColor_Red=#ff4f6e m_rhythmIconColor_Blue=#4f8fff m_rhythmIconColor_Yellow=#ffd34f m_rhythmIconColor_Green=#5fd36e m_rhythmIconColor_Purple=#b05fff", "LiveTutorial", "FeverControl m_iconFrameObjects=5 m_feverIconObjects=5 m_feverEffectObjects=5" }), ("LiveEnd", "Untagged", new[] { "LiveEnd m_scoreObject='score'" }), ("live_end", "live_end", new string[0]), ("live_end/pivot/success", "Untagged", new string[0]), ("live_end/pivot/failed", "Untagged", new string[0]), ("pivot_pod", "pivot_pod", new[] { "SurprisePotControl" }), ("combo/pivot_combo_1/combo_1_1", "Untagged", new[] { "UISprite" }), ("combo/pivot_combo_2/combo_2_1", "Untagged", new[] { "UISprite" }), ("combo/pivot_combo_2/combo_2_2", "Untagged", new[] { "UISprite" }), ("combo/pivot_combo_3/combo_3_1", "Untagged", new[] { "UISprite" }), ("combo/pivot_combo_3/combo_3_2", "Untagged", new[] { "UISprite" }), ("combo/pivot_combo_3/combo_3_3", "Untagged", new[] { "UISprite" }), ("combo", "Untagged", new[] { "ComboControl" }), ("surprisepod", "Untagged", new[] { "SurprisepodGuidance" }), ("option", "Untagged", new[] { "OptionButton", "LivePopupControl" }), ("option/m_countDownObject", "Untagged", new[] { "CountDownControl m_killTimeMax=3" }), ("LiveEnd_NW_Manager", "Untagged", new[] { "LiveEnd_NW_Manager" }), ("Continue_NW_Manager", "Untagged", new[] { "Continue_NW_Manager" }), ("Shop_NW_Manager", "Untagged", new[] { "Shop_NW_Manager" }), ("model_parent", "model_parent", new[] { "CharacterCreate", "CharacterControl" }), ("stage", "Untagged", new[] { "StageCreate", "StageControl", "ChangeAmbient" }), ("LiveStart", "Untagged", new[] { "LiveStart m_modelObject='model_parent' m_memberSpriteObjects=6 m_liveStartObjectAll=6" }), ("LiveSeControl", "Untagged", new[] { "LiveSeControl" }), ("Camera", "MainCamera", new[] { "Camera", "Moani m_camera='Camera'" }), ("RhythmIcomCreater/", "Untagged", new[] { "KashiCreater" }) } },
		{ "LoadLiveAsset_Full", new[] { ("LiveAssetDownLoad", "Untagged", new[] { "LivePrepare_NW_Manager", "LiveAssetDownLoad m_bGotoNextScene=0", "LiveMusicAssetDownload" }), ("LiveAssetDownLoad/m_bgObj", "Untagged", new[] { "UITexture" }) } },
		{ "DebugModelView", new[] { ("DebugModelViewManager/input_body/m_inputBodyId", "Untagged", new[] { "UILabel" }), ("DebugModelViewManager/input_body", "Untagged", new[] { "UIInput label='DebugModelViewManager/input_body/m_inputBodyId'" }), ("DebugModelViewManager/input_ac/m_inputAcId", "Untagged", new[] { "UILabel" }), ("DebugModelViewManager/input_ac", "Untagged", new[] { "UIInput label='DebugModelViewManager/input_ac/m_inputAcId'" }), ("DebugModelViewManager/", "Untagged", new[] { "DebugModelViewManager" }) } },
		{ "TestLorrovio", new[] { ("TestLorrovioScript001", "Untagged", new[] { "TestLorrovioScript001" }) } },
		{ "MovieTest", new[] { ("MovieTest", "Untagged", new[] { "MovieTest" }) } },
		{ "TestButtonMessage", new[] { ("TestButtonMessage", "Untagged", new[] { "TestButtonMessage" }) } },
		{ "LightCheckTest", new[] { ("LightCheckTest", "Untagged", new[] { "LightCheckTest" }), ("LightCheckTest/small_light", "Untagged", new[] { "MeshRenderer", "scale 0.1" }), ("LightCheckTest/large_light", "Untagged", new[] { "MeshRenderer" }) } },
		{ "testtxtt", new[] { ("testtxtt", "Untagged", new[] { "UILabel", "testtxtt" }) } },
		{ "PhotoTest", new[] { ("PhotoTestManager", "Untagged", new[] { "PhotoTestManager" }) } },
		{ "NetworkTest", new[] { ("NetworkTest", "Untagged", new[] { "NetworkTest" }) } },
		{ "TestVersionInfo", new[] { ("TestVersionInfo", "Untagged", new[] { "TestVersionInfo" }) } },
		{ "Result_new", new[] { ("ResultManager01", "Untagged", new string[0]), ("ResultManager01/m_sinmitPopupObject", "Untagged", new[] { "inactive", "ResultSimmitWindow m_charaFaceObjects=5 m_nameLabels=5 m_pointLabels=5 m_bonusLabels=5 m_sinmitCount=5 m_sinmitPosTrns=5 m_btnPosTrns=5 m_btnTrns=5" }), ("ResultManager01/m_scoreRankingObject/m_comment_list", "Untagged", new[] { "inactive", "ProfileCommentList m_profile=''" }), ("ResultManager01/m_scoreRankingObject", "Untagged", new[] { "inactive", "ResultScoreRankingWindow m_JuniObject=8" }), ("ResultManager01/m_charaOpen/m_button", "Untagged", new[] { "inactive" }), ("ResultManager01/m_charaOpen", "Untagged", new[] { "inactive", "CharaOpen" }), ("ResultManager01/m_eventWindow", "Untagged", new[] { "inactive", "EventResultWindow" }), ("ResultManager01/m_memberPopupObject", "Untagged", new[] { "inactive", "MemberPointWindow" }), ("ResultManager01/m_groupEventObject", "Untagged", new[] { "inactive", "GroupEventWindow" }), ("ResultManager01/m_firstGetChara", "Untagged", new[] { "inactive", "CharaGetDirection" }), ("ResultManager01/", "Untagged", new[] { "ResultManager01 m_DropCharacters=4 m_DropCharactersEff=4 m_GetPod=4 m_RankCharacters=4 m_RankCharactersEff=4" }), ("play_result_obi1", "Untagged", new[] { "UISprite" }), ("NW_Manager", "Untagged", new[] { "Result_NW_Manager", "Friend_NW_Manager", "MyPage_NW_Manager", "Title_NW_Manager" }) } },
		{ "Friend", Bar(Tabs(new[] { "FriendManager/m_rootObj/m_friendTab", "FriendManager/m_rootObj/m_applyTab" }, new[] { "FriendManager/m_rootObj/m_friendPage/m_friendParentPanel", "FriendManager/m_rootObj/m_friendPage/m_applyParentPanel" }).Zip(new[] { "PressFriendList", "PressApplyList" }, (tab, press) => (tab.Item1, tab.Item2, tab.Item3.Append("UIButtonMessage target='FriendManager' functionName='" + press + "'").ToArray())).Concat(new[] { ("FriendManager/m_myPageObj/m_friendCodeObj/m_friendCodeLabel", "Untagged", new[] { "UILabel" }), ("FriendManager/m_myPageObj", "Untagged", new[] { "inactive", "ProfileWindowVer2" }), ("FriendManager/m_groupChangeManager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("FriendManager/m_myPageObj/m_inputcommentObj/m_common", "Untagged", new[] { "inactive", "Common" }), ("FriendManager/m_myPageObj/m_inputcommentObj", "Untagged", new[] { "inactive", "ProfileCommentManager m_commonObj='FriendManager/m_myPageObj/m_inputcommentObj/m_common'" }), ("FriendManager/m_myPageObj/m_commentListObj", "Untagged", new[] { "inactive", "ProfileCommentList" }), ("FriendManager/m_rootObj/id_input/m_idLabelObj", "Untagged", new[] { "UILabel" }), ("FriendManager/m_rootObj/id_input", "Untagged", new[] { "UIInput label='FriendManager/m_rootObj/id_input/m_idLabelObj'" }), ("FriendManager/m_rootObj/m_friendPage/m_friendCount", "Untagged", new[] { "UILabel" }), ("FriendManager/m_rootObj/m_friendPage/m_pageLabel", "Untagged", new[] { "UILabel" }), ("FriendManager/m_rootObj/m_friendPage/m_nextPageButton", "Untagged", new[] { "BoxCollider", "UIButton" }), ("FriendManager/m_rootObj/m_friendPage/m_prevPageButton", "Untagged", new[] { "BoxCollider", "UIButton" }), ("FriendManager/m_rootObj/m_friendPage/m_friendParentPanel", "Untagged", new string[0]), ("FriendManager/m_rootObj/m_friendPage/m_applyParentPanel", "Untagged", new[] { "inactive" }), ("FriendManager", "Untagged", new[] { "FriendManager m_comment_input_obj='FriendManager/m_myPageObj/m_inputcommentObj' m_comment_list_obj='FriendManager/m_myPageObj/m_commentListObj'" }), ("Friend_NW_Manager", "Untagged", new[] { "Friend_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" }) }).Append(GroupButton("FriendManager", "OnGroupChange")).ToArray()) },
		{ "MailBox", Bar(new[] { ("MailBoxManager/m_mailPopObj/m_GetPresentButton", "Untagged", new[] { "UIButtonMessage target='MailBoxManager/m_mailPopObj' functionName='PressButton'" }), ("MailBoxManager/m_mailPopObj/m_DeleteButton", "Untagged", new[] { "UIButtonMessage target='MailBoxManager/m_mailPopObj' functionName='PressDelete'" }), ("MailBoxManager/m_mailPopObj", "Untagged", new[] { "inactive", "MailPop" }), ("MailBoxManager/m_mailIconPopObj/m_GetPresentButton", "Untagged", new[] { "UIButtonMessage target='MailBoxManager/m_mailIconPopObj' functionName='PressButton'" }), ("MailBoxManager/m_mailIconPopObj/m_DeleteButton", "Untagged", new[] { "UIButtonMessage target='MailBoxManager/m_mailIconPopObj' functionName='PressDelete'" }), ("MailBoxManager/m_mailIconPopObj", "Untagged", new[] { "inactive", "MailPop" }), ("MailBoxManager/m_groupchange_manager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("MailBoxManager", "Untagged", new[] { "MailBoxManager m_commonObj='UI Root (2D)_common'", "UIPanel", "UIDraggablePanel", "ScrollReseter" }), ("MailBox_NW_Manager", "Untagged", new[] { "MailBox_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) }.Concat(SortWindow("MailBoxManager/m_sortUIRoot", "DoubleMailSortWindow")).Append(GroupButton("MailBoxManager", "OnGroupChangeButton")).Append(GroupButton("MailBoxManager", "OnGroupChangeButton", "MailBoxManager/m_groupchange_btn")).ToArray()) },
		{ "InviteCode", Bar(("InviteCodeManager/m_TextInput", "Untagged", new[] { "UIInput" }), ("InviteCodeManager", "Untagged", new[] { "InviteCodeManager m_commonObj='UI Root (2D)_common'" }), ("Invite_Code_NW_Manager", "Untagged", new[] { "Invite_Code_NW_Manager" })) },
		{ "member_menu", Bar(("MemberPageManager", "Untagged", new[] { "MemberPageManager m_commonObj='UI Root (2D)_common' m_animObj=5" }), ("MemberPageManager/m_groupchange_manager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), GroupButton("MemberPageManager", "OnGroupChange"), GroupButton("MemberPageManager", "OnGroupChange", "MemberPageManager/m_groupchange_btn")) },
		{ "Lesson", Bar(Tabs(new[] { "LessonManager/m_skillList/m_tab1", "LessonManager/m_skillList/m_tab2", "LessonManager/m_skillList/m_tab3", "LessonManager/m_skillList/m_tab4", "LessonManager/m_skillList/m_tab5" }, new[] { "LessonManager/m_skillList/Content0", "LessonManager/m_skillList/Content1", "LessonManager/m_skillList/Content2", "LessonManager/m_skillList/Content3", "LessonManager/m_skillList/Content4" }).Concat(new[] { ("LessonManager", "Untagged", new[] { "UIRoot" }), ("LessonManager/m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }), ("LessonManager/m_detailObject/m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }), ("LessonManager/m_detailObject", "Untagged", new[] { "CharacterDeteilWindow" }), ("LessonManager/m_longtapCharaDeteil/m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }), ("LessonManager/m_longtapCharaDeteil", "Untagged", new[] { "CharacterDeteilWindow" }), ("LessonManager/m_slot", "Untagged", new[] { "SkillSlot m_left_Particle=6 m_center_Particle=6 m_right_Particle=6" }), ("LessonManager/m_groupChangeManager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("LessonManager/m_skillList/Content0/ContentGrid0", "Untagged", new string[0]), ("LessonManager/m_skillList/Content1/ContentGrid1", "Untagged", new string[0]), ("LessonManager/m_skillList/Content1", "Untagged", new[] { "inactive" }), ("LessonManager/m_skillList/Content2/ContentGrid2", "Untagged", new string[0]), ("LessonManager/m_skillList/Content2", "Untagged", new[] { "inactive" }), ("LessonManager/m_skillList/Content3/ContentGrid3", "Untagged", new string[0]), ("LessonManager/m_skillList/Content3", "Untagged", new[] { "inactive" }), ("LessonManager/m_skillList/Content4/ContentGrid4", "Untagged", new string[0]), ("LessonManager/m_skillList/Content4", "Untagged", new[] { "inactive" }), ("LessonManager/m_skillList", "Untagged", new[] { "inactive", "SkillList ContentGrid=5 Content=5 m_scrollbar=5" }), ("LessonManager/", "Untagged", new[] { "LessonManager m_common='UI Root (2D)_common' m_stepUIRootObjects=27 m_plusParameterObejcts=3 m_detailTextObjects=20 m_UseHeartNum=10 m_SortButtonLabel=4 m_DeteilArrow=2 m_menuMemberImage=2 m_menuUI=2 m_lessonBgAtlasList=2 m_tutorialIcom=5" }), ("LessonManager/m_partnerDispObjects0", "Untagged", new[] { "LessonPartnerData m_num=0", "UIButtonMessage functionName='OpenPartnerSelect' target=''" }), ("LessonManager/m_partnerDispObjects1", "Untagged", new[] { "LessonPartnerData m_num=1", "UIButtonMessage functionName='OpenPartnerSelect' target=''" }), ("LessonManager/m_partnerDispObjects2", "Untagged", new[] { "LessonPartnerData m_num=2", "UIButtonMessage functionName='OpenPartnerSelect' target=''" }), ("LessonManager/m_partnerDispObjects3", "Untagged", new[] { "LessonPartnerData m_num=3", "UIButtonMessage functionName='OpenPartnerSelect' target=''" }), ("LessonManager/m_partnerDispObjects4", "Untagged", new[] { "LessonPartnerData m_num=4", "UIButtonMessage functionName='OpenPartnerSelect' target=''" }), ("Lesson_NW_Manager", "Untagged", new[] { "Lesson_NW_Manager" }), ("ProtectChara_NW_Manager", "Untagged", new[] { "ProtectChara_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }) }).Concat(SortWindow("LessonManager/m_sortWindow", "DoubleSortWindow")).Append(GroupButton("LessonManager", "OnGroupChange")).ToArray()) },
		{ "CharacterList", Bar(new[] { ("CharacterListManager", "Untagged", new[] { "UIRoot" }), ("CharacterListManager/m_charaListRoot/m_charaGrid", "Untagged", new[] { "UIGrid" }), ("CharacterListManager/m_charaDeteil/m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }), ("CharacterListManager/m_charaDeteil", "Untagged", new[] { "inactive", "CharacterDeteilWindow" }), ("CharacterListManager/m_groupChangeManager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("CharacterListManager/", "Untagged", new[] { "CharacterListManager m_commonObj='UI Root (2D)_common'" }), ("Lesson_NW_Manager", "Untagged", new[] { "Lesson_NW_Manager" }), ("ProtectChara_NW_Manager", "Untagged", new[] { "ProtectChara_NW_Manager" }), ("MailBox_NW_Manager", "Untagged", new[] { "MailBox_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) }.Concat(SortWindow("CharacterListManager/m_sortWindow", "DoubleSortWindow")).Append(GroupButton("CharacterListManager", "PressGroupChange")).Append(GroupButton("CharacterListManager", "PressGroupChange", "CharacterListManager/m_groupChangeButton")).ToArray()) },
		{ "zukan", Bar(Tabs(new[] { "ZukanManager/m_ZukanRoot/m_toggles0", "ZukanManager/m_ZukanRoot/m_toggles1", "ZukanManager/m_ZukanRoot/m_toggles2" }, new[] { "ZukanManager/m_ZukanRoot/m_photoGrid", "ZukanManager/m_ZukanRoot/m_voiceGrid", "ZukanManager/m_ZukanRoot/m_charaGrid" }).Concat(FilterButtons("ZukanManager/m_FilterWindow/m_NameFilterMenu")).Concat(new[] { ("ZukanManager/m_FilterWindow/m_NameFilterMenu", "Untagged", new[] { "NameFilterMenu m_filterButtons=11 m_target='ZukanManager'" }), ("ZukanManager/m_FilterWindow/m_filterGrid", "Untagged", new[] { "UIGrid" }), ("ZukanManager/m_ZukanRoot/m_photoGrid", "Untagged", new string[0]), ("ZukanManager/m_ZukanRoot/m_completeLabel", "Untagged", new[] { "UILabel" }), ("ZukanManager/m_ZukanRoot/m_TabCounterText", "Untagged", new[] { "UILabel" }), ("ZukanManager/m_ZukanRoot/m_voiceGrid", "Untagged", new[] { "inactive" }), ("ZukanManager/m_ZukanRoot/m_charaGrid", "Untagged", new[] { "inactive" }), ("ZukanManager", "Untagged", new[] { "UIRoot", "ZukanManager m_commonObj='UI Root (2D)_common'" }), ("ZukanManager/m_groupchange_manager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("Zukan_NW_Manager", "Untagged", new[] { "Zukan_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) }).Append(GroupButton("ZukanManager", "OnGroupChange")).Append(GroupButton("ZukanManager", "OnGroupChange", "ZukanManager/m_groupchange_btn")).ToArray()) },
		{ "change_phototab", Bar(("FhotohenManager", "Untagged", new[] { "FhotohenManager m_commonObj='UI Root (2D)_common'" }), ("Oshihen_NW_Manager", "Untagged", new[] { "Oshihen_NW_Manager" })) },
		{ "protectChara", Bar(new[] { ("ProtectCharaManager", "Untagged", new[] { "UIRoot" }), ("ProtectCharaManager/m_charaListRoot/m_charaGrid", "Untagged", new[] { "UIGrid" }), ("ProtectCharaManager/m_charaDeteil/m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }), ("ProtectCharaManager/m_charaDeteil", "Untagged", new[] { "inactive", "CharacterDeteilWindow" }), ("ProtectCharaManager/m_groupChangeManager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("ProtectCharaManager/m_owakareWindowRoot/m_owakareGrid", "Untagged", new string[0]), ("ProtectCharaManager/m_owakareWindowRoot", "Untagged", new[] { "inactive", "ConfirmMultiCharaWindow" }), ("ProtectCharaManager/", "Untagged", new[] { "ProtectCharaManager m_commonObj='UI Root (2D)_common'" }), ("Lesson_NW_Manager", "Untagged", new[] { "Lesson_NW_Manager" }), ("ProtectChara_NW_Manager", "Untagged", new[] { "ProtectChara_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) }.Concat(SortWindow("ProtectCharaManager/m_sortWindow", "DoubleSortWindow")).Append(GroupButton("ProtectCharaManager", "PressGroupChange")).ToArray()) },
		{ "byeChara", Bar(new[] { ("ByeCharaManager", "Untagged", new[] { "UIRoot" }), ("ByeCharaManager/m_charaListRoot/m_charaGrid", "Untagged", new[] { "UIGrid" }), ("ByeCharaManager/m_charaDeteil/m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }), ("ByeCharaManager/m_charaDeteil", "Untagged", new[] { "inactive", "CharacterDeteilWindow" }), ("ByeCharaManager/m_groupChangeManager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("ByeCharaManager/m_owakareWindowRoot/m_owakareGrid", "Untagged", new string[0]), ("ByeCharaManager/m_owakareWindowRoot", "Untagged", new[] { "inactive", "ConfirmMultiCharaWindow" }), ("ByeCharaManager/", "Untagged", new[] { "ByeCharaManager m_commonObj='UI Root (2D)_common'" }), ("Lesson_NW_Manager", "Untagged", new[] { "Lesson_NW_Manager" }), ("ByeChara_NW_Manager", "Untagged", new[] { "ByeChara_NW_Manager" }), ("ProtectChara_NW_Manager", "Untagged", new[] { "ProtectChara_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) }.Concat(SortWindow("ByeCharaManager/m_sortWindow", "DoubleSortWindow")).Append(GroupButton("ByeCharaManager", "PressGroupChange")).ToArray()) },
		{ "Unit", Bar(("UnitChangeManager", "Untagged", new[] { "UIRoot" }), ("UnitChangeManager/m_charaDeteil/m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }), ("UnitChangeManager/m_charaDeteil", "Untagged", new[] { "inactive", "CharacterDeteilWindow" }), ("UnitChangeManager/", "Untagged", new[] { "UnitChangeManager m_mainUnit='UnitInfo1'" }), ("UnitChangeManager/btn_return", "Untagged", new[] { "UIButtonMessage target='UnitChangeManager' functionName='PressReturn'" }), ("UnitChange_NW_Manager", "Untagged", new[] { "UnitChange_NW_Manager" }), ("UnitInfo1/main_unit_button", "Untagged", new[] { "UIButton", "UIButtonMessage target='UnitInfo1' functionName='SetMainUnit'" }), ("UnitInfo2/main_unit_button", "Untagged", new[] { "UIButton", "UIButtonMessage target='UnitInfo2' functionName='SetMainUnit'" }), ("UnitInfo3/main_unit_button", "Untagged", new[] { "UIButton", "UIButtonMessage target='UnitInfo3' functionName='SetMainUnit'" }), ("UnitInfo4/main_unit_button", "Untagged", new[] { "UIButton", "UIButtonMessage target='UnitInfo4' functionName='SetMainUnit'" }), ("UnitInfo5/main_unit_button", "Untagged", new[] { "UIButton", "UIButtonMessage target='UnitInfo5' functionName='SetMainUnit'" }), ("UnitInfo1/m_unitName", "Untagged", new[] { "UILabel" }), ("UnitInfo1", "Untagged", new[] { "UnitInfo m_unitNo=0 m_manager='UnitChangeManager' m_mainUnitButtonScr='UnitInfo1/main_unit_button' m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitInfo2", "Untagged", new[] { "UnitInfo m_unitNo=1 m_manager='UnitChangeManager' m_mainUnitButtonScr='UnitInfo2/main_unit_button' m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitInfo3", "Untagged", new[] { "UnitInfo m_unitNo=2 m_manager='UnitChangeManager' m_mainUnitButtonScr='UnitInfo3/main_unit_button' m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitInfo4", "Untagged", new[] { "UnitInfo m_unitNo=3 m_manager='UnitChangeManager' m_mainUnitButtonScr='UnitInfo4/main_unit_button' m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitInfo5", "Untagged", new[] { "UnitInfo m_unitNo=4 m_manager='UnitChangeManager' m_mainUnitButtonScr='UnitInfo5/main_unit_button' m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitNameInput1/m_input", "Untagged", new[] { "UIInput label='UnitInfo1/m_unitName'" }), ("UnitNameInput1", "Untagged", new[] { "UnitNameInput m_unitNo=0 m_manager='UnitChangeManager'" }), ("UnitNameInput1/decide_button", "Untagged", new[] { "UIButtonMessage target='UnitNameInput1' functionName='Decide'" }), ("unit_stage_01", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=1 m_manager='UnitChangeManager'" }), ("unit_stage_02", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=2 m_manager='UnitChangeManager'" }), ("unit_stage_03", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=3 m_manager='UnitChangeManager'" }), ("unit_stage_04", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=4 m_manager='UnitChangeManager'" }), ("unit_stage_05", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=5 m_manager='UnitChangeManager'" }), ("unit_stage_p_01", "Untagged", new[] { "UISprite" }), ("unit_stage_p_02", "Untagged", new[] { "UISprite" }), ("unit_stage_p_03", "Untagged", new[] { "UISprite" }), ("unit_stage_p_04", "Untagged", new[] { "UISprite" }), ("unit_stage_p_05", "Untagged", new[] { "UISprite" })) },
		{ "ScoreRanking", Bar(("ScoreRankingManager/m_sorSongtUIRoot/m_sortSongPanel", "Untagged", new[] { "UIPanel", "UIDraggablePanel movement=1", "ScrollReseter" }), ("ScoreRankingManager/m_sorSongtUIRoot/m_sortSongPanel/m_sortSongItemGrid", "Untagged", new[] { "UICenterOnChild" }), ("ScoreRankingManager/m_sorSongtUIRoot", "Untagged", new[] { "inactive", "SingleSortWindow" }), ("ScoreRankingManager/m_profWindow/m_friendCodeObj/m_friendCodeLabel", "Untagged", new[] { "UILabel" }), ("ScoreRankingManager/m_profWindow", "Untagged", new[] { "inactive", "ProfileWindowVer2 m_inputcommentObj='ScoreRankingManager/m_inputcommentObj' m_commentListObj='ScoreRankingManager/m_commentListObj'" }), ("ScoreRankingManager/m_inputcommentObj/m_common", "Untagged", new[] { "inactive", "Common" }), ("ScoreRankingManager/m_inputcommentObj", "Untagged", new[] { "inactive", "ProfileCommentManager m_commonObj='ScoreRankingManager/m_inputcommentObj/m_common'" }), ("ScoreRankingManager/m_commentListObj", "Untagged", new[] { "inactive", "ProfileCommentList m_profile='ScoreRankingManager/m_profWindow'" }), ("ScoreRankingManager", "Untagged", new[] { "ScoreRankingManager m_commonObj='UI Root (2D)_common'" }), ("Ranking_NW_Manager", "Untagged", new[] { "Ranking_NW_Manager" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" }), ("Friend_NW_Manager", "Untagged", new[] { "Friend_NW_Manager" })) },
		{ "RequestSongRanking", Bar(("RequestSongRankingManager/m_VoteNumPop", "Untagged", new[] { "inactive", "HeartVoteWindow" }), ("RequestSongRankingManager", "Untagged", new[] { "RequestSongRankingManager" }), ("Ranking_NW_Manager", "Untagged", new[] { "Ranking_NW_Manager" }), ("WebViewNP", "Untagged", new[] { "WebViewNP" })) },
		{ "EventRanking", Bar(("EventRankingManager/m_profWindow/Camera", "Untagged", new[] { "Camera" }), ("EventRankingManager/m_profWindow/m_friendCodeObj/m_friendCodeLabel", "Untagged", new[] { "UILabel" }), ("EventRankingManager/m_profWindow", "Untagged", new[] { "inactive", "ProfileWindowVer2 m_inputcommentObj='EventRankingManager/m_inputcommentObj' m_commentListObj='EventRankingManager/m_commentListObj'" }), ("EventRankingManager/m_inputcommentObj/m_common", "Untagged", new[] { "inactive", "Common" }), ("EventRankingManager/m_inputcommentObj", "Untagged", new[] { "inactive", "ProfileCommentManager m_commonObj='EventRankingManager/m_inputcommentObj/m_common'" }), ("EventRankingManager/m_commentListObj", "Untagged", new[] { "inactive", "ProfileCommentList m_profile='EventRankingManager/m_profWindow'" }), ("EventRankingManager/m_rankingUIRoot/m_rankingGrid", "Untagged", new string[0]), ("EventRankingManager", "Untagged", new[] { "EventRankingManager m_commonObj='UI Root (2D)_common' m_comment_input_obj='EventRankingManager/m_inputcommentObj' m_comment_list_obj='EventRankingManager/m_commentListObj'" }), ("Ranking_NW_Manager", "Untagged", new[] { "Ranking_NW_Manager" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" }), ("Friend_NW_Manager", "Untagged", new[] { "Friend_NW_Manager" })) },
		{ "HomeMenu", Bar(("UI Root (2D)_01_home", "Untagged", new[] { "UIRoot" }), ("UI Root (2D)_01_home/model", "Untagged", new[] { "ModelObjectManager", "HomeModelItem m_modelObject='UI Root (2D)_01_home/model'" }), ("HomeMenuManager/gacha_bg/panel/m_outAnimObjects0", "Untagged", new[] { "AnimationController" }), ("HomeMenuManager/", "Untagged", new[] { "HomeMenuManager m_commonObj='UI Root (2D)_common' m_modelObject='UI Root (2D)_01_home/model' m_bigSpeakObj='UI Root (2D)_01_home/speak' m_cdObj='UI Root (2D)_01_home/cd' m_bannerManager='UI Root (2D)_01_home/banner' m_announce='UI Root (2D)_01_home/announce'" }), ("UI Root (2D)_01_home/announce", "Untagged", new[] { "inactive", "Webview" }), ("WebViewNP", "Untagged", new[] { "WebViewNP" }), ("UI Root (2D)_01_home/banner", "Untagged", new[] { "BannerManager m_homeManager='HomeMenuManager' m_SelectManager=''" }), ("UI Root (2D)_01_home/cd", "Untagged", new[] { "CDHomeMenuItem m_photoObj=5 m_nameObj=5 m_homeManagerObj='HomeMenuManager'" }), ("UI Root (2D)_01_home/speak/m_speakRoot", "Untagged", new[] { "UIButtonMessage target='UI Root (2D)_01_home/speak' functionName='Link'" }), ("UI Root (2D)_01_home/speak/m_speakRoot/m_text", "Untagged", new[] { "UILabel" }), ("UI Root (2D)_01_home/speak/m_speakRoot/m_TapFinger", "Untagged", new string[0]), ("UI Root (2D)_01_home/speak", "Untagged", new[] { "CharaSpeakItem m_homeManager='HomeMenuManager' m_modelObj='UI Root (2D)_01_home/model'" }), ("HomeMenu_NW_Manager", "Untagged", new[] { "HomeMenu_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), ("Scroll View/Grid/member001/item", "Untagged", new[] { "HomeMenuItem" }), ("Scroll View/Grid/member001/item/photo", "Untagged", new[] { "UITexture" }), ("member001_name_00", "Untagged", new[] { "UITexture" })) },
		{ "MyPage", Bar(("UI Root (2D)_mypage/badge_left", "Untagged", new[] { "BadgeLeft" }), ("UI Root (2D)_mypage/comment_list", "Untagged", new[] { "inactive", "ProfileCommentList m_profile='UI Root (2D)_mypage/profile'" }), ("UI Root (2D)_mypage/comment_input", "Untagged", new[] { "inactive" }), ("UI Root (2D)_mypage/profile", "Untagged", new[] { "ProfileWindowVer2 m_next_profile='' m_before_profile='' m_badgeLeftManager='UI Root (2D)_mypage/badge_left' m_commentListObj='UI Root (2D)_mypage/comment_list' m_inputcommentObj='UI Root (2D)_mypage/comment_input'" }), ("MyPageManager", "Untagged", new[] { "MyPageManager m_commonObj='UI Root (2D)_common' m_badgeLeftManager='UI Root (2D)_mypage/badge_left' m_mainUI='UI Root (2D)_mypage/profile' m_profil='UI Root (2D)_mypage/profile' m_commentListObj='UI Root (2D)_mypage/comment_list'" }), ("MyPageManager/m_groupchange_manager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), GroupButton("MyPageManager", "OnGroupChangeButton"), GroupButton("MyPageManager", "OnGroupChangeButton", "MyPageManager/m_groupchange_btn")) },
		{ "other_menu", Bar(("OtherPageManager", "Untagged", new[] { "OtherPageManager m_commonObj='UI Root (2D)_common' m_webViewRoot='UI Root (2D)_other/webview'" }), ("OtherPageManager/m_groupChangeManager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("UI Root (2D)_other/webview", "Untagged", new[] { "inactive", "Webview" }), ("WebViewNP", "Untagged", new[] { "WebViewNP" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), GroupButton("OtherPageManager", "OnGroupChangeButton"), GroupButton("OtherPageManager", "OnGroupChangeButton", "OtherPageManager/m_groupChangeButton")) },
		{ "Option", Bar(("OptionManager/m_bgmObj", "Untagged", new[] { "UISprite width=280", "UISlider" }), ("OptionManager/m_seObj", "Untagged", new[] { "UISprite width=280", "UISlider" }), ("OptionManager/m_voiceObj", "Untagged", new[] { "UISprite width=280", "UISlider" }), ("OptionManager", "Untagged", new[] { "OptionManager" })) },
		{ "badgelist", Bar(("UI Root (2D)_badge/group_change", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("UI Root (2D)_badge/badge_left", "Untagged", new[] { "BadgeLeft" }), ("UI Root (2D)_badge/Scroll View/sort_Scroll Bar", "Untagged", new[] { "UIScrollBar" }), ("UI Root (2D)_badge/Scroll View/all/panel", "Untagged", new string[0]), ("UI Root (2D)_badge/Scroll View/growth/panel", "Untagged", new string[0]), ("UI Root (2D)_badge/Scroll View/limited/panel", "Untagged", new string[0]), ("BadgeListManager", "Untagged", new[] { "BadgeListManager m_groupChangeManager='UI Root (2D)_badge/group_change' m_BadgeLeft='UI Root (2D)_badge/badge_left' m_AllPanel='UI Root (2D)_badge/Scroll View/all/panel' m_GrwPanel='UI Root (2D)_badge/Scroll View/growth/panel' m_LimPanel='UI Root (2D)_badge/Scroll View/limited/panel'" }), ("Badge_NW_Manager", "Untagged", new[] { "Badge_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), GroupButton("BadgeListManager", "OnGroupChange")) },
		{ "theme", Bar(("UI Root (2D)_theme/pop", "Untagged", new[] { "inactive", "ThemePop" }), ("ThemeManager", "Untagged", new[] { "ThemeManager m_themePopObj='UI Root (2D)_theme/pop' m_commonObj='UI Root (2D)_common'" }), ("ThemeManager/m_baseThemeObj", "Untagged", new[] { "UIButtonMessage functionName='ThemeOpen' target=''" }), ("ThemeManager/m_groupchange_manager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("Theme_NW_Manager", "Untagged", new[] { "Theme_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), GroupButton("ThemeManager", "OnGroupChange"), GroupButton("ThemeManager", "OnGroupChange", "ThemeManager/m_groupchange_btn")) },
		{ "Event", Bar(("UI Root (2D)_event/webview", "Untagged", new[] { "Webview" }), ("EventPageManager", "Untagged", new[] { "EventPageManager m_webView='UI Root (2D)_event/webview'" }), ("WebViewNP", "Untagged", new[] { "WebViewNP" })) },
		{ "Rename", Bar(("ReNameManager/m_TextInput", "Untagged", new[] { "UIInput" }), ("ReNameManager", "Untagged", new[] { "ReNameManager m_commonObj='UI Root (2D)_common'" }), ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" })) },
		{ "oneword", Bar(("OneWordManager/m_TextInput", "Untagged", new[] { "UIInput" }), ("OneWordManager", "Untagged", new[] { "OneWordManager m_commonObj='UI Root (2D)_common'" }), ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" })) },
		{ "Mypage_icon_list", Bar(("MyPageIconListManager", "Untagged", new[] { "MyPageIconListManager" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" })) },
		{ "Mypage_comment", Bar(("ProfileCommentManager/m_commentWindowObj0/m_TextInput0", "Untagged", new[] { "UIInput" }), ("ProfileCommentManager/m_commentWindowObj1/m_TextInput1", "Untagged", new[] { "UIInput" }), ("ProfileCommentManager", "Untagged", new[] { "ProfileCommentManager m_commonObj='UI Root (2D)_common' m_mypage=''" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" })) },
		{ "Fhotohen", Bar(("FhotohenManager", "Untagged", new[] { "FhotohenManager m_MemberScrollPref=OshimenItem m_commonObj='UI Root (2D)_common'" }), ("Oshihen_NW_Manager", "Untagged", new[] { "Oshihen_NW_Manager" })) },
		{ "group_event", new[] { ("GroupEventManager/m_bbsManager/m_comment_input_obj", "Untagged", new[] { "inactive", "ProfileCommentManager" }), ("GroupEventManager/m_bbsManager/m_comment_list_obj", "Untagged", new[] { "inactive", "ProfileCommentList m_profile=''" }), ("GroupEventManager/m_theaterRootParentObject/m_theaterParentObject", "Untagged", new string[0]), ("GroupEventManager/m_roomRootParentObject/m_roomParentObject", "Untagged", new string[0]), ("GroupEventManager/m_roomRootParentObject/m_roomMyTheaterItemObject/m_nyujouButtonObject/m_buttonSprite", "Untagged", new[] { "UISprite" }), ("GroupEventManager/m_roomRootParentObject/m_roomMyTheaterItemObject/m_nyujouButtonObject", "Untagged", new[] { "UIButtonMessage target='GroupEventManager/m_roomRootParentObject/m_roomMyTheaterItemObject' functionName='PushButton'" }), ("GroupEventManager/m_roomRootParentObject/m_roomMyTheaterItemObject", "Untagged", new[] { "GroupEventItem" }), ("GroupEventManager/m_roomRootParentObject/m_roomMyDetailItemObject", "Untagged", new[] { "GroupEventDetailItem" }), ("GroupEventManager/m_bbsManager/m_bbsRootObj/m_bbsObj/m_BBSGrid", "Untagged", new string[0]), ("GroupEventManager/m_bbsManager/m_bbsRootObj/m_bbsObj/m_pageLabel", "Untagged", new[] { "UILabel" }), ("GroupEventManager/m_bbsManager/m_bbsRootObj/m_bbsObj/m_title", "Untagged", new[] { "UILabel" }), ("GroupEventManager/m_bbsManager/m_bbsRootObj", "Untagged", new[] { "inactive" }), ("GroupEventManager/m_noticeObject/m_noticeLabel", "Untagged", new[] { "UILabel" }), ("GroupEventManager/btn_return", "Untagged", new[] { "UIButtonMessage target='GroupEventManager' functionName='PressReturn'" }), ("GroupEventManager", "Untagged", new[] { "GroupEventManager m_reportObject=GroupEventRanking" }), ("GroupEvent_NW_Manager", "Untagged", new[] { "GroupEvent_NW_Manager" }), ("GroupEventBBS_NW_Manager", "Untagged", new[] { "GroupEventBBS_NW_Manager" }), ("Friend_NW_Manager", "Untagged", new[] { "Friend_NW_Manager" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" }) } },
		{ "group_event_search", Bar(("GroupEventSearchManager/m_TextInput", "Untagged", new[] { "UIInput" }), ("GroupEventSearchManager", "Untagged", new[] { "GroupEventSearchManager m_commonObj='UI Root (2D)_common'" })) },
		{ "group_event_kick", new[] { ("GroupEventKickManager", "Untagged", new[] { "GroupEventKickManager" }), ("GroupEvent_NW_Manager", "Untagged", new[] { "GroupEvent_NW_Manager" }) } },
		{ "GotoOshihen", new[] { ("GotoOshihenManager", "Untagged", new[] { "GotoOshihenManager" }) } },
		{ "Timing", new[] { ("Rhythm", "Untagged", new string[0]), ("Rhythm/eff_Rhythum_tap_wave", "Untagged", new string[0]), ("Rhythm/eff_Rhythum_flick_wave", "Untagged", new string[0]), ("Rhythm/rhythm_icom_base_left", "rhythm_icom_base_left", new[] { "at 0,450" }), ("Rhythm/rhythm_icom_base_left/Sprite (sp_Rhythm_icom_arrow_base_W)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_icom_base_left/Sprite (sp_Rhythm_icom_arrow_outline)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_listener_left", "rhythm_listener_left", new string[0]), ("Rhythm/rhythm_icom_base_right", "rhythm_icom_base_right", new[] { "at 0,450" }), ("Rhythm/rhythm_icom_base_right/Sprite (sp_Rhythm_icom_arrow_base_W)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_icom_base_right/Sprite (sp_Rhythm_icom_arrow_outline)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_listener_right", "rhythm_listener_right", new string[0]), ("TimingPopupManager", "Untagged", new[] { "UserOperation", "TimingPopupManager" }), ("TimingPopupManager/m_tapEffectObject/eff_Rhythum_tap_wave", "Untagged", new[] { "TapEffect" }), ("TimingPopupManager/m_flickEffectObject/eff_Rhythum_flick_wave", "Untagged", new[] { "FlickEffect" }), ("TimingRhythmCreater", "Untagged", new[] { "TimingSoundCreater", "TimingRhythmCreater m_rhythmIcomObject=TimingRhythmIcon" }) } },
		{ "LivePractice", new[] { ("LivePracticeStarter", "Untagged", new[] { "LivePracticeStarter" }), ("NW_Manager", "Untagged", new[] { "Title_NW_Manager" }) } },
		{ "Oshihen", Bar(FilterButtons("OshihenManager").Concat(new[] { ("OshihenManager", "Untagged", new[] { "OshihenManager m_commonObj='UI Root (2D)_common'", "NameFilterMenu m_filterButtons=11 m_target='OshihenManager'" }), ("Oshihen_NW_Manager", "Untagged", new[] { "Oshihen_NW_Manager" }) }).ToArray()) },
		{ "gacha", Bar(("GachaPageManager/m_getDirection", "Untagged", new[] { "inactive", "CharaGetDirection" }), ("GachaPageManager/m_groupChangeManager", "Untagged", new[] { "inactive", "GroupChangeManager m_rootCommonObj='UI Root (2D)_common'" }), ("GachaPageManager", "Untagged", new[] { "GachaPageManager m_commonObj='UI Root (2D)_common' m_announce='GachaPageManager/announce' m_assetAnnounce='GachaPageManager/assetAnnounce' m_ticketConfirmWindow='GachaPageManager/ticketConfirm' m_ticketParentObject='GachaPageManager/m_ticketParentObject' m_ticketGrid='GachaPageManager/m_ticketParentObject/m_ticketGrid'" }), ("GachaPageManager/announce", "Untagged", new[] { "inactive", "Webview" }), ("GachaPageManager/assetAnnounce", "Untagged", new[] { "inactive" }), ("GachaPageManager/ticketConfirm", "Untagged", new[] { "inactive", "TicketKoukanConfirmWindow" }), ("GachaMenu_NW_Manager", "Untagged", new[] { "GachaMenu_NW_Manager" }), ("JankenGacha_NW_Manager", "Untagged", new[] { "JankenGacha_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), GroupButton("GachaPageManager", "OnGroupChange")) },
		{ "Selneza", new[] { ("UI Root (2D)_model", "Untagged", new[] { "UIRoot" }), ("UI Root (2D)_model/Camera", "Untagged", new[] { "Camera" }), ("UI Root (2D)_model/Camera/Model", "Untagged", new[] { "ModelObjectManager", "HomeModelItem m_modelObject='UI Root (2D)_model/Camera/Model'" }), ("SelnezaManager", "Untagged", new[] { "UIRoot" }), ("SelnezaManager/m_charaDeteil/m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }), ("SelnezaManager/m_charaDeteil", "Untagged", new[] { "inactive", "CharacterDeteilWindow" }), ("SelnezaManager/m_getDirection", "Untagged", new[] { "inactive", "CharaGetDirection" }), ("SelnezaManager/", "Untagged", new[] { "SelnezaManager m_modelObject='UI Root (2D)_model/Camera/Model' m_CenterPods=10 m_CenterPods_uturikomi=10 m_characterPanel=10" }), ("SelnezaManager/m_getDirection/m_decideButton", "Untagged", new[] { "UIButtonMessage target='SelnezaManager/m_getDirection' functionName='PressDecide'" }), ("Selneza_NW_Manager", "Untagged", new[] { "Selneza_NW_Manager" }) } },
		{ "janken", new[] { ("UI Root (2D)_model", "Untagged", new[] { "UIRoot" }), ("UI Root (2D)_model/Camera", "Untagged", new[] { "Camera" }), ("UI Root (2D)_model/Camera/Model", "Untagged", new[] { "ModelObjectManager", "HomeModelItem m_modelObject='UI Root (2D)_model/Camera/Model'" }), ("JankenMain", "Untagged", new[] { "JankenMain m_modelObject='UI Root (2D)_model/Camera/Model' m_StarGet=10 m_WinStars=10", "JankenPopupControl" }), ("JankenMain/m_StarButtonUI0", "Untagged", new[] { "UIButtonMessage target='JankenMain' functionName='Push_Next'" }), ("JankenMain/m_StarButtonUI1", "Untagged", new[] { "UIButtonMessage target='JankenMain' functionName='Push_Detail'" }), ("JankenMain/m_StarButtonUI2", "Untagged", new[] { "UIButtonMessage target='JankenMain' functionName='Push_Stop'" }), ("JankenMain/m_CharaGetDirection/m_decideButton", "Untagged", new[] { "UIButtonMessage target='JankenMain/m_CharaGetDirection' functionName='PressDecide'" }), ("JankenMain/m_JankenHandButtons0", "Untagged", new[] { "UIButtonMessage target='JankenMain' functionName='PushJanken'" }), ("JankenMain/m_JankenHandButtons1", "Untagged", new[] { "UIButtonMessage target='JankenMain' functionName='PushJanken'" }), ("JankenMain/m_JankenHandButtons2", "Untagged", new[] { "UIButtonMessage target='JankenMain' functionName='PushJanken'" }), ("JankenMain/m_KoubouButtons0", "Untagged", new[] { "UIButtonMessage target='JankenMain' functionName='PushKoubou'" }), ("JankenMain/m_KoubouButtons1", "Untagged", new[] { "UIButtonMessage target='JankenMain' functionName='PushKoubou'" }), ("JankenMain/m_KoubouButtons2", "Untagged", new[] { "UIButtonMessage target='JankenMain' functionName='PushKoubou'" }), ("JankenGacha_NW_Manager", "Untagged", new[] { "JankenGacha_NW_Manager" }) } },
		{ "BoxSelneza_member_choice", new[] { ("BoxSelnezaSelectManager", "Untagged", new[] { "BoxSelnezaSelectManager" }), ("BoxSelneza_NW_Manager", "Untagged", new[] { "BoxSelneza_NW_Manager" }) } },
		{ "GachaTest", new[] { ("GachaTestManager", "Untagged", new[] { "GachaTestManager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("GachaMenu_NW_Manager", "Untagged", new[] { "GachaMenu_NW_Manager" }), ("Selneza_NW_Manager", "Untagged", new[] { "Selneza_NW_Manager" }) } },
		{ "JankenTest", new[] { ("JankenTestManager", "Untagged", new[] { "JankenTestManager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("GachaMenu_NW_Manager", "Untagged", new[] { "GachaMenu_NW_Manager" }), ("JankenGacha_NW_Manager", "Untagged", new[] { "JankenGacha_NW_Manager" }) } },
	};

	// The common bar (the scene's "UI Root (2D)_common") before a scene's own objects, in each scene whose code shows it: its title, the
	// menu's button and its five buttons, Home, the stone button (its shop asks the scene's Shop_NW_Manager).
	private static (string, string, string[])[] Bar(params (string, string, string[])[] objects)
	{
		const string bar = "UI Root (2D)_common";
		var menu = new[] { ("live", "LiveButtonMeesage"), ("member", "MypageButtonMessage"), ("lesson", "LessonButtonMessage"), ("janken", "JankenButtonMessage"), ("etc", "EtcButtonMessage") };
		string sprites = string.Join(",", menu.Select(b => bar + "/menu/btn_" + b.Item1 + "/global_btn_" + b.Item1));
		return menu.SelectMany(b => new[]
		{
			(bar + "/menu/btn_" + b.Item1, "Untagged", new[] { "UIButton", "UIButtonOffset", "BoxCollider", "UIButtonMessage target='" + bar + "' functionName='" + b.Item2 + "'" }),
			(bar + "/menu/btn_" + b.Item1 + "/gray_out", "Untagged", new[] { "inactive" }),
			(bar + "/menu/btn_" + b.Item1 + "/global_btn_" + b.Item1, "Untagged", new[] { "UISprite" }),
		}).Concat(new[]
		{
			(bar + "/m_menuButtonOBject", "Untagged", new[] { "BoxCollider", "UIButtonMessage target='" + bar + "' functionName='MenuOpenButton'" }),
			(bar + "/m_homeButtonObj", "Untagged", new[] { "UIButtonMessage target='" + bar + "' functionName='HomeButtonMessage'" }),
			(bar + "/btn_stone", "Untagged", new[] { "UIButtonMessage target='" + bar + "' functionName='StoneButtonMessage'" }),
			(bar + "/title/label", "Untagged", new[] { "UILabel" }),
			(bar, "Untagged", new[] { "UIPanel", "Common m_menuButton='" + sprites + "' m_pageTitleObject='" + bar + "/title/label'" }),
			("Shop_NW_Manager", "Untagged", new[] { "Shop_NW_Manager" }),
		}).Concat(objects).ToArray();
	}

	// A group change button (the common bar's small one, or the page's own) that this page's manager answers.
	private static (string, string, string[]) GroupButton(string manager, string function, string button = "UI Root (2D)_common/m_SmallGroupChangeBtn")
	{
		return (button, "Untagged", new[] { "UIButtonMessage target='" + manager + "' functionName='" + function + "'" });
	}

	// Tabs: each an NGUI toggle of one group that switches its own page on and the other pages off, as a scene's tabs.
	private static IEnumerable<(string, string, string[])> Tabs(string[] tabs, string[] pages)
	{
		return tabs.Select((tab, i) => (tab, "Untagged", new[] { "UIToggle group=1" }.Concat(pages.Select((page, k) => "UIButtonActivate target='" + page + "' state=" + (k == i ? 1 : 0))).ToArray()));
	}

	// A two-wheel sort window (DoubleSortWindow, MailBox's DoubleMailSortWindow), held off until its button: each wheel a panel
	// dragged up and down over its grid of choices, as the scenes' windows.
	private static IEnumerable<(string, string, string[])> SortWindow(string window, string type)
	{
		return new[] { 0, 1 }.SelectMany(i => new[] { (window + "/m_panel" + i, "Untagged", new[] { "UIDraggablePanel movement=1" }), (window + "/m_panel" + i + "/m_Grid" + i, "Untagged", new[] { "UIGrid arrangement=1", "UICenterOnChild" }) }).Append((window, "Untagged", new[] { "inactive", type }));
	}

	// A name filter's eleven buttons (全て, あ … わ) under the object that holds its NameFilterMenu, each sending it its press.
	private static IEnumerable<(string, string, string[])> FilterButtons(string menu)
	{
		return Enumerable.Range(0, 11).Select(i => (menu + "/m_filterButtons" + i, "Untagged", new[] { "UIButton", "UIButtonMessage target='" + menu + "' functionName='OnPressFilterButton'" }));
	}

	// A stone shop's prefab (GoldShopMenu), its root named as given: its pop-up held off, whose OK closes it. The pop-up's
	// animation runs beside it, on from the start: here a clip plays within its frame, which it counts only while on.
	private static (string, string, string[])[] StoneShop(string root)
	{
		return new[] { ("m_sPopup/m_sConfirmButton", "Untagged", new[] { "UIButton", "UIButtonMessage target='" + root + "/m_sPopup' functionName='Dissmiss'" }), ("m_sAnimCtrl", "Untagged", new[] { "GoldShopPopupAnim" }), ("m_sPopup", "Untagged", new[] { "inactive", "GoldShopPopup m_sAnimCtrl='" + root + "/m_sAnimCtrl'" }), ("", "Untagged", new[] { "GoldShopMenu" }) };
	}

	// Prefab path (as the game loads it from Resources, or "Type.field" for a scene's prefab field) -> its objects: "" is the prefab's root, else a child's path under it,
	// with its tag and components (in the scenes' forms). The root stays a blank placeholder: GetComponent on it adds what the caller reads;
	// a "whole" root holds only what the table names (where the code asks whether a copy has a component: a dragged face).
	// A reference in a prefab names the prefab's own objects, from its root's name ('m_prehab/m_heartButton'; 'm_prehab' the root),
	// else a root object of the scene that loads it, where that scene holds one ('UI Root (2D)_common'; elsewhere none).
	// A scene's prefab field's prefab is named as the field, or "named N" as the scene's asset was (where the code reads its copies' names).
	private static readonly Dictionary<string, (string path, string tag, string[] components)[]> g_prefabs = new Dictionary<string, (string, string, string[])[]>
	{
		{ "Prefabs/Screen_Shop_memorial_costume", new[] { ("", "Untagged", new[] { "UIRoot" }) } },
		{ "Prefabs/View_Shop_HUD", new[] { ("", "Untagged", new[] { "View_Shop_HUD" }), ("Common/title/m_pageTitleObject", "Untagged", new[] { "UILabel" }), ("Common", "Untagged", new[] { "Common m_menuButton=5" }) } },
		{ "Prefabs/UI Root (2D)_01_shop_pop_open_pref", StoneShop("UI Root (2D)_01_shop_pop_open_pref") },
		{ "Prefabs/shopver2_btn_top", new[] { ("", "Untagged", new[] { "ShopMenuItem", "UIButtonMessage target='' functionName='PushShopMenu'" }) } },
		{ "Prefabs/member_face_btn", new[] { ("", "Untagged", new[] { "ShopDetailIcon", "UIToggle", "UIButtonMessage target='' functionName='PushIcon'" }) } },
		{ "Screen_Shop_memorial_select.m_memberPrefab", new[] { ("", "Untagged", new[] { "Shop_memorial_member", "UIButtonMessage target='' functionName='PushThis'" }) } },
		{ "Screen_Shop_memorial_costume.m_variationPrefab", new[] { ("", "Untagged", new[] { "Shop_memorial_costume", "UIButtonMessage target='' functionName='PushBuyButton'" }) } },
		{ "MailBoxManager.m_baseMailObj", new[] { ("", "Untagged", new[] { "MailItem", "UIButtonMessage target='' functionName='MailOpen'" }) } },
		{ "GoldShopMenu.m_goListItemPrefab", new[] { ("", "Untagged", new[] { "GoldShopListItem", "UIDragPanelContents", "UIButtonMessage target='' functionName='OnPressBuyBtn'" }) } },
		{ "Prefabs/LivePractice", new[] { ("", "Untagged", new[] { "UserOperation", "Screen_LivePractice_Top" }), ("m_tapEffectObject/eff_Rhythum_tap_wave", "Untagged", new[] { "TapEffect" }), ("m_flickEffectObject/eff_Rhythum_flick_wave", "Untagged", new[] { "FlickEffect" }), ("Camera/Anchor_Rhythm_listener_R", "Untagged", new string[0]), ("Camera/Anchor_Rhythm_listener_L", "Untagged", new string[0]), ("Rhythm/eff_Rhythum_tap_wave", "Untagged", new string[0]), ("Rhythm/eff_Rhythum_flick_wave", "Untagged", new string[0]), ("Rhythm/rhythm_icom_base_left", "rhythm_icom_base_left", new[] { "at 0,450" }), ("Rhythm/rhythm_icom_base_left/Sprite (sp_Rhythm_icom_arrow_base_W)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_icom_base_left/Sprite (sp_Rhythm_icom_arrow_outline)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_listener_left", "rhythm_listener_left", new string[0]), ("Rhythm/rhythm_icom_base_right", "rhythm_icom_base_right", new[] { "at 0,450" }), ("Rhythm/rhythm_icom_base_right/Sprite (sp_Rhythm_icom_arrow_base_W)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_icom_base_right/Sprite (sp_Rhythm_icom_arrow_outline)", "Untagged", new[] { "UISprite" }), ("Rhythm/rhythm_listener_right", "rhythm_listener_right", new string[0]) } },
		{ "GachaPageManager.m_ticketPref", new[] { ("", "Untagged", new[] { "TicketKoukanItem", "UIButtonMessage functionName='PushButton' target=''" }) } },
		{ "SpecialTicketPage.m_specialTicketPrefab", new[] { ("", "Untagged", new[] { "SpecialTicketKoukanItem", "UIButtonMessage functionName='PushButton' target=''" }) } },
		{ "GachaPageManager.m_selnezaParentObject", new[] { ("", "Untagged", new[] { "named SelnezaScrollParent" }) } },
		{ "GachaPageManager.m_shopPref", StoneShop("m_shopPref") },
		{ "OtherPageManager.m_shopPref", StoneShop("m_shopPref") },
		{ "MyPageManager.m_detailPrefab", new[] { ("", "Untagged", new[] { "CharacterDeteilWindow" }), ("m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }) } },
		{ "LessonManager.m_shopPref", StoneShop("m_shopPref") },
		{ "SongSelectManager.m_shopObject", StoneShop("m_shopObject") },
		{ "LivePopupControl.m_shopObject", StoneShop("m_shopObject") },
		{ "Common.m_shopObject", StoneShop("m_shopObject") },
		{ "Prefabs/UI Root (2D)", new[] { ("", "Untagged", new[] { "UIRoot" }), ("Camera", "Untagged", new[] { "Camera" }), ("Camera/Model", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }) } },
		{ "BadgeListManager.m_BadgePrefab1dan", new[] { ("", "Untagged", new[] { "BadgeItem", "UIButtonMessage functionName='OpenPop' target=''" }) } },
		{ "BadgeListManager.m_BadgePrefab2dan", new[] { ("", "Untagged", new[] { "BadgeItem", "UIButtonMessage functionName='OpenPop' target=''" }) } },
		{ "BannerManager.m_bannerPrefab", new[] { ("", "Untagged", new[] { "BannerItem", "UIButtonMessage functionName='BannerPush' target=''" }) } },
		{ "DoubleSortWindow.m_pref", new[] { ("", "Untagged", new[] { "UIDragPanelContents" }) } },
		{ "DoubleMailSortWindow.m_pref", new[] { ("", "Untagged", new[] { "UIDragPanelContents" }) } },
		{ "UnitChangeManager.m_facePref", new[] { ("unit_facr_cha_check", "Untagged", new string[0]), ("unit_facr_cha_name", "Untagged", new[] { "UILabel" }), ("character_face_select/character_face_000", "Untagged", new[] { "UITexture" }), ("character_face_select/character_face_bg", "Untagged", new[] { "UITexture" }), ("m_groupLabel", "Untagged", new[] { "UISprite" }), ("", "Untagged", new[] { "whole", "UnitFaceItem" }) } },
		{ "RequestSongRankingManager.m_RankingItemPref", new[] { ("", "Untagged", new[] { "RquestSongRankingItem m_children=''" }) } },
		{ "RquestSongRankingItem.m_prehab", new[] { ("m_heartButton", "Untagged", new[] { "UIButtonMessage target='m_prehab' functionName='PushUseHeart'" }), ("syousai_button", "Untagged", new[] { "UIButtonMessage target='m_prehab' functionName='SyousaiButton'" }), ("", "Untagged", new[] { "RquestSongRankingItemInner m_parent=''" }) } },
		{ "ProfileWindowVer2.m_commentItemPrefab", new[] { ("", "Untagged", new[] { "ProfileCommentItem", "UIButtonMessage target='' functionName='OnItem'" }) } },
		{ "ProfileCommentList.m_commentItemPrefab", new[] { ("", "Untagged", new[] { "ProfileCommentItem", "UIButtonMessage target='' functionName='OnItem'" }) } },
		{ "ProfileCommentItem.m_comment_listPrefab", new[] { ("", "Untagged", new[] { "inactive", "ProfileCommentList m_profile=''" }) } },
		{ "ProfileCommentItem.m_comment_inputPrefab", new[] { ("m_common", "Untagged", new[] { "inactive", "Common" }), ("", "Untagged", new[] { "inactive", "ProfileCommentManager m_commonObj='m_comment_inputPrefab/m_common'" }) } },
		{ "ScoreRankingManager.m_sortSongItemPref", new[] { ("", "Untagged", new[] { "PopUpSortItem", "UIDragPanelContents" }) } },
		{ "FriendManager.m_detailPrefab", new[] { ("", "Untagged", new[] { "CharacterDeteilWindow" }), ("m_modelObject", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }) } },
		{ "FriendManager.m_friendPrefab", new[] { ("", "Untagged", new[] { "FriendItem m_songManager='' m_deleteManager='' m_friendManager=''", "UIButtonMessage functionName='PressFriendButton' target=''" }) } },
		{ "SongSelectManager.m_helperPrefabs", new[] { ("", "Untagged", new[] { "FriendItem", "UIButtonMessage functionName='PressFriendButton' target=''" }) } },
		{ "SongSelectManager.m_friendProfilePrefab", new[] { ("", "Untagged", new[] { "ProfileWindowVer2 m_next_profile='' m_before_profile=''" }) } },
		{ "SongSelectManager.m_songPrefabs", new[] { ("", "Untagged", new[] { "SelectGridItem isLeft=1 gridSize=110" }) } },
		{ "SongSelectManager.m_releaseMusicListPrefab", new[] { ("", "Untagged", new[] { "ReleaseMusicListWindow" }) } },
		{ "ReleaseMusicListWindow.m_releaseMusicPrefab", new[] { ("", "Untagged", new[] { "ReleaseMusicItem" }), ("m_musicLock/icon_set/namber_set/1_digit/sprite_1", "Untagged", new[] { "UISprite" }), ("m_musicLock/icon_set/namber_set/10_digit/sprite_1", "Untagged", new[] { "UISprite" }), ("m_musicLock/icon_set/namber_set/10_digit/sprite_2", "Untagged", new[] { "UISprite" }) } },
		{ "GroupEventManager.m_theaterPrefab", new[] { ("", "Untagged", new[] { "GroupEventItem", "UIButtonMessage target='' functionName='PushButton'" }) } },
		{ "GroupEventBBSManager.m_BBSItemPrefab", new[] { ("m_MyIcon", "Untagged", new[] { "UITexture", "UIButtonMessage target='m_BBSItemPrefab' functionName='CreateProfile'" }), ("tuhou_button", "Untagged", new[] { "UIButtonMessage target='m_BBSItemPrefab' functionName='PushTuhou'" }), ("", "Untagged", new[] { "GroupEventBBSItem m_manager=''" }) } },
		{ "GroupEventBBSManager.m_MyBBSItemPrefab", new[] { ("delete_button", "Untagged", new[] { "UIButtonMessage target='m_MyBBSItemPrefab' functionName='PushDelete'" }), ("", "Untagged", new[] { "GroupEventBBSItem m_manager=''" }) } },
		{ "GroupEventKickManager.m_kick_item_prefab", new[] { ("", "Untagged", new[] { "GroupEventkickItem m_manager=''", "UIButtonMessage target='' functionName='OnCheaak'" }), ("m_cheak_mark", "Untagged", new[] { "inactive" }) } },
		{ "BoxSelnezaVariationSelect.m_rarityNumPrefab", new[] { ("rarity_Label", "Untagged", new[] { "UILabel" }), ("costume_number_Label", "Untagged", new[] { "UILabel" }) } },
	};

	// Objects that the game keeps across scenes (each Awake calls DontDestroyOnLoad).
	private static readonly (string name, string tag, string[] components)[] g_kept =
	{
		("CRIManager", "Untagged", new[] { "CriManager" }),
		("SoundManager", "SoundManager", new[] { "SoundManager" }),
		("PopUpManager", "PopUpManager", new[] { "PopUpManager m_popUpPrefabs=12" }),
		("TouchEffectManager", "Untagged", new[] { "TouchEffectManager" }),
		("AssetBundleCtrl", "Untagged", new[] { "AssetBundleCtrl" }),
		("Network_Manager", "Untagged", new[] { "Network_Manager" }),
		("SystemGlobalText", "SystemGlobalText", new[] { "SystemGlobalText" }),
		("TutorialManager", "TutorialManager", new[] { "TutorialManager" }),
		("GoldShopEventListenner", "Untagged", new[] { "InAppPurchase", "GoldShopEventListenner" }),
	};

	/// <summary>Frames run after a scene loads or a command, before the next command is read (the command `settle N` sets it).</summary>
	public static int g_iSettleFrames = 300;

	public static int Main(string[] args)
	{
		return Run(args.Length > 0 ? args[0] : "Splash", Console.In, Console.Out);
	}

	public static int Run(string scene, TextReader input, TextWriter output)
	{
		string server = Environment.GetEnvironmentVariable("PROGRAM_SERVER");
		GameServer.GameServer local = null;
		if (string.IsNullOrEmpty(server))
		{
			local = GameServer.GameServer.Start();
			server = local.BaseUrl;
		}
		try
		{
			PointAt(server);
			Boot(output);
			Application.LoadLevel(scene == "behind" ? "Splash" : scene);
			if (scene == "behind") { Engine.Frame(); Command("behind", output); } else RunFrames(g_iSettleFrames);
			for (string line; (line = input.ReadLine()) != null;)
			{
				if (!Command(line.Trim(), output)) break;
			}
			return 0;
		}
		finally
		{
			Engine.SceneLoader = null;
			local?.Dispose();
		}
	}

	/// <summary>A fresh engine whose scene changes build from the table, with the objects that the game keeps across scenes.</summary>
	public static void Boot(TextWriter output)
	{
		Engine.Reset();
		Engine.SceneLoader = name => Build(name, output);
		Engine.AssetLoader = path => BuildPrefab(path, output);
		foreach (var kept in g_kept) UnityEngine.Object.DontDestroyOnLoad(Create(kept, output));
	}

	/// <summary>Points the game's server paths (GameDefine) at the server stand-in.</summary>
	public static void PointAt(string server)
	{
		if (!server.EndsWith("/")) server += "/";
		GameDefine.sc_strServerPath_Master = server + "master.txt";
		GameDefine.sc_strServerPath_API = server;
		GameDefine.sc_strServerPath_Assets = server + "assets/";
		GameDefine.sc_strDebugServerListPath = server + "sp_debug_server_list.txt";
	}

	private static bool Command(string line, TextWriter output)
	{
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "quit":
				return false;
			case "frames":
				RunFrames(int.Parse(words[1]));
				break;
			case "load":
				GameStateManager.LoadLevel(words[1]);
				RunFrames(g_iSettleFrames);
				break;
			case "send":
				Send(words[1], words.Length > 2 ? words[2] : null);
				RunFrames(g_iSettleFrames);
				break;
			case "tap":
				var tap = System.Text.RegularExpressions.Regex.Match(line, @"^tap +(.+?)(?: (\d+))?(?: hold (\d+))?$");
				if (!tap.Success) Input.Tap();
				else if (!Tap(tap.Groups[1].Value, tap.Groups[2].Success ? int.Parse(tap.Groups[2].Value) : 1, tap.Groups[3].Success ? int.Parse(tap.Groups[3].Value) : 1)) output.WriteLine("nothing to tap: " + tap.Groups[1].Value);
				RunFrames(g_iSettleFrames);
				break;
			case "drag":
				var drag = System.Text.RegularExpressions.Regex.Match(line, @"^drag +(.+?)(?: (\d+))? (?:onto (.+)|(-?[\d.]+),(-?[\d.]+))$");
				int nth = drag.Groups[2].Success ? int.Parse(drag.Groups[2].Value) : 1;
				if (!(drag.Groups[3].Success ? Drag(drag.Groups[1].Value, drag.Groups[3].Value, nth) : drag.Success && Drag(drag.Groups[1].Value, new Vector2(float.Parse(drag.Groups[4].Value), float.Parse(drag.Groups[5].Value)), nth))) output.WriteLine("nothing to drag: " + line);
				RunFrames(g_iSettleFrames);
				break;
			case "key":
				int held = words.Length > 2 ? int.Parse(words[2]) : 1;
				foreach (string key in words[1].Split('+')) Input.Hold(Enum.Parse<KeyCode>(key, true), held);
				RunFrames(held);
				break;
			case "behind":
				Behind();
				RunFrames(g_iSettleFrames);
				break;
			case "settle":
				g_iSettleFrames = int.Parse(words[1]);
				break;
			case "music":
				// The step behind SoundManager's Pro licence check (Application.HasProLicense() stays false), which a try takes
				// by hand where the check's other branch would: the live's song loaded into CriManager when none is, else played
				// or un-paused.
				CriManager cri = SoundManager.Instance.m_criManager;
				if (cri.m_bgmSource.cueSheet != "Music_" + string.Format("{0:0000}", GameStateManager.g_LiveData.SongNo)) cri.LoadMusic(GameStateManager.g_LiveData.SongNo);
				else if (cri.IsPauseMusic()) cri.PauseMusic(false);
				else cri.PlayMusic(false);
				RunFrames(g_iSettleFrames);
				break;
			case "se":
				// The step behind SoundManager.LoadSE's Pro licence check: the SE's sources loaded into CriManager, as the check's
				// other branch does at Title's start (a sound's volume is then set on its source, as the lesson's slot does).
				SoundManager.Instance.m_criManager.LoadSE(true);
				RunFrames(g_iSettleFrames);
				break;
			case "labels":
				foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>()) output.WriteLine(PathOf(label.gameObject) + ": " + label.text);
				foreach (UnityEngine.UI.Text text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>()) output.WriteLine(PathOf(text.gameObject) + ": " + text.text);	// uGUI
				foreach (string text in GUI.drawn) output.WriteLine("GUI: " + text);
				break;
			case "gui":
				GUI.Press(line.Substring(4));
				RunFrames(g_iSettleFrames);
				break;
			default:
				output.WriteLine("unknown command: " + line + " (send Method [arg], tap [Name [N] [hold F]], drag Name [N] dx,dy, drag Name [N] onto Other, key K[+K] [N], frames N, settle N, music, se, load Scene, labels, quit)");
				break;
		}
		return true;
	}

	/// <summary>Behind the date checks (DESIGN.md, "Trying a scene"): Splash goes on from its phase after the check (the master
	/// file, the options, then Title), Title's tap from its step after the check (the cache check, then the user's own path).</summary>
	public static void Behind()
	{
		SplashManager splash = UnityEngine.Object.FindObjectOfType<SplashManager>();
		BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
		FieldInfo phase = typeof(SplashManager).GetField("ePhase", flags);
		if (splash != null) { phase.SetValue(splash, Enum.Parse(phase.FieldType, "LoadStart")); typeof(SplashManager).GetField("oSplashLoader", flags).SetValue(splash, splash.GetComponent<SplashLoader>()); }
		TitleManager title = UnityEngine.Object.FindObjectOfType<TitleManager>();
		if (title != null && title.m_step == TitleManager.STEP.TITLE) title.m_step = PlayerPrefs.HasKey("AssetCacheClear_20141210") ? TitleManager.STEP.OUT : TitleManager.STEP.AssetCacheClear;
	}

	/// <summary>The player's `send`: the message to each active object of the scene (as BroadcastMessage from its roots), as a
	/// wired button would; the text given as the receiving method's parameter: a number, true/false, a scene object's name.</summary>
	public static void Send(string method, string text)
	{
		foreach (GameObject go in Objects().ToArray())
		{
			MethodInfo m = go.GetComponents<MonoBehaviour>().Select(c => Engine.FindMethod(c.GetType(), method)).FirstOrDefault(x => x != null);
			if (m != null && go.activeInHierarchy) go.SendMessage(method, text == null ? null : Typed(text, m.GetParameters().FirstOrDefault()?.ParameterType), SendMessageOptions.DontRequireReceiver);
		}
	}

	// Typed text as a method's parameter: a number, true/false, a scene object (by name or path), else the text itself.
	private static object Typed(string text, Type type)
	{
		if (type == typeof(GameObject)) return (object)Find(text, 1) ?? text;
		System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(type ?? typeof(string));
		return converter.CanConvertFrom(typeof(string)) && converter.IsValid(text) ? converter.ConvertFromInvariantString(text) : text;
	}

	/// <summary>The player's `tap Name [N] [hold F]`: the N-th active object of that name or path gets what NGUI's camera sends to a touched
	/// collider (press; release and click in the next frame, or F frames later: a long press); a uGUI button is pressed by its onClick. False when there is
	/// none, or its collider or button is off (NGUI touches no such collider).</summary>
	public static bool Tap(string path, int n = 1, int hold = 1)
	{
		GameObject go = Find(path, n);
		if (!Touchable(go)) return false;
		UnityEngine.UI.Button[] buttons = go.GetComponents<UnityEngine.UI.Button>();
		foreach (UnityEngine.UI.Button button in buttons) button.onClick.Invoke();
		if (buttons.Length > 0) return true;
		UICamera.selectedObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		RunFrames(hold);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>The player's `drag Name [N] dx,dy` and `drag Name [N] onto Other`: as NGUI sends a drag, the press, a drag each
	/// frame (the delta over 5 frames; onto another object: from one to the other), the release, and the drop on the other.</summary>
	public static bool Drag(string path, Vector2 delta, int n = 1) { return Drag(Find(path, n), delta, null); }
	public static bool Drag(string path, string onto, int n = 1)
	{
		GameObject go = Find(path, n), target = Find(onto, 1);
		return go != null && target != null && Drag(go, target.transform.position - go.transform.position, target);
	}

	private static bool Drag(GameObject go, Vector2 delta, GameObject target)
	{
		if (!Touchable(go)) return false;
		UICamera.selectedObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		for (int i = 0; i < 5; i++)
		{
			Engine.Frame();
			go.SendMessage("OnDrag", delta / 5f, SendMessageOptions.DontRequireReceiver);
		}
		Engine.Frame();
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target?.SendMessage("OnDrop", go, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	private static bool Touchable(GameObject go)
	{
		return go != null && go.GetComponents<Collider>().All(c => c.enabled) && go.GetComponents<UIButton>().All(b => b.isEnabled);
	}

	// The n-th active object, in the scene's order, whose name (or the end of whose path) this is.
	private static GameObject Find(string path, int n)
	{
		return Objects().Where(go => go.activeInHierarchy && ("/" + PathOf(go)).EndsWith("/" + path)).Skip(n - 1).FirstOrDefault();
	}

	private static IEnumerable<GameObject> Objects()
	{
		return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => go.transform.parent == null).SelectMany(Tree);
	}

	private static IEnumerable<GameObject> Tree(GameObject go) { return new[] { go }.Concat(go.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject))); }

	private static string PathOf(GameObject go) { return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name; }

	private static void RunFrames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	private static void Build(string scene, TextWriter output)
	{
		output.WriteLine("scene: " + scene);
		if (!g_scenes.TryGetValue(scene, out var objects))
		{
			output.WriteLine("scene " + scene + " is not in the player's table: it loads empty");
			return;
		}
		g_built.Clear();
		foreach (var obj in objects) Create(obj, output);
		g_built.Clear();
	}

	// The objects of the scene being built, by name or path (inactive ones too, which Find does not see).
	private static readonly Dictionary<string, GameObject> g_built = new Dictionary<string, GameObject>();
	// The prefabs being built, by path (while any is, its references make no scene object): one that refers back to one of
	// them (a comment's list, the list's comment) gets it.
	private static readonly Dictionary<string, GameObject> g_building = new Dictionary<string, GameObject>();

	// A component type by name: the game's, a plug-in's, or the engine's.
	private static Type FindType(string typeName)
	{
		return typeof(Network_Manager).Assembly.GetType(typeName) ?? typeof(UILabel).Assembly.GetType(typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + typeName);
	}

	private static GameObject BuildPrefab(string path, TextWriter output)
	{
		if (!g_prefabs.TryGetValue(path, out var objects)) return null;
		if (g_building.TryGetValue(path, out GameObject building)) return building;
		// A blank placeholder named as the prefab (a scene's prefab field: as the field): Find on it gives (blank) children along the path.
		string name = path.Substring(path.LastIndexOfAny(new[] { '/', '.' }) + 1);
		GameObject root = objects.Any(o => o.path == "" && o.components.Contains("whole")) ? Engine.MakeAsset(new GameObject(name)) : Engine.NewPrefab(name);
		// The objects of a scene being built (whose component may load the prefab) are set aside: the prefab's references name its own.
		var scene = g_built.ToArray();
		g_built.Clear();
		g_built[name] = root;
		g_building[path] = root;
		foreach (var obj in objects)
		{
			GameObject go = obj.path == "" ? root : SceneObject(name + "/" + obj.path);
			go.tag = obj.tag;
			if (obj.components.Contains("inactive")) go.SetActive(false);
			foreach (string component in obj.components.Where(c => c != "inactive" && c != "whole" && !Place(go, c))) AddComponent(go, component, output);
		}
		g_built.Clear();
		g_building.Remove(path);
		foreach (var built in scene) g_built[built.Key] = built.Value;
		return root;
	}

	// "at X,Y": the object's local position, as the scene placed it (where the code reads a distance between two objects);
	// "scale S": its local scale (where the code reads it); "named N": its name (a prefab's, see g_prefabs).
	private static bool Place(GameObject go, string component)
	{
		if (component.StartsWith("named ")) { go.name = component.Substring(6); return true; }
		if (component.StartsWith("scale ")) { go.transform.localScale = Vector3.one * float.Parse(component.Substring(6)); return true; }
		if (!component.StartsWith("at ")) return false;
		float[] xy = component.Substring(3).Split(',').Select(float.Parse).ToArray();
		go.transform.localPosition = new Vector3(xy[0], xy[1], 0f);
		return true;
	}

	private static GameObject Create((string name, string tag, string[] components) obj, TextWriter output)
	{
		GameObject go = SceneObject(obj.name);
		go.tag = obj.tag;
		// "inactive": the scene holds it switched off (its components wake when the code shows it).
		if (obj.components.Contains("inactive")) go.SetActive(false);
		foreach (string component in obj.components.Where(c => c != "inactive" && !Place(go, c))) AddComponent(go, component, output);
		return go;
	}

	// "Type field=N field=Type field='A/B' ...": the type, the length of each serialized array that its code indexes
	// to a fixed count, each prefab field's component (an asset: its copies run), and each reference that the scene
	// sets to another of its objects.
	private static void AddComponent(GameObject go, string component, TextWriter output)
	{
		string[] words = System.Text.RegularExpressions.Regex.Matches(component, @"[^ '=]+=('[^']*'|\S+)|\S+").Select(m => m.Value).ToArray();
		string typeName = words[0];
		var fields = words.Skip(1).Select(w => (name: w.Substring(0, w.IndexOf('=')), value: w.Substring(w.IndexOf('=') + 1))).ToArray();
		Dictionary<string, int> counts = fields.Where(f => int.TryParse(f.value, out _)).ToDictionary(f => f.name, f => int.Parse(f.value));
		var references = fields.Where(f => f.value.StartsWith("'")).Select(f => (f.name, path: f.value.Trim('\''))).ToArray();
		Type type = FindType(typeName);
		if (type == null) { output.WriteLine("component " + typeName + " is not in the build"); return; }
		Component c = Engine.AddSceneComponent(go, type, counts, added => SetReferences(added, references, output));
		// A number for a field that is no array (or for a property, as a widget's width) is its value, as the scene set it.
		foreach (var number in fields.Where(f => int.TryParse(f.value, out _)))
		{
			FieldInfo field = type.GetField(number.name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (field == null) { type.GetProperty(number.name).SetValue(c, int.Parse(number.value)); continue; }	// a property: a widget's size
			if (!field.FieldType.IsArray) field.SetValue(c, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, int.Parse(number.value)) : Convert.ChangeType(int.Parse(number.value), field.FieldType));
		}
		// A colour "#RRGGBB" for a Color field, as the scene set it.
		foreach (var colour in fields.Where(f => f.value.StartsWith("#")))
		{
			int rgb = Convert.ToInt32(colour.value.Substring(1), 16);
			type.GetField(colour.name).SetValue(c, new Color((rgb >> 16) / 255f, (rgb >> 8 & 0xff) / 255f, (rgb & 0xff) / 255f, 1f));
		}
		foreach (var prefab in fields.Where(f => !int.TryParse(f.value, out _) && !f.value.StartsWith("'") && !f.value.StartsWith("#")))
		{
			GameObject asset = (GameObject)type.GetField(prefab.name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(c);
			asset.transform.SetParent(null);
			Engine.AddSceneComponent(Engine.MakeAsset(asset), FindType(prefab.value));
		}
	}

	// "m_field=''" is a reference that the scene leaves empty (null).
	private static ICollection<string> SetReferences(Component c, (string name, string path)[] references, TextWriter output)
	{
		foreach (var (name, path) in references)
		{
			System.Reflection.FieldInfo f = c.GetType().GetField(name);
			if (f == null) { output.WriteLine("reference " + c.GetType().Name + "." + name + ": no such field"); continue; }
			if (f.FieldType == typeof(string)) { f.SetValue(c, path); continue; }	// a serialized string: its text
			if (f.FieldType == typeof(GameObject[])) { f.SetValue(c, path.Split(',').Select(SceneObject).ToArray()); continue; }	// an array: 'A,B,...'
			GameObject target = path == "" ? null : SceneObject(path);
			f.SetValue(c, target == null ? null : f.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(f.FieldType));
		}
		return references.Select(r => r.name).ToArray();
	}

	// The scene's object by name or path: made before (a placeholder gives a blank child of that name), else made now.
	private static GameObject SceneObject(string path)
	{
		if (g_built.TryGetValue(path, out GameObject built)) return built;
		if (path.EndsWith("/")) return SceneObject(path.TrimEnd('/'));
		int slash = path.LastIndexOf('/');
		GameObject go;
		if (slash < 0) go = GameObject.Find(path) ?? (g_building.Count > 0 ? null : new GameObject(path));
		else
		{
			Transform parent = SceneObject(path.Substring(0, slash)).transform;
			go = parent.Find(path.Substring(slash + 1))?.gameObject;
			if (go == null) { go = new GameObject(path.Substring(slash + 1)); go.transform.SetParent(parent); }
		}
		g_built[path] = go;
		return go;
	}
}

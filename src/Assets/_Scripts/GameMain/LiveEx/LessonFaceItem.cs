/*
 * Drives one character face tile in a scrollable selection list. CreateFaceItem binds a manager
 * object and a UnitParameter, and PageSW later shows or hides the tile as it scrolls into or out
 * of view. The visible part is a LessonFaceItemInner prefab instance that is created on the first
 * show and kept afterwards. Most setters just record a flag and, if the inner view already exists,
 * apply it at once; SetItem(true) reapplies every recorded flag whenever the tile is shown again.
 * Taps and long taps arrive from the inner view and are forwarded to the manager by SendMessage,
 * carrying this tile's GameObject.
 */
using System;
using UnityEngine;

public class LessonFaceItem : MonoBehaviour
{
		/// <summary>
		/// Inner view instance; null until the first SetItem(true), so every setter checks it
		/// before touching widgets.
		/// </summary>
		private LessonFaceItemInner m_children;

		[SerializeField]
		private GameObject m_Manager;

		private UnitParameter m_param;

		[SerializeField]
		public GameObject m_prefab;

		/// <summary>
		/// Unit slot index used when m_bCheckUnitno is set; -1 means no slot, and index 0 shows
		/// sprite unit_cursor_01.
		/// </summary>
		public int m_noInUnit = -1;

		public bool check;

		public int heartNum;

		public int ticketNum;

		/// <summary>
		/// True once textures, name, stats and group label have been applied; CreateFaceItem clears
		/// it so a new parameter is loaded on the next show.
		/// </summary>
		private bool m_bloaded;

		/// <summary>
		/// Visibility last passed to SetItem; PageSW compares against it to skip repeated shows and
		/// hides.
		/// </summary>
		private bool m_prevEnable;

		private bool m_bInit;

		private bool m_plus;

		private bool m_bGray;

		/// <summary>
		/// When set, the in-unit icon follows m_bForsUnitIn instead of the parameter's isUnit.
		/// </summary>
		private bool m_bForceUnit;

		private bool m_bForsUnitIn;

		private bool m_dispExp;

		private bool m_filterOff;

		private bool m_revearseLock;

		/// <summary>
		/// Once SelectUnit or UnSelectUnit has run, the check mark reflects m_noInUnit rather than
		/// the check field.
		/// </summary>
		private bool m_bCheckUnitno;

		private bool m_isTutorialCircle;

		public LiveBonusData[] m_eventBonusData;

		private bool m_isNoTouch;

		/// <summary>
		/// Group label sprite names. Index 0 is used when no group flag is set; the others are
		/// picked by the akb, ske, nmb and hkt flags, in that priority.
		/// </summary>
		public readonly string[] cGroupLabelPass = new string[]
		{
				"charactor_face_group_akb_ske",
				"charactor_face_group_akb",
				"charactor_face_group_ske",
				"charactor_face_group_nmb",
				"charactor_face_group_hkt"
		};

		private void Start()
		{
		}

		public void SendSelectFaceItem()
		{
				// m_isNoTouch blocks only the tap; long taps still go through.
				if (this.m_Manager == null || this.m_isNoTouch) {
						return;
				}
				this.m_Manager.SendMessage("SelectFaceItem", base.gameObject);
		}

		public void SendLongTapFaceItem()
		{
				if (this.m_Manager == null) {
						return;
				}
				this.m_Manager.SendMessage("LongTapFaceItem", base.gameObject);
		}

		public bool GetFilterOff()
		{
				return this.m_filterOff;
		}

		public void SetFilterOff(bool flag)
		{
				this.m_filterOff = flag;
		}

		/// <summary>
		/// Must run before PageSW, which does nothing until m_bInit is true. The parent panel
		/// argument is not used here. SetItem(false) only records the hidden state and disables
		/// input on an existing inner view, without creating one.
		/// </summary>
		public void CreateFaceItem(GameObject manager, UnitParameter param, UIDraggablePanel parent)
		{
				this.check = false;
				this.m_Manager = manager;
				this.m_param = param;
				this.m_bInit = true;
				this.m_bloaded = false;
				this.SetItem(false);
				this.check = false;
				this.m_bGray = false;
		}

		/// <summary>
		/// Called as the tile enters or leaves view. It shows only on a hidden-to-shown change and
		/// hides only on a shown-to-hidden change, so repeated calls with the same value do no
		/// work.
		/// </summary>
		public void PageSW(bool sw)
		{
				if (this.m_bInit) {
						if (sw) {
								if (!this.m_prevEnable) {
										this.SetItem(true);
								}
						} else if (this.m_prevEnable) {
								this.SetItem(false);
						}
				}
		}

		/// <summary>
		/// Showing creates the inner view if needed, loads content once, then reapplies every state
		/// flag; hiding creates nothing. In both cases the inner collider and drag contents are set
		/// to match, so a hidden tile takes no input.
		/// </summary>
		private void SetItem(bool value)
		{
				if (value) {
						if (this.m_children == null) {
								GameObject gameObject = UnityEngine.Object.Instantiate (this.m_prefab, Vector3.zero, Quaternion.identity) as GameObject;
								gameObject.transform.parent = base.gameObject.transform;
								gameObject.transform.localScale = Vector3.one;
								gameObject.transform.localPosition = Vector3.zero;
								this.m_children = gameObject.GetComponent<LessonFaceItemInner> ();
								// This back reference lets the inner view forward taps to this
								// tile.
								this.m_children.m_parent = this;
								// Applies event bonus data and the tutorial circle if they were
								// set before the view existed.
								if (this.m_eventBonusData != null) {
										this.SetLiveEventIcon ();
								}
								if (this.m_isTutorialCircle)
								{
										this.m_children.m_leadTutorialCircle.SetActive(true);
								}
						}
						// Textures load through asset bundle helper components added to this
						// object; the flag keeps them from being added again on each show.
						if (!this.m_bloaded) {
								base.gameObject.AddComponent<AttachAssetBundleTexture> ().SetInfo (this.m_children.m_character_face_000, DataBase.GetCharacterFace (this.m_param), true);
								base.gameObject.AddComponent<AttachAssetBundleTexture> ().SetInfo (this.m_children.m_character_face_bg, DataBase.GetCharacterFaceBg (this.m_param.attr), true);
								base.gameObject.AddComponent<AttachAssetBundleTexture> ().SetInfo (this.m_children.character_face_lv, DataBase.GetCharacterFaceLvFrame (this.m_param.rarity), true);
								this.m_children.m_character_tex_name.text = SystemGlobalText.Instance.GetText (4, this.m_param.id);
								// With AddPlus, perf 120 and ment 80 show as "+120" and "+80" on
								// two lines. Because this sits inside the load-once block, AddPlus
								// must be called before the first show or before a new
								// CreateFaceItem.
								if (!this.m_plus) {
										this.m_children.m_unit_chara_data_pm.text = this.m_param.perf.ToString () + "\n" + this.m_param.ment.ToString ();
								} else {
										this.m_children.m_unit_chara_data_pm.text = "+" + this.m_param.perf.ToString () + "\n+" + this.m_param.ment.ToString ();
								}
								// Starts from the combined label and replaces it when one group
								// flag is set.
								if (this.m_children.m_groupLabel != (UnityEngine.Object)null) {
										this.m_children.m_groupLabel.GetComponent<UISprite> ().spriteName = this.cGroupLabelPass [0];
										if (this.m_param.akbFlag) {
												this.m_children.m_groupLabel.GetComponent<UISprite> ().spriteName = this.cGroupLabelPass [1];
										} else if (this.m_param.skeFlag) {
												this.m_children.m_groupLabel.GetComponent<UISprite> ().spriteName = this.cGroupLabelPass [2];
										} else if (this.m_param.nmbFlag) {
												this.m_children.m_groupLabel.GetComponent<UISprite> ().spriteName = this.cGroupLabelPass [3];
										} else if (this.m_param.hktFlag) {
												this.m_children.m_groupLabel.GetComponent<UISprite> ().spriteName = this.cGroupLabelPass [4];
										}
								}
								this.m_bloaded = true;
						}
						// The flags below are applied on every show, because setters called while
						// the view was absent only stored them.
						this.m_children.m_isNewObj.SetActive (this.m_param.isNew);
						if (this.m_revearseLock) {
								this.m_children.m_isLockObj.SetActive (!this.m_param.isLock);
						} else {
								this.m_children.m_isLockObj.SetActive (this.m_param.isLock);
						}
						if (this.m_bForceUnit) {
								this.m_children.m_inUnitObj.SetActive (this.m_bForsUnitIn);
						} else {
								this.m_children.m_inUnitObj.SetActive (this.m_param.isUnit);
						}
						// For example, slot index 2 shows sprite unit_cursor_03.
						if (this.m_bCheckUnitno) {
								if (this.m_noInUnit >= 0) {
										this.m_children.m_checkObj.GetComponent<UISprite> ().spriteName = "unit_cursor_0" + (this.m_noInUnit + 1);
										this.m_children.m_checkObj.SetActive (true);
								} else {
										this.m_children.m_checkObj.SetActive (false);
								}
						} else {
								this.m_children.m_checkObj.SetActive (this.check);
						}
						if (this.m_bGray) {
								this.m_children.m_character_face_000.color = Color.gray;
								this.m_children.character_face_lv.color = Color.gray;
								this.m_children.m_character_face_bg.color = Color.gray;
						} else {
								this.m_children.m_character_face_000.color = Color.white;
								this.m_children.character_face_lv.color = Color.white;
								this.m_children.m_character_face_bg.color = Color.white;
						}
						if (this.m_dispExp) {
								this.m_children.m_expDisp.SetActive (true);
								// growth_average is read as a percentage: a value of 40 puts the
								// slider at 0.4.
								this.m_children.m_expSlider.value = this.m_param.growth_average / 100f;
								this.m_children.m_expNumber.SetNumber (this.m_param.growth_average, "chara_detail_maturity_num_s_", string.Empty);
						}
						// The Lesson scene hides the friendship and rank icons. Other scenes hide
						// the exp display even if SetExpDisp was called, because this step runs
						// after the exp branch.
						if (Application.loadedLevelName == "Lesson") {
								this.m_children.m_sinmit_unit_icon.SetActive (false);
								this.m_children.m_oshi_icon_s.SetActive (false);
						} else {
								this.m_children.m_expDisp.SetActive (false);
								this.m_children.m_sinmit_unit_icon.SetActive (true);
								this.m_children.m_unit_chara_data_sinmit.transform.parent.GetComponent<UISprite> ().spriteName = "sinmit_unit_icon_00";
								// Text uses NGUI color tags. It stays white below the maximum and
								// switches to the red tag and the _01 icon once friendship reaches
								// friendshipMax, e.g. 50/50.
								this.m_children.m_unit_chara_data_sinmit.text = string.Format ("[FFFFFF]{0}", this.m_param.friendship + "/" + this.m_param.friendshipMax);
								if (this.m_param.friendship >= this.m_param.friendshipMax) {
										this.m_children.m_unit_chara_data_sinmit.transform.parent.GetComponent<UISprite> ().spriteName = "sinmit_unit_icon_01";
										this.m_children.m_unit_chara_data_sinmit.text = string.Format ("[FF1E00]{0}", this.m_param.friendship + "/" + this.m_param.friendshipMax);
								}
								FRIENDSHIP_RANK friendship_RANK = (FRIENDSHIP_RANK)this.m_param.friendshipRank;
								FRIENDSHIP_RANK friendship_RANK2 = friendship_RANK;
								// Only the first three ranks get an icon, named from the rank's
								// integer value padded to two digits, so a value of 1 would give
								// oshi_icon01_s.
								switch (friendship_RANK2) {
								case FRIENDSHIP_RANK.RANK_NO_01:
								case FRIENDSHIP_RANK.RANK_NO_02:
								case FRIENDSHIP_RANK.RANK_NO_03:
										this.m_children.m_oshi_icon_s.SetActive (true);
										this.m_children.m_oshi_icon_s.GetComponent<UISprite> ().spriteName = "oshi_icon" + string.Format ("{0:D2}", (int)friendship_RANK) + "_s";
										break;
								default:
										this.m_children.m_oshi_icon_s.SetActive (false);
										break;
								}
						}
				}
				// Recorded even when no inner view exists, so PageSW can compare on its next call.
				this.m_prevEnable = value;
				// Unity's object test is also false for a destroyed inner view.
				if (this.m_children) {
						this.m_children.m_colider.enabled = value;
						this.m_children.m_dp.enabled = value;
				}
		}

		public void SetReverseFlg(bool flg)
		{
				this.m_revearseLock = flg;
		}

		public void SetHeartTicket(int heart, int ticket)
		{
				this.heartNum = heart;
				this.ticketNum = ticket;
		}

		public void AddPlus()
		{
				this.m_plus = true;
		}

		public int GetTicketNum()
		{
				return this.ticketNum;
		}

		public int GetHeartNum()
		{
				return this.heartNum;
		}

		public UnitParameter GetParam()
		{
				return this.m_param;
		}

		/// <summary>
		/// Sets the plain selection mark. The tutorial circle hides while the tile is selected and
		/// returns on deselection only if it was enabled.
		/// </summary>
		public void ChangeState(bool isSelect)
		{
				this.check = isSelect;
				if (this.m_children) {
						this.m_children.m_checkObj.SetActive (this.check);
						this.m_children.m_leadTutorialCircle.SetActive(!this.check && this.m_isTutorialCircle);
				}
		}

		/// <summary>
		/// In reversed mode the lock mark shows on unlocked units and hides on locked ones.
		/// </summary>
		public void RevarseLock(bool revarse)
		{
				this.m_revearseLock = revarse;
				if (this.m_children) {
						if (this.m_revearseLock) {
								this.m_children.m_isLockObj.SetActive (!this.m_param.isLock);
						} else {
								this.m_children.m_isLockObj.SetActive (this.m_param.isLock);
						}
				}
		}

		public void OffNew()
		{
				// Also clears the flag on the shared parameter, so the mark stays off on later
				// shows.
				this.m_param.isNew = false;
				if (this.m_children) {
						this.m_children.m_isNewObj.SetActive (false);
				}
		}

		public void SetInUnitIcon(bool sw)
		{
				this.m_bForceUnit = true;
				this.m_bForsUnitIn = sw;
				if (this.m_children) {
						this.m_children.m_inUnitObj.SetActive (sw);
				}
		}

		/// <summary>
		/// Switches the check mark to slot numbering and hides the tutorial circle.
		/// </summary>
		public void SelectUnit(int id)
		{
				this.m_bCheckUnitno = true;
				this.m_noInUnit = id;
				if (this.m_children) {
						this.m_children.m_checkObj.GetComponent<UISprite> ().spriteName = "unit_cursor_0" + (id + 1);
						this.m_children.m_checkObj.SetActive (true);
						this.m_children.m_leadTutorialCircle.SetActive(false);
				}
		}

		/// <summary>
		/// Keeps slot numbering mode but with no slot, so later shows hide the check mark.
		/// </summary>
		public void UnSelectUnit()
		{
				this.m_bCheckUnitno = true;
				this.m_noInUnit = -1;
				if (this.m_children) {
						this.m_children.m_checkObj.SetActive (false);
						this.m_children.m_leadTutorialCircle.SetActive(this.m_isTutorialCircle);
				}
		}

		public void SetGrayTexture()
		{
				this.m_bGray = true;
				if (this.m_children) {
						this.m_children.m_character_face_000.color = Color.gray;
						this.m_children.character_face_lv.color = Color.gray;
						this.m_children.m_character_face_bg.color = Color.gray;
				}
		}

		public void SetExpDisp()
		{
				this.m_dispExp = true;
				if (this.m_children) {
						this.m_children.m_expDisp.SetActive (true);
						this.m_children.m_expSlider.value = this.m_param.growth_average / 100f;
						this.m_children.m_expNumber.SetNumber (this.m_param.growth_average, "chara_detail_maturity_num_s_", string.Empty);
				}
		}

		/// <summary>
		/// Stored for the next creation of the inner view, and applied at once if the view exists.
		/// </summary>
		public void SetLiveEventData(LiveBonusData[] t_liveEventData)
		{
				this.m_eventBonusData = t_liveEventData;
				if (this.m_children) {
						this.SetLiveEventIcon();
				}
		}

		/// <summary>
		/// Shows a two-digit multiplier icon for the first entry whose variationId matches the
		/// parameter's kind and whose accessoryId is 0 or equals the parameter's accessory; with no
		/// match the icon stays hidden. A keisu of 25 gives ones sprite isyou_event_icon_5 and tens
		/// sprite isyou_event_icon_2.
		/// </summary>
		public void SetLiveEventIcon()
		{
				if (this.m_children) {
						this.m_children.m_eventBonusIconObj.SetActive(false);
						for (int i = 0; i < this.m_eventBonusData.Length; i++)
						{
								if (this.m_eventBonusData[i].variationId == this.m_param.kind)
								{
										if (this.m_eventBonusData[i].accessoryId == 0 || this.m_eventBonusData[i].accessoryId == this.m_param.accessory)
										{
												this.m_children.m_eventBonusIconObj.SetActive(true);
												this.m_children.m_eventBonusIconSprite_01.spriteName = "isyou_event_icon_" + ((int)(this.m_eventBonusData[i].keisu % 10)).ToString();
												this.m_children.m_eventBonusIconSprite_10.spriteName = "isyou_event_icon_" + ((int)(this.m_eventBonusData[i].keisu / 10)).ToString();
												break;
										}
								}
						}
				}
		}

		/// <summary>
		/// Stored so later selection changes and a new inner view know whether to show the circle.
		/// </summary>
		public void SetLeadTutorialCircle(bool active)
		{
				this.m_isTutorialCircle = active;
				if (this.m_children)
				{
						this.m_children.m_leadTutorialCircle.SetActive(active);
				}
		}

		public void SetNoTouch(bool value)
		{
				this.m_isNoTouch = value;
		}
}

/*
 * Holds the widget references for one face tile's view and turns its input into calls on the
 * owning LessonFaceItem. On Start it reuses or adds a LongTapButton and routes a tap to
 * SendSelectFaceItem and a long tap to SendLongTapFaceItem, while releasing a press plays the tap
 * sound.
 */
using UnityEngine;

public class LessonFaceItemInner : MonoBehaviour
{
		public UIDragPanelContents m_dp;

		public BoxCollider m_colider;

		public GameObject m_checkObj;

		public GameObject m_inUnitObj;

		public GameObject m_isLockObj;

		public GameObject m_isNewObj;

		public GameObject m_oshi_icon_s;

		public UILabel m_character_tex_name;

		public UILabel m_unit_chara_data_pm;

		public UILabel m_unit_chara_data_sinmit;

		public UITexture m_character_face_000;

		public UITexture m_character_face_bg;

		public UITexture character_face_lv;

		public SpriteNumbers m_expNumber;

		public UISlider m_expSlider;

		public GameObject m_expDisp;

		public GameObject m_sinmit_unit_icon;

		public GameObject m_groupLabel;

		/// <summary>
		/// Set by LessonFaceItem right after it instantiates this view; the handlers skip
		/// forwarding while it is null.
		/// </summary>
		public LessonFaceItem m_parent;

		public GameObject m_eventBonusIconObj;

		public UISprite m_eventBonusIconSprite_01;

		public UISprite m_eventBonusIconSprite_10;

		public GameObject m_leadTutorialCircle;

		private void Start()
		{
				LongTapButton longTapButton = base.gameObject.GetComponent<LongTapButton> ();
				if (longTapButton == null) {
						longTapButton = base.gameObject.AddComponent<LongTapButton> ();
				}
				EventDelegate.Add (longTapButton.onTap, delegate {
						if (this.m_parent != null) {
								this.m_parent.SendSelectFaceItem ();
						}
				});
				EventDelegate.Add (longTapButton.onLongTap, delegate {
						if (this.m_parent != null) {
								this.m_parent.SendLongTapFaceItem ();
						}
				});
		}

		/// <summary>
		/// Called by NGUI on press and on release; the sound plays only on release.
		/// </summary>
		public void OnPress(bool isDown)
		{
				if (!isDown) {
						SoundManager.Instance.PlaySE (EnSE.Tap);
				}
		}
}

/*
 * Runs the fever display. Each call to SetFeverIcon lights one icon, and the fifth switches the
 * stage to the fever scene and plays its intro animations. When fever is enabled in the rhythm
 * default settings, Start reskins the fever objects with clips and atlases from the downloaded
 * live model data and caches their animation controllers. In every case it hides the five icon
 * slots. Update hides the fever title once its animation ends. FeverMiss clears the slots and
 * turns fever off in the shared setting, so later SetFeverIcon calls do nothing.
 */
using System;
using UnityEngine;

public class FeverControl : MonoBehaviour
{
	public GameObject m_feverParentObject;
	public GameObject m_panelObject;
	public GameObject m_panelObject02;
	public GameObject m_effectObject;
	public GameObject m_particleObject;
	public GameObject m_bgSpriteObject;
	public GameObject m_dotSpriteObject;
	public GameObject m_imageSpriteObject00;
	public GameObject m_imageSpriteObject01;
	public GameObject m_objSpriteObject;
	public GameObject m_textureSpriteObject00;
	public GameObject m_textureSpriteObject01;
	public GameObject m_stagePrentObject;
	public GameObject[] m_iconFrameObjects;
	public GameObject[] m_feverIconObjects;
	public GameObject[] m_feverEffectObjects;
	public GameObject m_feverIconParentObject;
	public GameObject m_feverTitleObject;
	public GameObject m_feverFlashObject;
	public bool m_feverCheck;
	public int m_feverCount;
	private float m_feverTime;
	private AnimationController m_titleAnimationController;
	private AnimationController m_titleIconAnimationController;
	private AnimationController m_panelAnimationController;
	private AnimationController m_panel02AnimationController;
	private Transform m_particleParentTransform;
	public GameObject feverAtlasObject;
	public AnimationClip feverAnim01;
	public AnimationClip feverAnim02;
	public AnimationClip feverAnim03;
	public AnimationClip feverAnimIn;
	public AnimationClip feverAnimOut;
	public GameObject feverParticle;
	private void Start()
	{
		if (GameStateManager.g_rhythmDefaultSetting.feverCheck)
		{
			this.m_panelObject.GetComponent<AnimationController>().inAnimationClip = LiveAssetDownLoad.g_liveModelData.feverAnimIn;
			this.m_panelObject.GetComponent<AnimationController>().outAnimationClip = LiveAssetDownLoad.g_liveModelData.feverAnimOut;
			this.m_panelObject02.GetComponent<AnimationController>().inAnimationClip = LiveAssetDownLoad.g_liveModelData.feverAnimIn;
			this.m_panelObject02.GetComponent<AnimationController>().outAnimationClip = LiveAssetDownLoad.g_liveModelData.feverAnimOut;
			this.m_effectObject.GetComponent<Animation>().clip = LiveAssetDownLoad.g_liveModelData.feverAnim01;
			// Only the scene particle object's parent transform is kept; the object itself is
			// destroyed.
			this.m_particleParentTransform = this.m_particleObject.transform.parent;
			UnityEngine.Object.Destroy(this.m_particleObject);
			this.m_particleObject = null;
			this.m_bgSpriteObject.GetComponent<UISprite>().atlas = LiveAssetDownLoad.g_liveModelData.feverAtlasObject.GetComponent<UIAtlas>();
			this.m_bgSpriteObject.GetComponent<Animation>().clip = LiveAssetDownLoad.g_liveModelData.feverAnim03;
			this.m_dotSpriteObject.GetComponent<UISprite>().atlas = LiveAssetDownLoad.g_liveModelData.feverAtlasObject.GetComponent<UIAtlas>();
			this.m_imageSpriteObject00.GetComponent<UISprite>().atlas = LiveAssetDownLoad.g_liveModelData.feverAtlasObject.GetComponent<UIAtlas>();
			this.m_imageSpriteObject01.GetComponent<UISprite>().atlas = LiveAssetDownLoad.g_liveModelData.feverAtlasObject.GetComponent<UIAtlas>();
			this.m_objSpriteObject.GetComponent<Animation>().clip = LiveAssetDownLoad.g_liveModelData.feverAnim02;
			this.m_textureSpriteObject00.GetComponent<UISprite>().atlas = LiveAssetDownLoad.g_liveModelData.feverAtlasObject.GetComponent<UIAtlas>();
			this.m_textureSpriteObject01.GetComponent<UISprite>().atlas = LiveAssetDownLoad.g_liveModelData.feverAtlasObject.GetComponent<UIAtlas>();
			// Each live starts with fever inactive, the counter at zero and the title hidden until
			// fever triggers.
			this.m_feverCheck = false;
			this.m_feverCount = 0;
			this.m_feverTitleObject.SetActive(false);
			this.m_feverIconParentObject.SetActive(true);
			// The slot count is fixed at five, so all three arrays need at least five entries.
			for (int i = 0; i < 5; i++)
			{
				this.m_iconFrameObjects[i].SetActive(false);
				this.m_feverIconObjects[i].SetActive(false);
				this.m_feverEffectObjects[i].SetActive(false);
			}
			this.m_titleAnimationController = this.m_feverTitleObject.GetComponent<AnimationController>();
			this.m_titleIconAnimationController = this.m_feverIconParentObject.GetComponent<AnimationController>();
			this.m_panelAnimationController = this.m_panelObject.GetComponent<AnimationController>();
			this.m_panel02AnimationController = this.m_panelObject02.GetComponent<AnimationController>();
		}
		else
		{
			// With fever disabled, only the slots are hidden and the animation controllers stay
			// unassigned, which is why SetFeverIcon checks the same flag.
			for (int j = 0; j < 5; j++)
			{
				this.m_iconFrameObjects[j].SetActive(false);
				this.m_feverIconObjects[j].SetActive(false);
				this.m_feverEffectObjects[j].SetActive(false);
			}
		}
	}
	/// <summary>
	/// The title is shown only by SetFeverIcon(5) and is hidden as soon as its in-animation reports
	/// the end.
	/// </summary>
	private void Update()
	{
		if (this.m_feverTitleObject.activeSelf && this.m_titleAnimationController.IsAnimationEnd())
		{
			this.m_feverTitleObject.SetActive(false);
		}
	}
	/// <summary>
	/// feverIconNum is 1-based, 1 to 5, and lights slot feverIconNum − 1; for example 3 lights slot
	/// 2. Reaching 5 sets m_feverCheck, swaps the stage parent for the fever parent and plays the
	/// title, icon and both panel in-animations. m_feverCount is not changed here.
	/// </summary>
	public void SetFeverIcon(int feverIconNum)
	{
		if (GameStateManager.g_rhythmDefaultSetting.feverCheck)
		{
			this.m_feverIconObjects[feverIconNum - 1].SetActive(true);
			this.m_feverEffectObjects[feverIconNum - 1].SetActive(true);
			if (feverIconNum == 5)
			{
				this.m_feverCheck = true;
				this.m_stagePrentObject.SetActive(false);
				this.m_feverParentObject.SetActive(true);
				this.m_feverTitleObject.SetActive(true);
				this.m_titleAnimationController.PlayInAnimation();
				this.m_titleIconAnimationController.PlayInAnimation();
				this.m_panelAnimationController.PlayInAnimation();
				this.m_panel02AnimationController.PlayInAnimation();
			}
		}
	}
	/// <summary>
	/// The fever icons themselves stay visible; only their frames and effects are hidden, and the
	/// icon row plays its out animation.
	/// </summary>
	public void FeverMiss()
	{
		for (int i = 0; i < 5; i++)
		{
			this.m_iconFrameObjects[i].SetActive(false);
			this.m_titleIconAnimationController.PlayOutAnimation();
			this.m_feverEffectObjects[i].SetActive(false);
		}
		GameStateManager.g_rhythmDefaultSetting.feverCheck = false;
	}
}

/*
 * Plays the reveal sequence for a newly obtained unit. StartDirection or StartDirectionContinue
 * fills the name labels, rarity sprites and stand texture, resets the per-run flags and starts an
 * entry animation. Update then advances an EnDStep state machine each frame: animation, tap, a
 * CharacterDeteilWindow instantiated from a prefab, an optional popup listing newly unlocked
 * voices, a wait for PressDecide, and a closing animation, after which IsEnd reports true. While
 * the detail window is closed, Update also stages the 3D model: load it hidden, place it on the
 * stand once the entry animation reaches a set progress, then start a motion when loading
 * finishes.
 */
using UnityEngine;
using CustomLitJson;
using System.IO;

public class CharaGetDirection : MonoBehaviour {
  
  public UILabel m_charaName;
  public UILabel m_kindName;
  public UILabel m_accName;

  public UITexture     m_character;

  public UITexture     m_daiza;
  /// <summary>
  /// Rarity badges: element i is shown for rarity i + 1, and the last one is also shown for any
  /// rarity at or beyond the array length.
  /// </summary>
  public GameObject[]  m_getSprite;

  public UnitParameter    m_param;
  
  
  public AnimationController m_anim;

  public GameObject   m_deteilPrehab;
  GameObject          m_characterDeteil;
  
  public Camera       m_effCamera;
  
  public GameObject   m_decideButton;
  /// <summary>
  /// Set by PressDecide and cleared by StartDirectionInner; the enDateilWait step polls it to begin
  /// closing.
  /// </summary>
  bool                m_bdecide;
  
  private CriMovie     m_movie;
  private GameObject   m_movieObj;
  private GameObject   m_movieInsObj;
  
  public ParticleSystem m_Perticle;

  /// <summary>
  /// When true, the closing step plays extra animation 1 instead of the out-animation and leaves
  /// this object active, so another reveal can follow on it.
  /// </summary>
  bool m_bContinue;

  /// <summary>
  /// Update moves through these steps in declaration order, except that enDateilIn skips
  /// enVoicePopUp when there are no new voices.
  /// </summary>
  enum EnDStep{
    enInit = 0,
    enPlay,
    enWait,
    enDateilIn,
    enVoicePopUp,
    enDateilWait,
    enOut,
    enEnd,
  }
  
  EnDStep   m_step;

  NewCharacterInfo m_newInfo;

  /// <summary>
  /// Only selects the header text of the voice-unlock popup; SetJankenFlag sets it and nothing here
  /// clears it.
  /// </summary>
  public bool    m_bJanken;

  const float MODEL_HIDE_SCALE = 0.005f;
  const float ROOT_BASE_RATIO = 320f;
  const float MODEL_BASE_SCALE = 3.125f;
  const float MODEL_SCALE = 1000f;
  Vector3 m_modelPos = new Vector3(0f, 0f, MODEL_POS_Z);
  /// <summary>
  /// Parks a hidden model ten million units along x, far outside the view, at the normal depth.
  /// </summary>
  static readonly Vector3 MODEL_HIDE_POS = new Vector3(10000000f, 0f, MODEL_POS_Z);
  const float MODEL_POS_Z = 100f;
  const float MODEL_FROM_STAND_RELATIVE_POS_X = 0.0f;
  /// <summary>
  /// The model sits this many units above the stand texture's local position.
  /// </summary>
  const float MODEL_FROM_STAND_RELATIVE_POS_Y = 10f;
  /// <summary>
  /// Progress the entry animation must reach before the model is sized and placed on the stand.
  /// </summary>
  const int MODEL_FADEIN_ANIMATION_PROGRESS = 40;

  public GameObject  m_modelObject;
  public GameObject  m_modelLight;
  /// <summary>
  /// Model staging flags, consumed in order by Update: start-load, then show, then load-complete;
  /// at most one of those branches runs per frame.
  /// </summary>
  private bool m_modelLoadFlag;
  private bool m_modelLoadStartFlag;
  private bool m_modelShowFlag;
  private UnitParameter m_modelParam;
  private ModelObjectManager.MODELANIMATIONTYPE m_modelMotionType;

  /// <summary>
  /// The animation list is pushed to the model once, on the first Update.
  /// </summary>
  private bool m_modelMotionListFlag;
  private int[] m_modelMotionList;

  public GameObject m_modelObjectDummy;
  /// <summary>
  /// Becomes true only after the main model load has been requested, which is when
  /// IsDummyModelLoadable starts returning true.
  /// </summary>
  private bool m_dummyModelLoadableFlag;

  /// <summary>
  /// Makes the unit's entry voice play once per reveal, whether it is triggered by the model
  /// appearing or by an early tap.
  /// </summary>
  private bool m_voicePlayedFlag;

  /// <summary>
  /// Once the detail window opens, model staging in Update stops, because the model is deactivated.
  /// </summary>
  private bool m_openDetailFlag;

  public void SetJankenFlag()
  {
    m_bJanken = true;
  }

  // Use this for initialization
  void Start () 
  {
  }

  // Update is called once per frame
  void Update () 
  {
    if (m_modelMotionListFlag == false) 
    {
      m_modelMotionListFlag = true;
      m_modelMotionList = new int[]{ 1, 15 };
      m_modelObject.GetComponent<ModelObjectManager>().SetAnimationList(m_modelMotionList);
    }

    if (m_openDetailFlag == false) 
    {
      // First frame after StartDirectionInner: request the model, keep it parked while it loads,
      // and park the dummy too.
      if (m_modelLoadStartFlag) 
      {
        m_modelLoadStartFlag = false;
        LoadMemberModel(m_modelParam);
        HideMemberModel();
        m_modelShowFlag = true;

        HideDummyModel();
        m_dummyModelLoadableFlag = true;
      }
      else if (m_modelShowFlag) 
      {
        // Example: at progress 39 the model stays hidden; at 40 or more it is scaled to
        // MODEL_SCALE and placed 10 units above the stand.
        if (m_anim.GetComponent<AnimationController>().GetAnimationProgress() >= MODEL_FADEIN_ANIMATION_PROGRESS) 
        {
          m_modelShowFlag = false;
          m_modelObject.GetComponent<HomeModelItem>().SetSize(MODEL_SCALE);

          float px = m_daiza.gameObject.transform.localPosition.x;
          float py = m_daiza.gameObject.transform.localPosition.y + MODEL_FROM_STAND_RELATIVE_POS_Y;
          m_modelPos = new Vector3(px, py, MODEL_POS_Z);
          m_modelObject.GetComponent<HomeModelItem>().SetModelPos(m_modelPos);

          if (m_voicePlayedFlag == false) {
            m_voicePlayedFlag = true;
            SoundManager.Instance.PlayVO(m_param.id, SoundDefine.VOICE_STATUS.KE_NYU);
          }

          m_modelLoadFlag = true;
        }
      }
      else if (m_modelLoadFlag) 
      {
        // Waits until the asset has finished loading before starting the motion, and clears the
        // flag so this runs only once.
        if (m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading() == false) 
        {
          m_modelLoadFlag = false;

          m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_KOBUSHI;
          m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
        }
      }
    }

    switch(m_step){
      case EnDStep.enInit:
        break;
      case EnDStep.enPlay:
        // A tap before the animation ends skips straight to the detail window; otherwise the step
        // moves to enWait and waits for a tap.
        if(m_anim.IsAnimationEnd()){
          m_step = EnDStep.enWait;
        }else if(Input.GetMouseButtonDown(0)){
          if (m_voicePlayedFlag == false) {
            m_voicePlayedFlag = true;
            SoundManager.Instance.PlayVO(m_param.id, SoundDefine.VOICE_STATUS.KE_NYU);
          }

          m_step = EnDStep.enDateilIn;
          m_characterDeteil = (GameObject)GameObject.Instantiate(m_deteilPrehab);
          m_characterDeteil.SetActive(true);
          m_characterDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(m_param);
          // The detail camera goes one depth above the effect camera so the window draws over this
          // scene.
          m_characterDeteil.GetComponent<CharacterDeteilWindow>().ChangeCameraDepth(m_effCamera.depth+1f);

          m_openDetailFlag = true;
          // Hides this scene's model so that only the detail window's model is visible.
          m_modelObject.SetActive(false);
          m_characterDeteil.GetComponent<CharacterDeteilWindow>().SetModelLightEnable(false);
        }
        break;
      case EnDStep.enWait:
          if(Input.GetMouseButtonDown(0)){
            if (m_voicePlayedFlag == false) {
              m_voicePlayedFlag = true;
              SoundManager.Instance.PlayVO(m_param.id, SoundDefine.VOICE_STATUS.KE_NYU);
            }

            m_step = EnDStep.enDateilIn;
            m_characterDeteil = (GameObject)GameObject.Instantiate(m_deteilPrehab);
            m_characterDeteil.SetActive(true);

            m_characterDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(m_param);
            m_characterDeteil.GetComponent<CharacterDeteilWindow>().ChangeCameraDepth(m_effCamera.depth+1f);
  
            m_openDetailFlag = true;
            m_modelObject.SetActive(false);
            m_characterDeteil.GetComponent<CharacterDeteilWindow>().SetModelLightEnable(false);
          }
        break;
      case EnDStep.enDateilIn:
        if(m_characterDeteil.GetComponent<CharacterDeteilWindow>().IsAnimationEnd()){
          // ボイス開放
          if(m_newInfo.m_newVoice!=null && m_newInfo.m_newVoice.Length > 0){
            string voicetxt = string.Empty;

            if (m_bJanken) {
              voicetxt = SystemGlobalText.Instance.GetText(0, 495);
            } else {
              voicetxt = SystemGlobalText.Instance.GetText(0, 493);
            }
            for(int i=0;i<m_newInfo.m_newVoice.Length;i++){
              voicetxt += string.Format(SystemGlobalText.Instance.GetText(0, 494), m_newInfo.m_newVoice[i]);
              if(i+1<m_newInfo.m_newVoice.Length){
                voicetxt+=",";
              }
            }
            m_step = EnDStep.enVoicePopUp;
            PopUpManager.Instance.Create(PopUpManager.POPUP_ID.INFO,-1,false);
            PopUpManager.Instance.ChangeButtonType(PopUpManager.POPUP_BUTTON_TYPE.OK);
            PopUpManager.Instance.ChangeLabel(voicetxt);
          }else{
            m_step = EnDStep.enDateilWait;
            m_decideButton.SetActive(true);
          }
        }
        break;
      case EnDStep.enVoicePopUp:
        // A return value of -1 is treated as no answer yet.
        if(PopUpManager.Instance.m_returnData != -1){
          m_step = EnDStep.enDateilWait;
          m_decideButton.SetActive(true);
        }
        break;
      case EnDStep.enDateilWait:
        if(m_bdecide){
          m_decideButton.SetActive(false);
          m_step = EnDStep.enOut;
          m_characterDeteil.GetComponent<CharacterDeteilWindow>().Close();
          if (m_bContinue) {
            m_anim.PlayExAnimation(1);
          } else {
            m_anim.PlayOutAnimation();
          }
        }
        break;
      case EnDStep.enOut:
        // Both this scene's animation and the detail window's closing animation must finish before
        // the window is destroyed.
        if(m_anim.IsAnimationEnd() && m_characterDeteil.GetComponent<CharacterDeteilWindow>().IsAnimationEnd()){
          GameObject.Destroy(m_characterDeteil);
          // In continue mode the object stays active for the next reveal.
          if(!m_bContinue){
            gameObject.SetActive(false);
          }
          m_step = EnDStep.enEnd;
        }
        break;
      case EnDStep.enEnd:
        break;
    }
  }

  /// <summary>
  /// Single reveal: continue mode is off, so the sequence ends by deactivating this object.
  /// </summary>
  public void StartDirection(UnitParameter param, NewCharacterInfo newinfo){
    m_newInfo = newinfo;
    m_bContinue = false;
    StartDirectionInner(param);
    m_anim.PlayInAnimation();
  }
  /// <summary>
  /// Chained reveal: startCnt picks extra animation 0 as the entry instead of the in-animation, and
  /// endCnt is stored after StartDirectionInner, so it decides how this reveal closes.
  /// </summary>
  public void StartDirectionContinue(UnitParameter param, bool startCnt, bool endCnt, NewCharacterInfo newinfo){
    // ボイス開放
    m_newInfo = newinfo;
    StartDirectionInner(param);
    if (startCnt) {
      m_anim.PlayExAnimation(0);
    } else {
      m_anim.PlayInAnimation();
    }

    m_bContinue = endCnt;
  }

  /// <summary>
  /// Resets every per-run flag and the step, and destroys any detail window left from an earlier
  /// run, so it has to run before the entry animation starts.
  /// </summary>
  public void StartDirectionInner(UnitParameter param){
    m_decideButton.SetActive(false);
    m_Perticle.Clear();
    m_Perticle.Play ();
    m_bdecide = false;
    // メンバー全部表示
    gameObject.SetActive(true);
    m_param = param;
    m_step = EnDStep.enPlay;
    if (m_characterDeteil != null) {
      GameObject.Destroy(m_characterDeteil);
    }
    //レアリティ表示
    for(int i=0;i<m_getSprite.Length;i++){
      // Example with four badges: rarity 2 shows index 1 only, while rarity 6 matches none, so the
      // check below shows index 3.
      if (m_param.rarity == (i + 1)) {
        m_getSprite[i].SetActive(true);
      } else {
        m_getSprite[i].SetActive(false);
      }
    }
    if(m_getSprite.Length <= m_param.rarity){
      m_getSprite[m_getSprite.Length - 1].SetActive(true);
    }

    m_charaName.text = SystemGlobalText.Instance.GetText(SystemGlobalText.GlobalTextKey.UnitName, param.id);
    m_kindName.text = SystemGlobalText.Instance.GetText(SystemGlobalText.GlobalTextKey.UnitKindName, param.kind);
    m_accName.text = SystemGlobalText.Instance.GetText(SystemGlobalText.GlobalTextKey.UnitAccName, param.accessory);

    m_modelObject.SetActive(true);
    m_modelParam = param;
    // Only flags the load here; Update performs it on the next frame.
    m_modelLoadStartFlag = true;
    m_modelShowFlag = false;
    m_dummyModelLoadableFlag = false;
    m_voicePlayedFlag = false;

    m_modelLoadFlag = false;

    m_openDetailFlag = false;

    HideMemberModel();

    // ランクにあわせて台座画像を読み込み
    gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_daiza, DataBase.GetCharacterStand(m_param.rarity), true);
  }

  public void LoadMemberModel (UnitParameter param) {
    m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(param.id, param.kind, param.accessory, 1f);
  }

  /// <summary>
  /// Stays false until the main model load has been requested in Update.
  /// </summary>
  public bool IsDummyModelLoadable () {
    return m_dummyModelLoadableFlag;
  }

  public void LoadMemberModelDummy (UnitParameter param) {
    m_modelObjectDummy.GetComponent<ModelObjectManager>().SetModelNum(param.id, param.kind, param.accessory, 1f);
  }

  /// <summary>
  /// True once the dummy's ModelObjectManager reports that no load is in progress.
  /// </summary>
  public bool IsLoadedMemberModelDummy () {
    if (m_modelObjectDummy.GetComponent<ModelObjectManager>().IsModelLoading() == false) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Moves the model out of view and shrinks it, without deactivating it.
  /// </summary>
  public void HideMemberModel() {
    m_modelObject.GetComponent<HomeModelItem>().SetModelPos(MODEL_HIDE_POS);
    m_modelObject.GetComponent<HomeModelItem>().SetModelSize(MODEL_HIDE_SCALE);
  }

  public void HideDummyModel() {
    m_modelObjectDummy.GetComponent<HomeModelItem>().SetModelPos(MODEL_HIDE_POS);
  }

  public void SetModelLightEnable(bool flag) {
    m_modelLight.SetActive(flag);
  }
  
  public bool IsEnd(){
    if(m_step == EnDStep.enEnd){
      return true;
    }
    return false;
  }

  /// <summary>
  /// Only the enDateilWait step reads this, so a press made during an earlier step is kept until
  /// that step is reached.
  /// </summary>
  public void PressDecide(){
    m_bdecide = true;
  }


  // 新メンバー合成Movieを再生する
  private void StartNewMemberMovie(){
    // Runs only under a Pro license. The prefab is loaded once and cached, and the movie camera
    // goes two depths above the effect camera, which is above the detail window's +1.
    if(Application.HasProLicense() == true){
      if(m_movieObj == null){
        m_movieObj = Resources.Load("CRI/Movie/EffectMovie") as GameObject;
      }
      m_movieInsObj = GameObject.Instantiate(m_movieObj) as GameObject;
      m_movie = m_movieInsObj.GetComponent<CriMovie> ();
      m_movie.SetEndAutoDestroy (false);
      m_movie.Play (CriMovie.EMovieType.eMOVIE_NEWMEMBER);
      m_movie.gameObject.GetComponent<Camera> ().depth = m_effCamera.depth+2f;
    }
  }

  /// <summary>
  /// Reports finished when no movie instance exists.
  /// </summary>
  private bool IsEndMovie(){
    if(m_movieInsObj == null || m_movie.IsEnd()){
      return true;
    }
    return false;
  }

  /// <summary>
  /// Destroys only the instance and keeps the cached prefab for reuse.
  /// </summary>
  private void DestoryMovie(){
    if (m_movieInsObj != null) {
      GameObject.Destroy (m_movieInsObj);
      m_movieInsObj = null;
    }
  }
}

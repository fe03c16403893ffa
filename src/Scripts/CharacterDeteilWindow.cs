/*
 * Shows a unit's detail card. CreateCharaDeteil writes the status labels, experience digits and
 * gauge, rarity and evolution icons, friendship rank, and group background and label; it also
 * starts the stand and photo texture loads, records the model ids and plays the in-animation.
 * Update then stages the 3D model over several frames: it requests the load, sizes the model,
 * waits for the load, and starts an idle motion that restarts whenever both the model motion and
 * any voice have stopped. During staging the model stays on the stand texture. When the
 * out-animation starts, Update hides the model once.
 */
using UnityEngine;
using CustomLitJson;

public class CharacterDeteilWindow : MonoBehaviour {

  /// <summary>
  /// Suffixes appended to cBaseGroupLabel, in the same order as the flags tested in SetGroupLabel.
  /// </summary>
  static readonly string[] cGroupLabelList = { "_pridelor", "_ske", "_nmb", "_hkt" };
  static readonly string cBaseGroupLabel = "chara_detail_group";

  public GameObject m_characterTexture;

  public GameObject m_standTexture;
  public GameObject m_photoTexture;

  public GameObject m_charaNameLabel;
  public GameObject m_formNameLabel;

  public GameObject m_performanceLabel;
  public GameObject m_mentalLabel;

  public GameObject[] m_EvoNumIcons;
  public GameObject[] m_EvoWakuNumIcons;
  public GameObject[] m_ExpSprite;
  public GameObject m_ExpGauge;

  public GameObject m_skillNameLabel;
  public GameObject m_skillDeteilLabel;

  public GameObject[] m_deteileOff;

  public GameObject m_AnimationController;

  public GameObject m_AttrSprite;

  public UILabel m_oshiText;
  public GameObject m_oshiRank;

  public Camera   m_camera;

  const float MODEL_HIDE_SCALE = 0.005f;
  const float ROOT_BASE_RATIO = 320f;
  const float MODEL_BASE_SCALE = 3.125f;
  const float MODEL_SCALE = 1000f;
  Vector3 m_modelPos = new Vector3(0f, 0f, MODEL_POS_Z);
  static readonly Vector3 MODEL_HIDE_POS = new Vector3(10000000f, 0f, MODEL_POS_Z);
  const float MODEL_POS_Z = 100f;
  const float MODEL_FROM_STAND_RELATIVE_POS_X = 0.0f;
  const float MODEL_FROM_STAND_RELATIVE_POS_Y = 10f;
  /// <summary>
  /// With zero, any non-negative progress of the out-animation hides the model.
  /// </summary>
  const int MODEL_FADEOUT_ANIMATION_PROGRESS = 0;

  public GameObject  m_modelObject;
  public GameObject  m_modelLight;
  private bool m_modelLoadFlag;
  private bool m_modelLoadStartFlag;
  private bool m_modelShowFlag;
  private bool m_modelMotionFlag;
  /// <summary>
  /// -1 means no model has been requested, and the private LoadMemberModel returns early while it
  /// is negative.
  /// </summary>
  private int m_modelMemberId = -1;
  private int m_modelVariationId;
  private int m_modelAccessoryId;
  private ModelObjectManager.MODELANIMATIONTYPE m_modelMotionType;

  private bool m_modelMotionListFlag;
  private int[] m_modelMotionList;

  /// <summary>
  /// Set once the model has been hidden for the out-animation; nothing here clears it.
  /// </summary>
  private bool m_modelFadeOutFlag;

  public GameObject m_charaSKEBG;
  public GameObject m_charaAKBBG;
  public GameObject m_charaNMBBG;
  public GameObject m_charaHKTBG;
  public GameObject m_charaGroupLabel;

  //--------------------
  // 関数
  //--------------------

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update () 
  {
    // The motion list is pushed once, on the first Update, and its ids are passed through as
    // given.
    if (m_modelMotionListFlag == false) 
    {
      m_modelMotionListFlag = true;
      m_modelMotionList = new int[]{ 1, 14 };
      m_modelObject.GetComponent<ModelObjectManager>().SetAnimationList(m_modelMotionList);
    }

    // Model staging advances one branch per frame: request the load, then set the size, then wait
    // for the load, then keep the idle motion running.
    if (m_modelLoadStartFlag) 
    {
      m_modelLoadStartFlag = false;
      LoadMemberModel();
      HideMemberModel();
      m_modelShowFlag = true;
    }
    else if (m_modelShowFlag) 
    {
      m_modelShowFlag = false;
      m_modelObject.GetComponent<HomeModelItem>().SetSize(MODEL_SCALE);
      m_modelLoadFlag = true;
    }
    else if (m_modelLoadFlag) 
    {
      if (m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading() == false) 
      {
        m_modelLoadFlag = false;

        m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
        m_modelMotionFlag = true;
      }
    }
    else if (m_modelMotionFlag) 
    {
      // The idle motion restarts only when neither the model motion nor a voice is playing, so it
      // waits for any voice to finish.
      bool isPlaying = m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying;
      bool voicePlaying = SoundManager.Instance.IsPlayingVO();
      if ((!isPlaying)&&(!voicePlaying)) 
      {
        m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
      }
    }

    // While staging, the model follows the stand texture's local position every frame, 10 units
    // above it, so it tracks the stand as the window animates.
    if (m_modelMotionFlag || m_modelLoadFlag || m_modelShowFlag) 
    {
      float px = m_standTexture.transform.localPosition.x;
      float py = m_standTexture.transform.localPosition.y + MODEL_FROM_STAND_RELATIVE_POS_Y;
      m_modelPos = new Vector3(px, py, MODEL_POS_Z);
      m_modelObject.GetComponent<HomeModelItem>().SetModelPos(m_modelPos);
    }

    if (m_modelFadeOutFlag == false) 
    {
      // Runs once per window: hides the model when the out-animation reaches
      // MODEL_FADEOUT_ANIMATION_PROGRESS.
      if (m_AnimationController.GetComponent<AnimationController>().IsPlayOutAnimation()) 
      {
        int progress = m_AnimationController.GetComponent<AnimationController>().GetAnimationProgress();
        if (progress >= MODEL_FADEOUT_ANIMATION_PROGRESS) 
        {
          HideMemberModel();
          m_modelFadeOutFlag = true;
        }
      }
    }
  }

  /// <summary>
  /// Clears the background references; SetGroupBG null-checks each of them.
  /// </summary>
  void OnDestroy(){
    m_charaAKBBG = null;
    m_charaSKEBG = null;
    m_charaNMBBG = null;
    m_charaHKTBG = null;
    m_charaGroupLabel = null;
  }

  //レアリティ表示
  public void SetRare(int rea, int evonum){
    // Example: rea 3 with five icons turns on indices 0 to 2, and evonum 0 turns every frame icon
    // off.
    for(int i=0;i<m_EvoNumIcons.Length;i++){
      m_EvoNumIcons[i].SetActive(rea>i);
    }
    for(int i=0;i<m_EvoWakuNumIcons.Length;i++){
      m_EvoWakuNumIcons[i].SetActive(evonum>i);
    }
  }

  public void CreateCharaDeteil(
    int member,
    int kind, int acceary,
    string charaname, 
    string formName,
    string accName,
    int perf, int mental, int evonum, int exp,
    string skillName, string skilldeteil,
    int rea, int attr,
    int shinmituIcon, int shinmituNum, int shinmituMax,
    bool pridelorFlag, bool skeFlag, bool nmbFlag, bool hktFlag){
    //ステータス表示
    m_charaNameLabel.GetComponent<UILabel>().text      = charaname;
    m_formNameLabel.GetComponent<UILabel>().text      = formName;
    // The accessory name is appended in parentheses only when it is present, e.g. Form(Acc).
    if (string.IsNullOrEmpty(accName) == false) {
      m_formNameLabel.GetComponent<UILabel>().text += "(" + accName + ")";
    }
    m_performanceLabel.GetComponent<UILabel>().text    = perf.ToString();
    m_mentalLabel.GetComponent<UILabel>().text         = mental.ToString();

    m_skillNameLabel.GetComponent<UILabel>().text      = skillName;
    m_skillDeteilLabel.GetComponent<UILabel>().text      = skilldeteil;

    //属性表示
    m_AttrSprite.GetComponent<UISprite>().color = DataBase.GetAttrColor3D2D(attr);

    //経験値表示
    int charaNum = exp.ToString().Length;
    // The digit count comes from the decimal string, and slot i shows the i-th digit from the
    // right. Example: exp 57 has two digits, so slot 0 shows 57/1%10 = 7, slot 1 shows 57/10%10 =
    // 5, and the remaining slots are hidden.
    for(int i=0;i<m_ExpSprite.Length;i++){
      if(charaNum > i){
        int Number = exp / (int)Mathf.Pow(10, i)%10;
        m_ExpSprite[i].SetActive(true);
        m_ExpSprite[i].GetComponent<UISprite>().spriteName = "chara_detail_maturity_num_" + Number.ToString();
      }else{
        m_ExpSprite[i].SetActive(false);
      }
    }
    // The gauge treats 100 as full: exp 57 sets it to 0.57.
    m_ExpGauge.GetComponent<UISlider>().value = exp / 100.0f;

    for(int i=0;i<m_deteileOff.Length;i++){
      m_deteileOff[i].SetActive(false);
    }

    //先にモデルの読み込み：アニメーション作成待ち
    LoadMemberModel (member, kind, acceary);

    // Each call adds new loader components: one for the stand, chosen by rarity, and one for the
    // photo, chosen by member and group flags.
    gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_standTexture.GetComponent<UITexture>(), DataBase.GetCharacterStand(rea), true);

   gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_photoTexture.GetComponent<UITexture>(), DataBase.GetCharacterCont(member, (int)DataBase.CHARA_CONT_TEXTURE_TYPE.NOMAL, pridelorFlag, skeFlag, nmbFlag, hktFlag), true);

    SetFriendShip(shinmituIcon, shinmituNum, shinmituMax);

    SetRare(rea,evonum);

    SetGroupLabel(pridelorFlag, skeFlag, nmbFlag, hktFlag);
    
    //インアニメーション
    Open();
  }

  /// <summary>
  /// Only records the ids and flags the load; the private overload reads them in Update on the next
  /// frame.
  /// </summary>
  public void LoadMemberModel (int member, int kind, int acceary) {
    m_modelMemberId = member;
    m_modelVariationId = kind;
    m_modelAccessoryId = acceary;

    m_modelLoadStartFlag = true;
  }
  private void LoadMemberModel() {
    if (m_modelMemberId < 0) 
    {
      return;
    }
    m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(m_modelMemberId, m_modelVariationId, m_modelAccessoryId, 1f);
  }
  /// <summary>
  /// Parks the model far along x at MODEL_BASE_SCALE; in Update the show step later sets
  /// MODEL_SCALE.
  /// </summary>
  public void HideMemberModel() {
    m_modelObject.GetComponent<HomeModelItem>().SetModelPos(MODEL_HIDE_POS);
    m_modelObject.GetComponent<HomeModelItem>().SetModelSize(MODEL_BASE_SCALE);
  }

  public void SetModelLightEnable(bool flag) {
    m_modelLight.SetActive(flag);
  }

  /// <summary>
  /// Maps UnitParameter fields onto the long overload: growth_average feeds the experience display
  /// and friendshipRank selects the rank icon.
  /// </summary>
  public void CreateCharaDeteil(UnitParameter param)
  {
    CreateCharaDeteil(param.id, param.kind, param.accessory, SystemGlobalText.Instance.GetText(SystemGlobalText.GlobalTextKey.UnitName, param.id), SystemGlobalText.Instance.GetText(SystemGlobalText.GlobalTextKey.UnitKindName, param.kind),SystemGlobalText.Instance.GetText(SystemGlobalText.GlobalTextKey.UnitAccName, param.accessory),
      param.perf, param.ment, param.evoNum, param.growth_average, DataBase.GetSkillName(param), DataBase.GetSkillDeteil(param), param.rarity, param.attr,
      param.friendshipRank, param.friendship, param.friendshipMax,
      param.pridelorFlag, param.skeFlag, param.nmbFlag, param.hktFlag);
  }

  // アニメーション演出
  public void Open() {
    // With no controller the animation is skipped, and IsAnimationEnd then reports finished at
    // once.
    if (m_AnimationController != null) {
      m_AnimationController.GetComponent<AnimationController>().PlayInAnimation();
    }
    HideMemberModel ();

  }
  // 閉じる演出
  public void Close(){
    if (m_AnimationController != null) {
      m_AnimationController.GetComponent<AnimationController>().PlayOutAnimation();
    }
  }

  public bool IsAnimationEnd(){
    if(m_AnimationController == null || m_AnimationController.GetComponent<AnimationController>().IsAnimationEnd()){
      return true;
    }
    return false;
  }

  public void ChangeCameraDepth(float depth){
    m_camera.depth = depth;
  }

  // 仲良度演出キャンセル用
  public void ExpOff(){
    for(int i=0;i<m_ExpSprite.Length;i++){
      m_ExpSprite[i].SetActive(false);
    }
    m_ExpGauge.SetActive(false);
    for(int i=0;i<m_deteileOff.Length;i++){
      m_deteileOff[i].SetActive(false);
    }
  }

  /// <summary>
  /// Icon values 1 to 4 pick a sprite such as oshi_icon03_m for 3, and any other value hides the
  /// rank icon. The text reads num/max.
  /// </summary>
  public void SetFriendShip(int icon, int num, int max){
    bool flag = false;
    for(int i=1;i<5;i++){
      if(icon == i){
        m_oshiRank.GetComponent<UISprite>().spriteName = "oshi_icon" + (i).ToString("D2") + "_m";
        m_oshiRank.SetActive(true);
        flag = true;
        break;
      }
    }
    if(flag == false){
      m_oshiRank.SetActive(false);
    }
    m_oshiText.text = num.ToString() + "/" + max.ToString();
  }

  /// <summary>
  /// The first background is shown by default. Among the flags, the first true one in the order
  /// tested wins, and when no flag is set the label sprite is left unchanged.
  /// </summary>
  public void SetGroupLabel(bool pridelorFlag,bool skeFlag,bool nmbFlag, bool hktFlag){
    SetGroupBG(true, false, false,false);
    if(pridelorFlag){
      SetGroupBG(true, false, false,false);
      m_charaGroupLabel.GetComponent<UISprite>().spriteName = cBaseGroupLabel + cGroupLabelList[0];
    }else if(skeFlag){
      SetGroupBG(false, true, false,false);
      m_charaGroupLabel.GetComponent<UISprite>().spriteName = cBaseGroupLabel + cGroupLabelList[1];
    }else if(nmbFlag){
      SetGroupBG(false, false, true,false);
      m_charaGroupLabel.GetComponent<UISprite>().spriteName = cBaseGroupLabel + cGroupLabelList[2];
    }else if(hktFlag){
      SetGroupBG(false, false, false,true);
      m_charaGroupLabel.GetComponent<UISprite>().spriteName = cBaseGroupLabel + cGroupLabelList[3];
    }
  }

  private void SetGroupBG(bool pridelor, bool ske, bool nmb, bool hkt){
    if(m_charaAKBBG != null){
      m_charaAKBBG.SetActive(pridelor);
    }
    if(m_charaSKEBG != null){
      m_charaSKEBG.SetActive(ske);
    }
    if(m_charaNMBBG != null){
      m_charaNMBBG.SetActive(nmb);
    }
    if(m_charaHKTBG != null){
      m_charaHKTBG.SetActive(hkt);
    }
  }
}

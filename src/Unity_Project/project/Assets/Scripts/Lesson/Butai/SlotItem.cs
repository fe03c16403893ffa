/*
 * Represents one reel item: SetData picks texture names and the comparison key m_num from the
 * skill data by reel type (0 for trigger, 1 for duration, any other for effect), then attaches
 * asset-bundle textures for the main and text images.
 */
using UnityEngine;

public class SlotItem : MonoBehaviour {

	public int m_type;
	public stSkillDataInfo m_skillData;

	//画像
	public UITexture m_slotItemMain;
	public UITexture m_slotItemText;
	public string m_mainname;
	public string m_subname;
	public int m_num;
	public bool m_setflag;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	//データを受け取って作成
	public void SetData(int t_type, stSkillDataInfo t_data){


		m_type = t_type;
		m_skillData = t_data;
		m_setflag = true;
		
		//トリガーの設定
		if(m_type == 0){
			// Zero-padded names: trigger type 3 with value 12 gives trigger_03,
			// trigger_txt_03_0012 and m_num 30012.
			m_mainname = "trigger_"+t_data.m_TriggerType.ToString("D2");
			
			m_subname = "trigger_txt_"+t_data.m_TriggerType.ToString("D2")+"_"+t_data.m_TriggerValue.ToString("D4");
			
			m_num = t_data.m_TriggerType * 10000+ t_data.m_TriggerValue;
		}
		//時間の設定
		else if(m_type == 1){

			m_mainname = "effect_time_0001";
			
			m_subname ="effect_time_txt_"+t_data.m_Designed_Time.ToString("D4");

			m_num = t_data.m_Designed_Time;
		}
		//ポイントの設定
		else{
			
			m_mainname ="effect_point_"+t_data.m_EffectType.ToString("D2");
			
			m_subname ="effect_point_txt_"+t_data.m_EffectType.ToString("D2")+"_"+t_data.m_EffectValue.ToString("D6");

			m_num = t_data.m_EffectType * 1000000 +t_data.m_EffectValue;
		}

		// Each call adds two new AttachAssetBundleTexture components, one per image.
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_slotItemMain,DataBase.GetSkillLessonImage()+"/"+m_mainname,true);
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_slotItemText,DataBase.GetSkillLessonImage()+"/"+m_subname,true);
	}

	public int ReturnNum(){
		return m_num;
	}


}

/*
 * Builds the six dancers of a live stage under this object at start-up. Start takes the song and
 * unit members from GameStateManager, formats their numbers as three-digit strings and reads the
 * head-to-body table into m_headBodyList. It then calls FbxCreate once per slot and adds a stand
 * microphone unless the song uses hand microphones. FbxCreate assembles each dancer from separate
 * head, body and optional accessory prefabs, each tagged "model". PutCharaAnimation gives each
 * part the song's dance clip for its slot as "Take 001", so CharacterControlLiveStart can scrub
 * them together. HeadBodyRead must run before FbxCreate, because the body and accessory choice
 * comes from its list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterCreateLiveStart : MonoBehaviour
{
    public int m_charaNo_01;

    public int m_charaNo_02;

    public int m_charaNo_03;

    public int m_charaNo_04;

    public int m_charaNo_05;

    public int m_charaNo_06;

    public Color m_DiffuseColor;

    public Color m_AmbientColor;

    public SkinQuality m_charaQuality;

    public AnimationCullingType m_animationCullingType;

    /// <summary>
    /// Song number used in the motion and face paths. Start replaces it with the global live data
    /// when that is set, and raises it to at least 1.
    /// </summary>
    public int m_songNo;
	
	private string m_songNoStr;

    /// <summary>
    /// 0 means a hand microphone attached to each body, 1 means one shared stand microphone. Start
    /// sets it from the song number.
    /// </summary>
    public int m_mikeNum;

    /// <summary>
    /// Rows read by HeadBodyRead and searched by FbxCreate to find each head's body and accessory.
    /// </summary>
    private List<HeadBodyData> m_headBodyList;

    /// <summary>
    /// The six character numbers as zero-padded three-digit strings, indexed by slot order 0 to 5.
    /// </summary>
    private string[] m_charaNoList;

	// Use this for initialization
	void Start ()
    {
        // A nonzero global song number overrides the inspector value; zero leaves the inspector
        // value in place.
        if (GameStateManager.g_LiveData.SongNo != 0)
        {
            m_songNo = GameStateManager.g_LiveData.SongNo;
        }

		if(m_songNo <= 0){
			m_songNo = 1;
		}

		// Only song 4 uses hand microphones.
		if (m_songNo == 4)
		{
			m_mikeNum = 0;
		}
		else
		{
            m_mikeNum = 1;
        }

        // The unit's six ids replace the inspector values only when its first slot holds a nonzero
        // id. Otherwise all six inspector numbers are kept.
        if (GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].id != 0)
        {
            m_charaNo_01 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].id;
            m_charaNo_02 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 1].id;
            m_charaNo_03 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 2].id;
            m_charaNo_04 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 3].id;
            m_charaNo_05 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 4].id;
            m_charaNo_06 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 5].id;
        }

        m_charaNoList = null;

        // "{0:000}" pads to three digits, so character 7 becomes "007", matching asset names such
        // as "ched007_00".
        m_charaNoList = new string[] {
		    string.Format ("{0:000}", m_charaNo_01),
            string.Format ("{0:000}", m_charaNo_02),
            string.Format ("{0:000}", m_charaNo_03),
            string.Format ("{0:000}", m_charaNo_04),
            string.Format ("{0:000}", m_charaNo_05),
            string.Format ("{0:000}", m_charaNo_06),
		};

        m_songNoStr = string.Format("{0:000}", m_songNo);
		
		// The list is created before HeadBodyRead fills it and before FbxCreate searches it.
		m_headBodyList	= new List<HeadBodyData>();
		
		HeadBodyRead ();

        //對象となっているキャラのモデルを生成
  	    for (int i = 0; i < 6; i++)
  	    {
            // The loop index is the slot order, which selects the motion file and is passed to the
            // face component.
            FbxCreate(m_charaNoList[i],i);
  	    }
  	    if (m_mikeNum == 1)
  	    {
            StandMikeCreate();
        }
	}

    //------------------------------------------------------------------------
    //@brief 指定されたキャラモデルの生成
    //------------------------------------------------------------------------
    void FbxCreate(string charaNo,int order)
    {
        // Builds one dancer from up to three separately instantiated parts: head, body and, when
        // the table gives one, an accessory. Each part is parented to this object at its origin
        // and tagged "model", and createFbx is reused for each part in turn. Head and body both
        // receive this slot's clip, so they move as one figure.
        GameObject createFbx;   //キャラモデルのゲームオブジェクトポインタ

        //prefabフォルダからキャラのモデルを読み込む
        string pass = "Models/Prefabs/Head/ched" + charaNo + "_00";

        createFbx = (GameObject)Instantiate(Resources.Load(pass));

        //制作したモデルを現在のオブジェクトの位置に合わせる
        createFbx.transform.parent = transform;
        createFbx.transform.localPosition = new Vector3(0, 0, 0);
        // The "model" tag is what CharacterControlLiveStart searches for each frame to sync the
        // clip to the sound time.
        createFbx.tag = "model";

        //マテリアルを初期化
        pass = "Models/Materials/Head/ched001_00_face01";
        // Face and hair both start from the same material asset. In Unity, reading
        // renderer.material afterwards gives each renderer its own copy, so the colors and
        // textures set per dancer stay with that renderer.
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:face").gameObject.renderer.material = (Material)Resources.Load(pass);

        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:hair").gameObject.renderer.material = (Material)Resources.Load(pass);

        //パラメータ変更用のシェーダーを変更
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:face").gameObject.renderer.material.shader = Shader.Find("Custom/TestShader");

        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:hair").gameObject.renderer.material.shader = Shader.Find("Custom/TestShader");

        //パラメータを初期化
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:hair").gameObject.renderer.material.SetColor("_DiffuseColor", m_DiffuseColor);

        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:face").gameObject.renderer.material.SetColor("_DiffuseColor", m_DiffuseColor);

        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:hair").gameObject.renderer.material.SetColor("_AmbientColor", m_AmbientColor);

        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:face").gameObject.renderer.material.SetColor("_AmbientColor", m_AmbientColor);

        //顔表情コンポーネントをアタッチ
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
                    FindChild("character_export:face").gameObject.AddComponent<ChangeFace>();

        //顔のテクスチャ情報を初期化
        List<Texture> texList = new List<Texture>();

        // Loads the eleven expression textures face01 to face11. For character "007" the first
        // path is "Models/Textures/Face/chara007_textures/ched007_00_face01", and list index i-1
        // holds face i.
        for (int i = 1; i <= 11; i++)
        {
            pass = "Models/Textures/Face/chara" + charaNo + "_textures/ched" + charaNo + "_00_face" + string.Format("{0:00}", i);
            texList.Add((Texture)Resources.Load(pass));
        }

        // ChangeFace receives the textures and slot order first, then Init with the song string.
        // Both calls follow the AddComponent above, so GetComponent finds the component.
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:face").gameObject.GetComponent<ChangeFace>().SetFaceTexture(texList, order);

        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:face").gameObject.GetComponent<ChangeFace>().Init(m_songNoStr);
        

        // The face starts on face01, the first of the loaded expressions.
        pass = "Models/Textures/Face/chara" + charaNo + "_textures/ched" + charaNo + "_00_face01";
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:face").gameObject.renderer.material.SetTexture("_MainTex",
            (Texture)Resources.Load(pass));

        pass = "Models/Textures/Hair/ched" + charaNo + "_00_hair";
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:hair").gameObject.renderer.material.SetTexture("_MainTex",
            (Texture)Resources.Load(pass));


        // Skin quality from the inspector is applied to the hair renderer only.
        SkinnedMeshRenderer smr = createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
                                    FindChild("character_export:hair").gameObject.GetComponent<SkinnedMeshRenderer>();

        smr.quality = m_charaQuality;

        // Gives the head this slot's dance clip before createFbx is reassigned to the body.
        PutCharaAnimation(createFbx, order);

        //モデルのbody_idからbodyを選択
        int id_01       = 0;
        int id_02       = 0;
        int id_03       = 0;

        // The first matching row wins; int.Parse turns "007" back into 7 to compare with the
        // table's head number. If no row matches, all three ids stay 0, so the body path becomes
        // "cbdy000_00" and no accessory is made.
        for (int i = 0; i < m_headBodyList.Count; i++)
        {
            if (int.Parse(charaNo) == m_headBodyList[i].m_headNum)
            {
                id_01 = m_headBodyList[i].m_bodyNum;
                id_02 = m_headBodyList[i].m_bodyModelNum;
                id_03 = m_headBodyList[i].m_acNum;
                break;
            }
        }

        // The body variant is two digits and the body model three: a row with body 1 and model 12
        // gives "Models/Prefabs/Body/cbdy012_01". The same name is used for the body texture
        // below.
        string str_01 = string.Format("{0:00}", id_01);
        string str_02 = string.Format("{0:000}", id_02);

        pass = "Models/Prefabs/Body/cbdy" + str_02 + "_" + str_01;

        // From here createFbx refers to the body; the head stays parented under this object.
        createFbx = (GameObject)Instantiate(Resources.Load(pass));

        //制作したモデルを現在のオブジェクトの位置に合わせる
        createFbx.transform.parent = transform;
        createFbx.transform.localPosition = new Vector3(0, 0, 0);
        createFbx.tag = "model";

        // With hand microphones, each body carries its own microphone in the left hand.
        if (m_mikeNum == 0)
        {
            HandMikeCreate(createFbx);
        }

        // The body starts from the head's material asset, then takes its own texture, shader and
        // colors.
        pass = "Models/Materials/Head/ched001_00_face01";
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:body").gameObject.renderer.material = (Material)Resources.Load(pass);

        //少女のbody
        pass = "Models/Textures/Body/cbdy" + str_02 + "_" + str_01;
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:body").gameObject.renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(pass));


        //パラメータ変更用のシェーダーを変更
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:body").gameObject.renderer.material.shader = Shader.Find("Custom/TestShader");

        //パラメータを初期化
        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:body").gameObject.renderer.material.SetColor("_DiffuseColor", m_DiffuseColor);

        createFbx.transform.FindChild("character_export:mesh").gameObject.transform.
            FindChild("character_export:body").gameObject.renderer.material.SetColor("_AmbientColor", m_AmbientColor);

        // 影を生成
        pass = "Models/Prefabs/Other/oobj000_01";
        GameObject environmentShaddow = (GameObject)Instantiate(Resources.Load(pass));
        environmentShaddow.transform.parent = createFbx.transform.FindChild("character_export:export_node").gameObject.transform.FindChild("character_export:env_shadow").gameObject.transform;
        environmentShaddow.transform.localPosition = new Vector3(0, 0, 0);
        environmentShaddow.transform.localScale = new Vector3(1f, 1f, 1f);
        pass = "Models/Textures/Other/oobj001_00_00";
        environmentShaddow.transform.FindChild("shadow").renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(pass));

        //アニメーション情報を付加
        PutCharaAnimation(createFbx, order);

        //モデルのacc_idを選択
        if (0 < id_03)
        {
            string order_str = string.Format("{0:00}", order);
            string str_03 = string.Format("{0:000}", id_03);

            pass = "Models/Prefabs/Accessories/cacc" + str_03 + "_00";
            
            createFbx = (GameObject)Instantiate(Resources.Load(pass));

            //制作したモデルを現在のオブジェクトの位置に合わせる
            createFbx.transform.parent = transform;
            createFbx.transform.localPosition = new Vector3(0, 0, 0);
            createFbx.tag = "model";

            // The accessory gets the same slot clip under "Take 001" that PutCharaAnimation gives,
            // but its culling type is left as the prefab has it.
            pass = "Models/Prefabs/Motion/dncm" + m_songNoStr + "_" + order_str;
            GameObject motions = (GameObject)Resources.Load(pass);
            AnimationClip clip = motions.animation.clip;
            createFbx.GetComponent<Animation>().AddClip(clip, "Take 001");

            // The accessory mesh is found under character_export:mesh and gets its own material,
            // texture, shader and colors.
            GameObject accessoryForm = createFbx.transform.FindChild("character_export:mesh").FindChild("character_export:accessory").gameObject;
            
            //アクセサリーのテクスチャを初期化
            pass = "Models/Materials/Accessories/cacc" + str_03 + "_00";
            accessoryForm.renderer.material = (Material)Resources.Load(pass);

            pass = "Models/Textures/Accessories/cacc" + str_03 + "_00";
            accessoryForm.renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(pass));

            //パラメータ変更用のシェーダーを変更
            accessoryForm.renderer.material.shader = Shader.Find("Custom/TestShader");

            //パラメータを初期化
            accessoryForm.renderer.material.SetColor("_DiffuseColor", m_DiffuseColor);
            accessoryForm.renderer.material.SetColor("_AmbientColor", m_AmbientColor);            
        }
	}

    //------------------------------------------------------------------------
    //@brief スタンドマイクの制作
    //------------------------------------------------------------------------
    void StandMikeCreate()
    {
        // Makes one stand microphone prefab for the whole stage, tagged "model" so its animation
        // is synced like the dancers when it plays. Its local position isn't zeroed, and assigning
        // transform.parent keeps its world position.
        GameObject FbxObject;

        string pass = "Models/Prefabs/Other/oobj000_00";

        FbxObject = (GameObject)Instantiate(Resources.Load(pass));

        //制作したモデルを現在のオブジェクトの位置に合わせる
        FbxObject.transform.parent = transform;
        FbxObject.tag = "model";

        // Sets the same texture on the six children "oobj000_00:mic0" to "mic5"; "{0:0}" writes
        // the index without padding.
        for (int i = 0; i < 6; i++)
        {
            pass = "Models/Textures/Other/oobj000_00_00";

            FbxObject.transform.FindChild("oobj000_00:mic" + string.Format("{0:0}", i)).gameObject.renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(pass));
        }
    }

    //------------------------------------------------------------------------
    //@brief ハンドマイクを左手のボーンに付ける
    //@param		bodyObject			ボディーへのポインタ
    //------------------------------------------------------------------------
    void HandMikeCreate(GameObject bodyObject)
    {
        // Loads one microphone per body and attaches it to that body's left hand bone.
        GameObject FbxObject;
        string pass = "Models/Prefabs/Other/micm001_00";

        string materialpath = "Models/Materials/Head/ched001_00_face01";
        string texturepath = "Models/Textures/Other/micm001_00";

        FbxObject = (GameObject)Instantiate(Resources.Load(pass));

        //パスを辿って左手のボーンにアクセスする      
        bodyObject = bodyObject.transform.FindChild("character_export:export_node").gameObject;
        bodyObject = bodyObject.transform.FindChild("character_export:env_spine_root").gameObject;
        bodyObject = bodyObject.transform.FindChild("character_export:env_spine").gameObject;
        bodyObject = bodyObject.transform.FindChild("character_export:env_spine1").gameObject;
        bodyObject = bodyObject.transform.FindChild("character_export:env_spine2").gameObject;
        bodyObject = bodyObject.transform.FindChild("character_export:env_LShoulder").gameObject;
        bodyObject = bodyObject.transform.FindChild("character_export:env_LBicep").gameObject;
        bodyObject = bodyObject.transform.FindChild("character_export:env_LForearm").gameObject;
        bodyObject = bodyObject.transform.FindChild("character_export:env_LHand").gameObject;

        // Zero position and rotation with unit scale place the microphone on the hand bone's
        // origin and orientation, so it follows the hand.
        FbxObject.transform.parent = bodyObject.gameObject.transform;
        FbxObject.transform.localPosition = new Vector3(0, 0, 0);

        FbxObject.transform.localScale = new Vector3(1f, 1f, 1f);
        FbxObject.transform.localRotation = Quaternion.Euler(0, 0, 0);

        FbxObject.renderer.material = (Material)Resources.Load(materialpath);

        FbxObject.renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(texturepath));

    }

    //------------------------------------------------------------------------
    //@brief 指定されたオブジェクトに情報を付加
    //------------------------------------------------------------------------
    void PutCharaAnimation(GameObject obj,int order) 
    {
        // The slot order is padded to two digits: song "001" and order 2 give
        // "Models/Prefabs/Motion/dncm001_02".
        string order_str    = string.Format("{0:00}", order);


        string  pass    = "Models/Prefabs/Motion/dncm" + m_songNoStr + "_" + order_str;
        GameObject motions = (GameObject)Resources.Load(pass);
        // The clip is taken from the motion prefab's Animation component without instantiating the
        // prefab. It is added under "Take 001", the name the sync scripts play and scrub.
        AnimationClip clip = motions.animation.clip;

        obj.GetComponent<Animation>().AddClip(clip, "Take 001");

        obj.GetComponent<Animation>().cullingType = m_animationCullingType;
    }

    //headとbodyの結びつけデータの取り込み
    void HeadBodyRead()
    {
		// Reads Models/Scripts/HeadBodyFix, one row per line with four space-separated integers:
		// head number, body number, body model number and accessory number, e.g. "7 1 12 3".
		TextAsset		charaParaFile	= Resources.Load("Models/Scripts/HeadBodyFix") as TextAsset; 
		string			textLines		= charaParaFile.text;
		// A trailing newline is added so the last row's final field is flushed by the '\n' branch.
		if (!textLines.EndsWith("\n"))
		{
			textLines = textLines + "\n";
		}
		// bus collects the characters of the current field; cnt is the field index within the
		// line.
		string			bus				= null;
		HeadBodyData	tmpData			= new HeadBodyData();

		int				cnt				= 0;

		for (int i = 0; i < textLines.Length; i++)
		{

			// Carriage returns are dropped, so CRLF files parse like LF files.
			if(textLines[i] == '\r')
			{
				continue;
			}

			// A space or newline ends a field: the text in bus is parsed into the slot given by
			// cnt, and the fourth field completes a row. Fields must be separated by exactly one
			// space; an empty field leaves bus null, and int.Parse(null) throws.
			if(textLines[i] == ' ' || textLines[i] == '\n')
			{
				switch(cnt)
				{
					case 0:
						tmpData.m_headNum			= int.Parse(bus);
						bus							= null;
						break;
					case 1:
						tmpData.m_bodyNum			= int.Parse(bus);
						bus							= null;
						break;
					case 2:
						tmpData.m_bodyModelNum		= int.Parse(bus);
						bus							= null;
						break;
					case 3:
						tmpData.m_acNum				= int.Parse(bus);
						// Each row is stored as a new HeadBodyData built from tmpData's values, so
						// reusing tmpData for the next line leaves stored rows unchanged.
						HeadBodyData	addData		= new HeadBodyData
                        (
                            tmpData.m_headNum,
                            tmpData.m_bodyNum,
                            tmpData.m_bodyModelNum,
                            tmpData.m_acNum
                        );

						m_headBodyList.Add(addData);
						bus							= null;
						break;
				}

				// A space moves to the next field, and a newline starts a new row at field 0. A
				// line with fewer than four fields adds no row.
				if(textLines[i] == ' ')
				{
					cnt++;
				}
				else
				{
					cnt = 0;
				}

				continue;
			}

			bus = bus + textLines[i];
		}
    }
}

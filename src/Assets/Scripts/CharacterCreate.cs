/*
 * Builds the six performers of a live stage from the assets held in
 * LiveAssetDownLoad.g_liveModelData, all during Awake. For each slot, FbxCreate instantiates the
 * head model and attaches face swapping and animation. It then instantiates the body and the
 * optional accessory, merges the body under the head object, and registers head/accessory node
 * pairs that CharacterControl follows each frame. The slots are then placed from the downloaded
 * start positions and rotations, and the shared download references are cleared. HeadBodyRead runs
 * before any slot is built, because FbxCreate looks characters up in m_headBodyList.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterCreate : MonoBehaviour {
		
		// 1モデル当たり×で表すのに使う倍率
		private const float CHARA_BAIRITU = 0.01f;
		
		// キャラクター番号
		public int m_charaNo_01;
		public int m_charaNo_02;
		public int m_charaNo_03;
		public int m_charaNo_04;
		public int m_charaNo_05;
		public int m_charaNo_06;

		public Color m_DiffuseColor;
		public Color m_AmbientColor;

		public SkinQuality   m_charaQuality;
		public AnimationCullingType m_animationCullingType;

		// 曲番号
		public int m_songNo;
		// 曲番号
		private string m_songNoStr;
		// マイクタイプ
		public int m_mikeNum;
		
		// 頭と体のリスト
		private List<HeadBodyData> m_headBodyList;
		
		/*
		 * キャラクター番号を配列にしたものを格納する
		 */
		private string[] m_charaNoList;
		
		/// <summary>
		/// One empty parent per slot, created in Awake and named with its slot index. Every piece
		/// of a character ends up under its slot's parent.
		/// </summary>
		private GameObject[] m_parentCharacterObjects;
		
		void Awake ()
		{
			// オブジェクト格納用変数の初期化
			m_parentCharacterObjects = new GameObject[6];
			
			for(int i = 0; i < 6; i++) {
                m_parentCharacterObjects[i] = new GameObject("CharcterParentObject" + i);
                m_parentCharacterObjects[i].transform.parent = this.transform;
			}
			
			m_songNo = GameStateManager.g_LiveData.SongNo;

			// Type 1 adds a single stand microphone for the stage. Type 2 gives each body a hand
			// microphone inside FbxCreate.
			m_mikeNum = LiveAssetDownLoad.g_liveModelData.mikeType;
			
			// 各キャラクター番号にキャラクターを格納する
			m_charaNo_01 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,0].id;
			m_charaNo_02 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,1].id;
			m_charaNo_03 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,2].id;
			m_charaNo_04 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,3].id;
			m_charaNo_05 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,4].id;
			m_charaNo_06 = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,5].id;

			// The numbers below are zero-padded to three digits, so 7 becomes "007", matching the
			// resource names FbxCreate builds.
			m_charaNoList = null;
			
			// キャラクター番号を配列にする
			m_charaNoList = new string[]{string.Format("{0:000}",m_charaNo_01), string.Format("{0:000}",m_charaNo_02),
										 string.Format("{0:000}",m_charaNo_03), string.Format("{0:000}",m_charaNo_04),
									     string.Format("{0:000}",m_charaNo_05), string.Format("{0:000}",m_charaNo_06)};
			
			// 曲番号の変換(数値→文字列)
			m_songNoStr = string.Format("{0:000}", m_songNo);
			
			// リストの初期化
			m_headBodyList = new List<HeadBodyData>();
			
			// 頭とからだのデータをファイルから読み込む
			HeadBodyRead();
			

            // Cleared before building so pairs from an earlier stage are not followed; FbxCreate
            // adds the new ones.
            GameStateManager.lsLiveMemberHeadAccPair.Clear();
			
            for(int i = 0; i < 6; i++)
            {
                FbxCreate(m_charaNoList[i], i);
            }
			// The stand microphone goes directly under this object and is tagged "model", so
			// CharacterControl collects it too.
			if (m_mikeNum == 1) StandMikeCreate();
			
			// キャラクターを配置する位置情報を設定
			float m_x;
			float m_y;
			float m_z;
			for(int i = 0; i < 6; i ++){
				// Downloaded positions are scaled by 0.01, so an x of 150 puts the slot parent at
				// 1.5.
				m_x = LiveAssetDownLoad.g_liveModelData.charaStartPos[i].x * CHARA_BAIRITU;
				m_y = LiveAssetDownLoad.g_liveModelData.charaStartPos[i].y * CHARA_BAIRITU;
				m_z = LiveAssetDownLoad.g_liveModelData.charaStartPos[i].z * CHARA_BAIRITU;
				m_parentCharacterObjects[i].transform.localPosition = new Vector3(m_x, m_y, m_z);
				
				// The start rotation is read as Euler angles in degrees.
				m_parentCharacterObjects[i].transform.localRotation = Quaternion.Euler(LiveAssetDownLoad.g_liveModelData.charaStartRot [i]);
			}

            // Only these references are dropped; the instances already built stay in the scene.
            // FbxCreate reads these arrays, so it cannot run again after this point.
            LiveAssetDownLoad.g_liveModelData.charcterGameObjects = null;
            LiveAssetDownLoad.g_liveModelData.characterHearTexturelist = null;
            LiveAssetDownLoad.g_liveModelData.charcterTextureList = null;

            LiveAssetDownLoad.g_liveModelData.bodyGameObjects = null;
            LiveAssetDownLoad.g_liveModelData.bodyTextures = null;

            LiveAssetDownLoad.g_liveModelData.acGameObjects = null;
            LiveAssetDownLoad.g_liveModelData.acTextures = null;

            LiveAssetDownLoad.g_liveModelData.charaAnimationClip = null;
		}
        
        void OnDestroy( ) {
            // Clearing the shared list stops CharacterControl from following nodes that belong
            // under this object.
            GameStateManager.lsLiveMemberHeadAccPair.Clear();
            
        }
		
		/// <summary>
		/// キャラクターのモデルを作成して、配置する
		/// </summary>
		/// <param name="charaNo">キャラクター番号</param>
		/// <param name="order">作成するキャラクターが何番目か</param>
		void FbxCreate(string charaNo, int order){
            // 頭と体の対応付けを参照して、引数のcharaNoが体に対応する頭を取得
			int returnAcNum = 0;
			string headPath = "Models/Prefabs/Head/ched" + charaNo + "_00";
			GameObject tmpGameObject = null;
			GameObject toTmpGameObject = null;
			
			// 頭部分のモデルを作成
			tmpGameObject = (GameObject)Instantiate(LiveAssetDownLoad.g_liveModelData.charcterGameObjects[order]);
			// The prefab slot is overwritten with the live instance.
			LiveAssetDownLoad.g_liveModelData.charcterGameObjects[order] = tmpGameObject;
			
			tmpGameObject.transform.parent = m_parentCharacterObjects[order].transform;
			tmpGameObject.transform.localPosition = new Vector3(0,0,0);

			// The tag makes CharacterControl drive this object's animation from the song clock.
			tmpGameObject.tag = "model";
			
			// Every FindChild in this method expects the exported hierarchy names. A missing child
			// returns null and throws on the following .gameObject or .transform access.
			Transform girl_mesh = tmpGameObject.transform.FindChild("character_export:mesh").gameObject.transform;
			
			GameObject girl_hair = girl_mesh.FindChild("character_export:hair").gameObject;
			GameObject girl_face = girl_mesh.FindChild("character_export:face").gameObject;
			
            // The hair material is loaded by character number, for example
            // "Models/Prefabs/Head/ched007_00". Both hair and face then switch to the custom
            // shader and take the inspector colours.
            girl_hair.renderer.material = Resources.Load(headPath, typeof(Material)) as Material;
            
            girl_face.renderer.material.shader = Shader.Find("Custom/TestShader");
            girl_hair.renderer.material.shader = Shader.Find("Custom/TestShader");
			
            girl_hair.renderer.material.SetColor("_DiffuseColor",m_DiffuseColor);
            girl_face.renderer.material.SetColor("_DiffuseColor",m_DiffuseColor);

            girl_hair.renderer.material.SetColor("_AmbientColor",m_AmbientColor);
            girl_face.renderer.material.SetColor("_AmbientColor",m_AmbientColor);

            // ChangeFace's Start runs later. SetFaceTexture, called here, supplies the textures
            // and the slot index that its Read needs.
            girl_face.AddComponent<ChangeFace>();
            List<Texture> m_charaTextures = new List<Texture>();
            for(int j = 0; j < 11; j++){
                // Eleven face textures per slot, matching the fixed count that SetFaceTexture
                // copies.
                m_charaTextures.Add(LiveAssetDownLoad.g_liveModelData.charcterTextureList[order,j]);
            }
			girl_face.GetComponent<ChangeFace>().SetFaceTexture(m_charaTextures, order);
			girl_face.GetComponent<ChangeFace>().Init(m_songNoStr);

            //顔のテクスチャの貼り付け
			headPath = "Models/Textures/Face/ched" + charaNo + "_00_face01";
            // The face shows texture 0 until ChangeFace applies its first timed entry.
            girl_face.renderer.material.SetTexture("_MainTex", LiveAssetDownLoad.g_liveModelData.charcterTextureList[order, 0]);
			
			//髪の毛のテクスチャの貼り付け
			headPath = "Models/Textures/Hair/ched" + charaNo + "_00_hair";
            girl_hair.renderer.material.SetTexture("_MainTex", LiveAssetDownLoad.g_liveModelData.characterHearTexturelist[order]);

            //キャラクター系の画質
            SkinnedMeshRenderer skinMesh = girl_hair.GetComponent<SkinnedMeshRenderer>();
            // The skin quality is set on the hair renderer alone.
            skinMesh.quality = m_charaQuality;

			// アニメーションをアタッチ
			PutCharaAnimation(tmpGameObject, order);
            
            CharaModel charaControl;
            charaControl = tmpGameObject.AddComponent<CharaModel>();

            
            // The head's export node is the pose source that CharaModel copies onto the body node.
            charaControl.SetupHead(tmpGameObject.transform.FindChild("character_export:export_node").transform);

			// 頭の番号からアクセサリの番号を取得する
			for(int i = 0; i < m_headBodyList.Count; i++){
				if(int.Parse(charaNo) == m_headBodyList[i].m_headNum){
					returnAcNum = m_headBodyList[i].m_acNum;
					break;
				}
			}

            // The accessory material path below is built from this value, giving "cacc001_00".
            returnAcNum = 1;
			
			// 体のモデルを作成
			LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order] = (GameObject)Instantiate(LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order]);
			LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order].transform.parent = m_parentCharacterObjects[order].transform;

            //位置の調整
            Vector3 pos = tmpGameObject.transform.FindChild("character_export:export_node").transform.localPosition;
            // The body's export node starts at the head node's local position, so the two halves
            // line up before animation.
            LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order].transform.FindChild("character_export:export_node").transform.localPosition = pos;
			
			// The hand microphone is attached while the body still holds its export node and arm
			// bones.
			if(m_mikeNum == 2) HandMikeCreate(LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order]);
			
			// 体のテクスチャをbodyTextureから引いてきて、貼り付ける
			LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order].transform.FindChild("character_export:mesh").FindChild("character_export:body").gameObject.renderer.material.SetTexture("_MainTex",LiveAssetDownLoad.g_liveModelData.bodyTextures[order]);

            LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order].transform.FindChild("character_export:mesh").FindChild("character_export:body").gameObject.renderer.material.shader = Shader.Find("Custom/TestShader");
			LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order].transform.FindChild("character_export:mesh").FindChild("character_export:body").gameObject.renderer.material.SetColor("_DiffuseColor",m_DiffuseColor);
			LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order].transform.FindChild("character_export:mesh").FindChild("character_export:body").gameObject.renderer.material.SetColor("_AmbientColor",m_AmbientColor);
			
			// 影のモデルを作成
			headPath = "Models/Prefabs/Other/oobj000_01";
			GameObject shadow = (GameObject)Instantiate(Resources.Load (headPath));
			// The shadow hangs off the body's env_shadow node at zero offset and unit scale, so it
			// follows that node.
			shadow.transform.parent = LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order].transform.FindChild("character_export:export_node").gameObject.transform.FindChild("character_export:env_shadow").gameObject.transform;
			shadow.transform.localPosition = new Vector3(0,0,0);
			shadow.transform.localScale = new Vector3(1,1,1);
			
			headPath = "Models/Textures/Other/oobj001_00_00";
			shadow.transform.FindChild("shadow").renderer.material.SetTexture("_MainTex", (Texture)Resources.Load (headPath));

            // The body mesh and export node move under the head object, which carries the
            // Animation. From then on, CharaModel copies the head node's local pose onto this
            // export node every LateUpdate.
            LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order].transform.FindChild("character_export:mesh").transform.parent = tmpGameObject.transform;
            Transform exportNode = LiveAssetDownLoad.g_liveModelData.bodyGameObjects[order].transform.FindChild("character_export:export_node").transform;
            exportNode.parent = tmpGameObject.transform;
            exportNode.position = pos;

            charaControl.SetupBody(exportNode);

			// Accessories are optional per slot. Without one, toTmpGameObject stays null and no
			// pair is registered below.
			if (LiveAssetDownLoad.g_liveModelData.acGameObjects[order] != null){
				charaNo = string.Format("{0:000}",returnAcNum);
				
				//アクセサリー付きならオブジェクト生成
				LiveAssetDownLoad.g_liveModelData.acGameObjects[order] = (GameObject)Instantiate(LiveAssetDownLoad.g_liveModelData.acGameObjects[order]);
				
				GameObject acObj = LiveAssetDownLoad.g_liveModelData.acGameObjects[order].transform.FindChild("character_export:mesh").FindChild("character_export:accessory").gameObject;
				headPath = "Models/Materials/Accessories/cacc" + charaNo + "_00";
				acObj.renderer.material = (Material)Resources.Load(headPath);
				acObj.renderer.material.SetTexture("_MainTex",LiveAssetDownLoad.g_liveModelData.acTextures[order]);

                acObj.renderer.material.shader = Shader.Find("Custom/TestShader");
                acObj.renderer.material.SetColor("_DiffuseColor",m_DiffuseColor);
                acObj.renderer.material.SetColor("_AmbientColor",m_AmbientColor);
				
				
				// The accessory stays under the slot parent rather than under the head object. It
				// follows the head through the pairs CharacterControl.LateUpdate reads, not
				// through CharaModel.
				LiveAssetDownLoad.g_liveModelData.acGameObjects[order].transform.parent = m_parentCharacterObjects[order].transform;
				toTmpGameObject = LiveAssetDownLoad.g_liveModelData.acGameObjects[order];
			}

            // Turns on CharaModel's per-frame copy; the accessory is never handed to CharaModel.
            charaControl.SetupFinish();

            if ( null != tmpGameObject && null != toTmpGameObject ) {

                Transform bjHeadNode = tmpGameObject.transform.FindChild("character_export:export_node");
                Transform accHeadNode = toTmpGameObject.transform.FindChild("character_export:export_node");

                if ( null != bjHeadNode && null != accHeadNode ) {
           
                    // Each pair is [head node, accessory node]; CharacterControl copies element
                    // 0's local pose onto element 1 every frame.
                    List<List<GameObject>> lsObjPair = GameStateManager.lsLiveMemberHeadAccPair;
                    List<GameObject> newObjPair;
                    
                    newObjPair = new List<GameObject>();
                    newObjPair.Add(bjHeadNode.gameObject);
                    newObjPair.Add(accHeadNode.gameObject);
                    lsObjPair.Add(newObjPair);
                    
                    Transform bjHeadEnv = bjHeadNode.FindChild("character_export:env_head");
                    Transform accHeadEnv = accHeadNode.FindChild("character_export:env_head");
                    
                    if ( null != bjHeadEnv && null != accHeadEnv ) {
                    
                        // The env_head children are linked the same way and go into the same
                        // shared list.
                        List<List<GameObject>> lsObjPairEnv = GameStateManager.lsLiveMemberHeadAccPair;
                        newObjPair = new List<GameObject>();
                        newObjPair.Add(bjHeadEnv.gameObject);
                        newObjPair.Add(accHeadEnv.gameObject);
                        lsObjPairEnv.Add(newObjPair);
                        
                    }
                    
                }

            }
			
			tmpGameObject = null;
			toTmpGameObject = null;
		}
		
		
		
		
		/// <summary>
		/// マイクを作成(スタンド)
		/// </summary>
		void StandMikeCreate(){
            GameObject standMike = (GameObject)Instantiate(LiveAssetDownLoad.g_liveModelData.mikeObject);
			standMike.transform.parent = this.transform;
			standMike.tag = "model";
		}
		
		/// <summary>
		/// マイクを作成(手に持つタイプ)
		/// </summary>
		/// <param name="bodyObject">作成した体のモデル(このオブジェクトにマイクモデルの持たせる)</param>
		void HandMikeCreate(GameObject bodyObject){
			string modelName = "micm001_00";
			string headPath = "Models/Prefabs/Other/" + modelName;
			
			// マイクのマテリアルとテクスチャのパス
			string texturePath = "Models/Materials/Head/ched001_00_face01";
			string mikeTexturePath = "Models/Textures/Other/" + modelName;
			
			GameObject tmpMikeObject = (GameObject)Instantiate(Resources.Load(headPath));
			
			// Walks a fixed bone chain down the left arm to the hand. The microphone is parented
			// there with zero offset, unit scale and no rotation, so it sits on the hand's pivot.
			bodyObject = bodyObject.transform.FindChild("character_export:export_node").gameObject;
			bodyObject = bodyObject.transform.FindChild("character_export:env_spine_root").gameObject;
			bodyObject = bodyObject.transform.FindChild("character_export:env_spine").gameObject;
			bodyObject = bodyObject.transform.FindChild("character_export:env_spine1").gameObject;
			bodyObject = bodyObject.transform.FindChild("character_export:env_spine2").gameObject;
			bodyObject = bodyObject.transform.FindChild("character_export:env_LShoulder").gameObject;
			bodyObject = bodyObject.transform.FindChild("character_export:env_LBicep").gameObject;
			bodyObject = bodyObject.transform.FindChild("character_export:env_LForearm").gameObject;
			bodyObject = bodyObject.transform.FindChild("character_export:env_LHand").gameObject;
			
			//体のオブジェクトの子に作成したモデル&テクスチャを入れ込む
			tmpMikeObject.transform.parent = bodyObject.gameObject.transform;
			tmpMikeObject.transform.localPosition = new Vector3(0,0,0);
			tmpMikeObject.transform.localScale = new Vector3(1,1,1);
			tmpMikeObject.transform.localRotation = Quaternion.Euler(0,0,0);
			
			// The microphone takes a material from the Head materials folder, then its own
			// texture.
			tmpMikeObject.renderer.material = (Material)Resources.Load (texturePath);
			tmpMikeObject.renderer.material.SetTexture("_MainTex",(Texture)Resources.Load (mikeTexturePath));
		}
		
		/// <summary>
		/// 作成したキャラクターにキャラクターのアニメーションを持たせる
		/// </summary>
		/// <param name="obj">キャラクターのオブジェクト</param>
		/// <param name="order">キャラクター番号</param>
		void PutCharaAnimation(GameObject obj, int order){
			/*
			 *AnimationCullingType.Always : アニメーションの更新を止めない
			 *AnimationCullingType.BasedOnClipBounds : アニメーションの更新をフラスタムカリングに合わせて止める(アニメーションの終了と同時に止める)
			 *AnimationCullingType.BasedOnUserBounds : アニメーションの更新をユーザーの指定によって止める
			 */
			obj.animation.AddClip(LiveAssetDownLoad.g_liveModelData.charaAnimationClip[order],"Take 001");
			obj.animation.cullingType = m_animationCullingType;
		}
		
		
		void HeadBodyRead(){
			// The head/body table is loaded from Resources, not from the downloaded data.
			TextAsset txtAsset = Resources.Load("Models/Scripts/HeadBodyFix") as TextAsset;
			string allText = txtAsset.text;
			// The added newline makes the last line's fourth field end on a delimiter, so that row
			// is still stored.
			if (!allText.EndsWith("\n"))
			{
				allText = allText + "\n";
			}

			// 単語を格納
			string str = null;
			// 設定情報を格納するHeadBodyData型変数
			HeadBodyData hb = new HeadBodyData();
			// テキストを1文字ずつ判別するカウンター
			int cnt = 0;
			// Each line holds four integers separated by spaces: head number, body number, body
			// model number and accessory number. cnt indexes the field and resets at each newline.
			for(int i = 0; i < allText.Length;i++){
				char c = allText[i];
				if (c == '\r')
					continue;

				// スペース、改行で単語を区切る
				if(c == ' ' || c == '\n'){
					switch(cnt){
						// 頭の情報を格納
						case 0:
							hb.m_headNum = int.Parse(str);
							str = null;
							break;
						// 体の情報を格納
						case 1:
							hb.m_bodyNum = int.Parse(str);
							str = null;
							break;
						case 2:
							hb.m_bodyModelNum = int.Parse(str);
							str = null;
							break;
						case 3:
							hb.m_acNum = int.Parse(str);
							// A new object is stored per line because hb is reused.
							HeadBodyData tmpH = new HeadBodyData(hb.m_headNum, hb.m_bodyNum, hb.m_bodyModelNum, hb.m_acNum);
							m_headBodyList.Add(tmpH);
							str = null;
							break;
					}
					if(c == ' ')
					{
						cnt++;
					}
					else{
						cnt = 0;
					}
				}
				else{
					str = str + c;
				}
			}
		}
}

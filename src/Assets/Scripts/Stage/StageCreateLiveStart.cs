/*
 * Builds the stage for the chosen stage and song numbers. Start formats both as three-digit
 * strings, then calls LightCreate and BaseCreate. Each method instantiates a prefab under this
 * object and walks its direct children. It picks one of three shared materials by a substring of
 * each child's name, then reloads the child's texture from Stage/Textures using the material name
 * the prefab gave it. Only the light prefab is tagged "stage_light", which is how
 * StageControlLiveStart finds it.
 */
using UnityEngine;

public class StageCreateLiveStart : MonoBehaviour
{
    public Color m_baseDiffuseColor;

    public Color m_baseAmbientColor;

    public int m_songNo;

    public int m_stageNo;
	
	private string m_songNoStr;

    private string m_stageNoStr;

	// Use this for initialization
	void Start ()
    {
        m_stageNoStr = string.Format ("{0:000}", m_stageNo);

		m_songNoStr = string.Format ("{0:000}", m_songNo);

		LightCreate ();
		BaseCreate ();
	}

	void BaseCreate(){
        GameObject FbxObject;

        //通常動作用のシェーダーを初期化
        Material testShader = (Material)Resources.Load("Materials/TestShaderMaterial");
        Material addShader = (Material)Resources.Load("Materials/AddShaderMaterial");
        Material notAnbientMaterial = (Material)Resources.Load("Materials/NotAnbientmaterial");

        // Stage 1 gives "Stage/Prefabs/Stage001/stag001_base".
        string pass = "Stage/Prefabs/Stage" + m_stageNoStr + "/stag" + m_stageNoStr + "_base";

		FbxObject = (GameObject)Instantiate (Resources.Load (pass));

		//制作したモデルを現在のオブジェクトの位置に合わせる
		FbxObject.transform.parent = transform;

        // Iterating a Transform visits only its direct children. Each one must have a renderer,
        // because its material is read first.
        foreach (Transform child in FbxObject.transform)
        {
            // The prefab's material name is read before the material is replaced, because it names
            // the texture to load.
            string param = child.gameObject.renderer.material.name;

            // The checks run in order, so a name containing both "Lambert" and "Addition" gets the
            // Lambert material. Only Lambert children receive the base colors, and a child
            // matching none keeps its material and texture.
            if (0 <= child.gameObject.name.IndexOf("Lambert"))
            {
                child.renderer.material = testShader;

                child.renderer.material.SetColor ("_DiffuseColor", m_baseDiffuseColor);

                child.renderer.material.SetColor ("_AmbientColor", m_baseAmbientColor);

            }
            else if (0 <= child.gameObject.name.IndexOf("Addition"))
            {
                child.renderer.material = addShader;
            }
            else if (0 <= child.gameObject.name.IndexOf("Constant"))
            {
                child.renderer.material = notAnbientMaterial;
            }
            else
            {
                continue;
            }

            pass = "Stage/Textures/" + param;

            // In Unity, reading renderer.material returns an instance whose name ends in "
            // (Instance)"; stripping that suffix leaves the texture asset name.
            pass = pass.Replace(" (Instance)", string.Empty);

            child.renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(pass));
        }
	}
	
	void LightCreate(){
		GameObject FbxObject;
		
		//通常動作用のシェーダーを初期化
		Material testShader					= (Material)Resources.Load("Materials/TestShaderMaterial");
		Material addShader					= (Material)Resources.Load("Materials/AddShaderMaterial");
		Material notAnbientMaterial			= (Material)Resources.Load("Materials/NotAnbientmaterial");

		// The light prefab also depends on the song: stage 1 and song 2 give
		// "Stage/Prefabs/Stage001/stag001_light_002".
		string pass = "Stage/Prefabs/Stage" + m_stageNoStr + "/stag" + m_stageNoStr + "_light_" + m_songNoStr;
		
		FbxObject = (GameObject)Instantiate (Resources.Load (pass));
		
		//制作したモデルを現在のオブジェクトの位置に合わせる
		FbxObject.transform.parent = transform;

        // Only the root is tagged, and StageControlLiveStart drives the Animation on this root.
        FbxObject.tag = "stage_light";

        // Uses the same material rules as BaseCreate, with the texture load done inside each
        // matching branch.
        foreach (Transform child in FbxObject.transform)
        {
            string param = child.gameObject.renderer.material.name;

            if (0 <= child.gameObject.name.IndexOf("Lambert"))
            {
                child.renderer.material = testShader;
                
                child.renderer.material.SetColor("_DiffuseColor", m_baseDiffuseColor);
                
                child.renderer.material.SetColor("_AmbientColor", m_baseAmbientColor);

                //ライトのテクスチャーを初期化
                pass = "Stage/Textures/" + param;

                pass = pass.Replace(" (Instance)", string.Empty);

                child.renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(pass));
            }
            else if (0 <= child.gameObject.name.IndexOf("Addition"))
            {
                child.renderer.material = addShader;

                //ライトのテクスチャーを初期化
                pass = "Stage/Textures/" + param;

                pass = pass.Replace(" (Instance)", string.Empty);

                child.renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(pass));
            }
            else if (0 <= child.gameObject.name.IndexOf("Constant"))
            {
                child.renderer.material = notAnbientMaterial;

                //ライトのテクスチャーを初期化
                pass = "Stage/Textures/" + param;

                pass = pass.Replace(" (Instance)", string.Empty);

                child.renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(pass));
            }
            else
            {
                continue;
            }
        }
	}
}

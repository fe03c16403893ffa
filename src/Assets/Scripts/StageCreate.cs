/*
 * Builds the stage from the downloaded models. Awake instantiates the optional light model, then
 * the base model, as children of this object. For each child it swaps the material according to
 * its name while keeping its texture. LightCreate must run before BaseCreate, because it sets
 * g_stageLightObjectCheck, which BaseCreate reads to choose the lit or ambient material for
 * Lambert parts.
 */
using UnityEngine;

public class StageCreate : MonoBehaviour
{
    public Color m_baseDiffuseColor;
    public Color m_baseAmbientColor;

    public int m_songNo;
    public int m_stageNo;

    public static bool g_stageLightObjectCheck;

	void Awake ()
    {
        m_stageNo = GameStateManager.g_LiveData.Difficulty;
        m_songNo = GameStateManager.g_LiveData.SongNo;

        LightCreate();
        
        BaseCreate();

        // Both downloaded references are cleared only after LightCreate and BaseCreate have
        // instantiated them, which is why these lines come last in Awake.
        LiveAssetDownLoad.g_liveModelData.stageObject = null;
        LiveAssetDownLoad.g_liveModelData.stageLightObject = null;
    }

    void BaseCreate()
    {
        Material diffuseMat = (Material)Resources.Load("Materials/CutoutDiffuse");
        Material addMat = (Material)Resources.Load("Materials/AddShaderMaterial");
        Material showMat = (Material)Resources.Load("Materials/UnlitPremultiplisdColored");
        Material ambientMat = (Material)Resources.Load("Materials/UnliteCutout");

        GameObject stagePrefab;

        Texture tmptexture = null;

        stagePrefab = (GameObject)Instantiate(LiveAssetDownLoad.g_liveModelData.stageObject);

        stagePrefab.transform.parent = transform;
        foreach (Transform t in stagePrefab.transform)
        {
            // The child's texture is read before its material is replaced and is reassigned
            // afterwards, so the new shader draws the same image.
            tmptexture = t.gameObject.renderer.material.mainTexture;

            // Parts are matched by substring. "Lambert" parts get m_baseDiffuseColor through
            // _MainColor, "Addition" parts get the additive material, and "Constant" parts get the
            // unlit one. Children matching none of these keep their material.
            if (0 <= t.gameObject.name.IndexOf("Lambert"))
            {
                if (g_stageLightObjectCheck)
                {
                    t.renderer.material = diffuseMat;
                }
                else
                {
                    t.renderer.material = ambientMat;
                }
                t.renderer.material.SetColor("_MainColor", m_baseDiffuseColor);
            }
            else if (0 <= t.gameObject.name.IndexOf("Addition"))
            {
                t.renderer.material = addMat;
            }
            else if (0 <= t.gameObject.name.IndexOf("Constant"))
            {
                t.renderer.material = showMat;
            }
            else
            {
                continue;
            }

            t.renderer.material.mainTexture = tmptexture;
        }
    }

    void LightCreate()
    {
        Material diffuseMat = (Material)Resources.Load("Materials/TestShaderMaterial");
        Material addMat = (Material)Resources.Load("Materials/AddShaderMaterial");
        Material showMat = (Material)Resources.Load("Materials/NotAnbientmaterial");
        GameObject stagePrefab;

        Texture tmptexture = null;

        // Without a downloaded light model nothing is built here, and the cleared flag makes
        // BaseCreate give Lambert parts the material loaded as ambientMat.
        if (LiveAssetDownLoad.g_liveModelData.stageLightObject == null)
        {
            g_stageLightObjectCheck = false;
            return;
        }

        g_stageLightObjectCheck = true;

        stagePrefab = (GameObject)Instantiate(LiveAssetDownLoad.g_liveModelData.stageLightObject);
        stagePrefab.transform.parent = transform;
        stagePrefab.tag = "stage_light";

        foreach (Transform t in stagePrefab.transform)
        {
            tmptexture = t.gameObject.renderer.material.mainTexture;

            if (0 <= t.gameObject.name.IndexOf("Lambert"))
            {
                // Lambert parts of the light model get both the diffuse and the ambient base
                // colour.
                t.renderer.material = diffuseMat;
                t.renderer.material.SetColor("_DiffuseColor", m_baseDiffuseColor);
                t.renderer.material.SetColor("_AmbientColor", m_baseAmbientColor);
            }
            else if (0 <= t.gameObject.name.IndexOf("Addition"))
            {
                t.renderer.material = addMat;
            }
            else if (0 <= t.gameObject.name.IndexOf("Constant"))
            {
                t.renderer.material = showMat;
            }
            else
            {
                continue;
            }

            t.renderer.material.mainTexture = tmptexture;
        }
    }
}

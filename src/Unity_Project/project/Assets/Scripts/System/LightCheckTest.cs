using UnityEngine;

public class LightCheckTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Queried every frame, so renderers added later are included. Those with a local x scale
		// below 0.2 are hidden, and the rest are shown.
		MeshRenderer[] t_models =  GetComponentsInChildren<MeshRenderer>();

		for(int i = 0;i < t_models.Length;i++){
			if(t_models[i].transform.localScale.x < 0.2f){
				t_models[i].enabled = false;
			}else{
				t_models[i].enabled = true;
			}

		}
	}
}

using UnityEngine;

public class OpUserDelete : MonoBehaviour
{
	private bool isDispDeleteButton = true;
    // Use this for initialization
    void Start()
    {
		// Outside the editor, the object is removed when isDispDeleteButton is false.
		if(!Application.isEditor && !isDispDeleteButton){
			Destroy(gameObject);
		}
    }

    // Update is called once per frame
    void Update()
    {
    }

    void UserDelete()
    {
		// Removes only these four keys. All other PlayerPrefs keys are kept.
		PlayerPrefs.DeleteKey("aolId");
		PlayerPrefs.DeleteKey("JANKEN");
		PlayerPrefs.DeleteKey("N_LESSON");
		PlayerPrefs.DeleteKey("TICKET");
    }
}

/*
 * Holds a public barsize value; Start and LateUpdate do nothing.
 */
using UnityEngine;

public class ScrollSize : MonoBehaviour
{

    public float barsize;

    void Start()
    {
    }
	
	void LateUpdate()
	{

   
	}
	
}

/*
 * MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class TimingSoundControl : MonoBehaviour {

	void Start () {
		
	}

	void Update () {

		}
	}

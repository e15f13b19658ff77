/*
 * Enables the projector only while this renderer is visible, starting disabled.
 */
using UnityEngine;

public class LampCull : MonoBehaviour {

	public Projector light;

	// Use this for initialization
	void Start () {
		light.enabled = false;
	} 
	
	void OnBecameInvisible () {

		light.enabled = false;
	}

	void OnBecameVisible () {

		light.enabled = true;
	}
}

using UnityEngine;

/// <summary>
/// Holds references only; this has no behaviour yet.
/// </summary>
public class LoadingAnimate : MonoBehaviour {
	public Loading loading;
	public RectTransform car;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

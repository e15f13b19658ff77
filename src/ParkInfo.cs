using UnityEngine;
using UnityEngine.UI;

public class ParkInfo : MonoBehaviour {

	public Image bar;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// t is 0 to 1 and fills the bar in that proportion.
	/// </summary>
	public void SetBar (float t) {
		bar.fillAmount = t;
	}
}

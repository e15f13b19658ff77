using UnityEngine;
using DG.Tweening;

public class LightChange : MonoBehaviour {
	private Light slight;

	// Use this for initialization
	void Start () {
		slight = GetComponent<Light>();
		// Red, green, then blue over 1.5 s, and then back in reverse, forever.
		Sequence s = DOTween.Sequence();
		s.Append(slight.DOColor(Color.red,0.5f)); 
		s.Append(slight.DOColor(Color.green,0.5f));
		s.Append(slight.DOColor(Color.blue,0.5f));
		s.SetLoops(-1, LoopType.Yoyo);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

using UnityEngine;
using DG.Tweening;

public class Pai : MonoBehaviour {
	/// <summary>
	/// Being static, this applies to every Pai at once.
	/// </summary>
	static bool show = true;
	public Material mat;
	// Use this for initialization
	void Start () {

		mat = GetComponent<Renderer>().material;
		// The material pulses to half brightness and back every 0.8 s without stopping.
		mat.DOColor(Color.white * 0.5f ,0.8F).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
		void OnDrawGizmos()
		{
				if(show)
				{
				Gizmos.color = Color.yellow;
				Gizmos.DrawSphere(transform.position,5);
				}
		}
}

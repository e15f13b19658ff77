using UnityEngine;

public class LoadAD : MonoBehaviour {

	public string[] loadAdSceneNames;
		// Use this for initialization
	void Start () {
		Invoke ("LoadAd",0.5F);

	}

		/// <summary>
		/// Matches the scene we came from against the list; a match shows an interstitial ad.
		/// </summary>
		void LoadAd()
	{
		for (int i = 0; i < loadAdSceneNames.Length; i++) 
		{
			if(ChangeScene.lastSceneName == loadAdSceneNames[i])
			{
				Loading.ShowInterstitialAds();
			}
		}
	}

}

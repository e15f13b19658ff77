using UnityEngine;
using System.Collections.Generic;

using GameDataEditor.Demo;
using GameDataEditor;

public class Main : MonoBehaviour
{
		public int nowCoins;
		public int nowLevel = 1;
		public GDEUserDataData data ;
		static private Main mainSington;
		void Awake()
		{
				GDEDataManager.Init( "gde_data" );
		}

		public Dictionary<string,object> GetGameDate()
		{
				return GDEDataManager.DataDictionary;
		}
		
		public List<string> GetKeysBySchema(string schemaName)
		{
				List<string> keys;
				GDEDataManager.GetAllDataKeysBySchema(schemaName , out keys);

				return keys;

		}
		
		public GDELevelDataData GetNowLevelData( int levelIndex)
		{
				GDELevelDataData nowLevelData ;
				GetGameDate().TryGetCustom("level"+levelIndex, out nowLevelData);
				return nowLevelData;
		}
		
		
		public GDEUserDataData GetUserData()
		{
				GetGameDate().TryGetCustom("UserData", out data);
				
				return data;
		}
		
		[ContextMenu("SaveUserData")]
		public void SaveUserData()
		{
				data.money = data.money;
				data.nowlevel = data.nowlevel;
				data.nowcar = data.nowcar;
				data.nowScene =data. nowScene;
		}
	
	// Update is called once per frame
	void Update () {
				#if UNITY_ANDROID
				if(Input.GetKeyDown(KeyCode.Escape) )
				{
						if(Application.loadedLevelName =="Loading" || Application.loadedLevelName =="ingame")
								return;

						if( GameObject.Find("ExitGame") == null){
								//广告
								SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);

								((GameObject.Instantiate(Resources.Load("ExitGame")) as GameObject)).name = "ExitGame";


						}

				}
				#endif
	}
	
	public static Main Sington()
	{
		if (mainSington == null) {
			GameObject obj = new GameObject ();
			obj.name = "Main";
				DontDestroyOnLoad(obj);
			mainSington = obj.AddComponent<Main> ();
			return mainSington;
		} else {
			return mainSington;
		
		}
	}


}

/*
 * Loads the scene named by initCitySceneName additively the first time any instance starts. A
 * static flag shared by every instance keeps later instances from loading it again.
 */
using UnityEngine;

//***********************************************************
//城市初始化场景检测脚本(可以从此脚本开始)
//***********************************************************
public class CitySceneCheck : MonoBehaviour {
	//[初始化参数]
	public string initCitySceneName = "InitCity";

	//构造方法
	public CitySceneCheck() {

	}
	

	//*******************
	//[私有静态字段]
	//*******************
	static bool hasInitScene = false;

	//*******************
	//[内部方法]
	//*******************
	//Start方法
	void Start () {
		//初始场景只能加载一次(全局)
		if (!hasInitScene) {
			// The flag is set before the load call, so an instance that starts later skips the
			// load.
			hasInitScene = true;
			Application.LoadLevelAdditive(initCitySceneName);
		}
	}
    //Update方法
	void Update () {

	}
}

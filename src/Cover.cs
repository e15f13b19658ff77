/*
 * Runs the title screen. It plays the cover tween, shows the stored audio volumes in the music and
 * sound toggles, and saves each toggle change as volume 1 or 0. It also opens and closes the
 * settings panel and routes to Help or the Garage.
 */
using UnityEngine;
using UnityEngine.UI;


public class Cover : MonoBehaviour 
{
	public Toggle music;
	public Toggle sound;
	bool isSettingOpen;
	void Start () 
	{
		UITween.ShowTween("Cover");


        // A toggle is switched off only when the stored volume is exactly zero; any other value
        // leaves it as set in the scene.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
        }

        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
	}
	


	public void OnSound(bool ison)
	{
        if (ison)
        {
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0.0f;
        }
	}

	public void OnMusic(bool ison)
	{

        if (ison)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
        	PersistentAudioSettings.MusicVolume = 0;
        }
	}


	public void OnSetting()
	{
		if(!isSettingOpen)
		{
			isSettingOpen = true;
			UITween.ShowTween("Setting");
		}
		else 
		{
			isSettingOpen = false;
			UITween.HideTween("Setting");
		}
	}

	public void OnCloseSetting()
	{
		UITween.HideTween("Setting");
		isSettingOpen = false;
	}

	public void OnHelp ()
	{	
		ChangeScene.StartChange("Help",2);
	}

	public void OnPlayer()
	{
		// When the check returns -1 the player is sent to Help instead of the Garage.
		if(CtrlChoose.GetButtonType(-1)==-1)
		{
			OnHelp();
			return;
		}

		Loading.LoadScene("Garage","Loading",false);
	}
}

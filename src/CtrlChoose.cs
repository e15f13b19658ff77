using UnityEngine;

/// <summary>
/// The control type the player chose in Help, kept in PlayerPrefs under "ButtonType".
/// </summary>
public class CtrlChoose : MonoBehaviour
{
    public static int GetButtonType(int defaultType)
    {
        return PlayerPrefs.GetInt("ButtonType", defaultType);
    }

    public void OnChoose(int type)
    {
        PlayerPrefs.SetInt("ButtonType", type);
        PlayerPrefs.Save();
    }
}

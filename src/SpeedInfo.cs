using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's speed: its Text shows the motorcycle's speed in km/h.
/// </summary>
public class SpeedInfo : MonoBehaviour
{
    public void SetSpeed(float speed)
    {
        GetComponent<Text>().text = ((int)speed).ToString();
    }
}

/*
 * Plays the Help tween each time it is enabled; Back returns to Cover.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour
{

    void OnEnable()
    {
        UITween.ShowTween("Help");
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2);
    }
}

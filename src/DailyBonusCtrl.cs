using UnityEngine;

public class DailyBonusCtrl : MonoBehaviour
{
    public static bool IsGot()
    {
        return false;
    }
}

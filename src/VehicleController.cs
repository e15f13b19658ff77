using UnityEngine;

public class VehicleController : MonoBehaviour
{
    public bool isCanUse;
}

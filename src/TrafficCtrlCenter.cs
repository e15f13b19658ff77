using UnityEngine;

public class TrafficCtrlCenter : MonoBehaviour
{
    public Transform playerTarget;
}

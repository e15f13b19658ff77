/*
 * An empty marker component: LevelCreator places parking areas from its transform.
 */
using UnityEngine;

public class MotorMissionPoint : MonoBehaviour
{
}

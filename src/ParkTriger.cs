using UnityEngine;

public class ParkTriger : MonoBehaviour
{
    public int hitCount;
    public Transform target;

    // Counts the motorcycle's solid colliders inside and keeps the last one come in.
    void OnTriggerEnter(Collider other)
    {
        if (IsMotor(other))
        {
            hitCount++;
            target = other.transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (IsMotor(other))
        {
            hitCount--;
        }
    }

    bool IsMotor(Collider other)
    {
        return !other.isTrigger && other.transform.root.tag == "Player";
    }
}

using UnityEngine;

public class VehicleController : MonoBehaviour
{
    public bool isCanUse;

    // The rider's axes drive the vehicle only while it is in use.
    void Update()
    {
        if (isCanUse)
        {
            transform.Rotate(0, Input.GetAxis("Horizontal") * 60 * Time.deltaTime, 0);
            transform.Translate(0, 0, Input.GetAxis("Vertical") * 10 * Time.deltaTime);
        }
    }
}

// Stand-in for the motorcycle controller asset (outside code): a plain rider model. While canControl it takes the
// rider's Horizontal and Vertical axes; control off drops them and brakes, till the game's own UpdateInputs. It drives
// the motorcycle through its Rigidbody's velocity and heading; with no throttle it rolls out to rest.
using UnityEngine;

public class RMCRealisticMotorcycleController : MonoBehaviour
{
    bool control = true;
    public bool canControl { get => control; set { if (!value) UpdateInputs(0, 0, true); control = value; } }
    public bool controlByOther;
    public float maxSpeed = 120;
    public float acceleration = 8;
    public float brakeForce = 15;
    public float steerSpeed = 90;
    const float rollOut = 2;
    float steerInput, throttleInput;
    bool brakeInput;

    public Rigidbody GetRigid => GetComponent<Rigidbody>();
    /// <summary>Speed in km/h.</summary>
    public float Speed => GetRigid.velocity.magnitude * 3.6f;

    public void UpdateInputs(float steer, float throttle, bool brake)
    {
        steerInput = steer;
        throttleInput = throttle;
        brakeInput = brake;
    }

    void FixedUpdate()
    {
        if (canControl) UpdateInputs(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), false);
        Rigidbody rigid = GetRigid;
        if (rigid.isKinematic) return;
        float v = Vector3.Dot(rigid.velocity, transform.forward);
        if (brakeInput) v = Mathf.MoveTowards(v, 0, brakeForce * Time.deltaTime);
        else if (throttleInput == 0) v = Mathf.MoveTowards(v, 0, rollOut * Time.deltaTime);
        else v = Mathf.Clamp(v + throttleInput * acceleration * Time.deltaTime, -maxSpeed / 7.2f, maxSpeed / 3.6f);
        if (Mathf.Abs(v) > 0.1f) transform.Rotate(0, steerInput * steerSpeed * Time.deltaTime * Mathf.Sign(v), 0, Space.World);
        rigid.velocity = transform.forward * v;
    }
}

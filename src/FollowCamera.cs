/*
 * Places the camera behind a target every LateUpdate, either as a smoothed chase view or at one of
 * several fixed viewpoints. Start caches the target's Transform and Rigidbody, and LateUpdate
 * needs both. It also widens the field of view with the target's speed. Switch chooses the mode: 0
 * is the chase view, and 1..N copies cameraSwitchView[Switch - 1]. ChangeCameraAngle swaps the
 * chase presets, and AdjustLineOfSight pulls the camera in when something on the mask blocks the
 * view.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public GameObject Target;
    private Transform target;

    public float smooth = 0.3f;
    public float distance = 5.0f;
    public float height = 1.0f;
    public float Angle = 20;
    public LayerMask lineOfSightMask = 0;
    public Transform[] cameraSwitchView;

    float yVelocity = 0.0f;
    float xVelocity = 0.0f;
    /// <summary>
    /// 0 means the chase view. Values 1..cameraSwitchView.Length are fixed views, offset by one.
    /// </summary>
    int Switch = 0;

    Rigidbody rb;
    double Speed;


    void Start()
    {
        target = Target.GetComponent<Transform>();
        rb = Target.GetComponent<Rigidbody>();
    }

    public void ChangeCameraAngle(bool closeView)
    {
        if (closeView)
        {
            distance = 15.0f;
            height = 6.20f;
            Angle = 37.20f;
        }
        else
        {
            distance = 34.06f;
            height = 2.6f;
            Angle = 35.65f;          


        }

    }

    void LateUpdate()
    {
        Speed = System.Math.Round(rb.velocity.magnitude, 0);
        // Speed is rounded to whole units and then divided by ten, so 150 gives 75 degrees, and
        // 400 gives 100, which is clamped to 90.
        GetComponent<Camera>().fieldOfView = Mathf.Clamp(((float)Speed / 10.0f) + 60.0f, 60.0f, 90);

        if (Switch == 0)
        {
            float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
            transform.eulerAngles = new Vector3(Angle, yAngle, 0);


            // This is the camera's backward vector after the pitch and smoothed yaw are applied.
            // The camera sits that far back from a pivot raised height above the target.
            Vector3 direction = (transform.rotation * -Vector3.forward);
            float adjustDistance = AdjustLineOfSight(target.position + new Vector3(0, height, 0), direction);
            transform.position = target.position + new Vector3(0, height, 0) + direction * adjustDistance;
        }
        else
        {
            transform.position = cameraSwitchView[Switch - 1].position;
            transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch - 1].rotation, Time.deltaTime * 5.0f);
        }

    }

    public void CameraSwitch()
    {
        // With two views, repeated calls give 0, 1, 2, 0, so the chase view is always part of the
        // cycle.
        Switch += 1;
        if (Switch > cameraSwitchView.Length)
        {
            Switch = 0;
        }

    }

    /// <summary>
    /// Casts from the raised pivot along the backward direction. If the mask hits something within
    /// distance, the camera stops at the hit point; otherwise it uses the full distance.
    /// </summary>
    float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit;

        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
        {
            return hit.distance;
        }
        return distance;
    }
}

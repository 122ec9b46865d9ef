using UnityEngine;

public class follow_new : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;
    public float height = 3.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public int local_var_test;

    public static Vector3 old_rot;

    void Start()
    {

        local_var_test = 0;
    }

    /// <summary>
    /// Runs after every Update, so the target has already moved this frame.
    /// </summary>
    void LateUpdate()
    {
        // With no target, the camera stays where it is.
        if (!target)
        {
            return;
        }
        // Calculate the current rotation angles

        float wantedRotationAngle = target.eulerAngles.y;

        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;



        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis

        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);


        // Damp the height

        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);



        // Convert the angle into a rotation

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);



        // Set the position of the camera on the x-z plane to:

        // distance meters behind the target

        Vector3 pos = target.position;
        pos = target.position;
        // Sets the camera distance units behind the target along the damped yaw only, ignoring the
        // target's pitch and roll.
        pos -= currentRotation * Vector3.forward * distance;

        Vector3 Trans = pos;
        Trans.y = currentHeight;
        transform.position = Vector3.Lerp(transform.position, Trans, Time.time);
        // Always look at the target
        transform.LookAt(target);
    }
}

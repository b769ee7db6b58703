/*
 * Each LateUpdate eases the camera's y toward a point four units above the target, keeps x and z,
 * and closes the fraction smoothSpeed of the remaining gap.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float smoothSpeed;

    private Vector3 targetPosition;

    private void Start()
    {
    }

    void LateUpdate()
    {
        if (target != null && transform.position != target.position)
        {
            targetPosition = new Vector3(transform.position.x, (target.position.y + 4), transform.position.z);
            // Example: with smoothSpeed 0.1, camera y 0 and target y 6, the aim is y 10 and the
            // camera moves to y 1 this frame.
            transform.position = Vector3.Lerp(this.transform.position, targetPosition, smoothSpeed);
        }
    }
}

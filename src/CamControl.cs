/*
 * Each frame, places the camera behind the target at the current zoom distance, at height units
 * above it, and looks at that point. CamZoom cycles the distance, and RotateOption lets Update
 * advance the orbit angle; turning rotation off keeps the angle reached.
 */
using UnityEngine;

// The viewer camera: sits at its zoom distance from the target, orbiting it when rotation is on.
public class CamControl : MonoBehaviour
{
    public Transform target;
    [SerializeField]
    float[] zoomDistance = { 4f, 2.5f, 1.5f };
    [SerializeField]
    float height = 1f;
    [SerializeField]
    float rotateSpeed = 30f;
    int zoomIdx;
    bool rotate;
    float orbitAngle;

    public void CamZoom()
    {
        // The index runs 0, 1, 2, 0, giving distances of 4, 2.5, 1.5 and then 4 again.
        zoomIdx++;
        if (zoomIdx == zoomDistance.Length)
        {
            zoomIdx = 0;
        }
    }

    public void RotateOption(bool isOn)
    {
        rotate = isOn;
    }

    void Update()
    {
        if (rotate)
        {
            orbitAngle += rotateSpeed * Time.deltaTime;
        }
        Vector3 lookPoint = target.position + Vector3.up * height;
        // For example, at angle 0 and distance 4, the camera sits at lookPoint + (0, 0, −4).
        transform.position = lookPoint + Quaternion.Euler(0, orbitAngle, 0) * new Vector3(0, 0, -zoomDistance[zoomIdx]);
        transform.LookAt(lookPoint, Vector3.up);
    }
}

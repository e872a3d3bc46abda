/*
 * Spawns numObjects copies of prefab on a circle of radius 1 in the XZ plane, with copy i at
 * i*angle degrees. The defaults cover 0 to 220 degrees, not a full circle.
 */
using UnityEngine;
public class NewBehaviourScript : MonoBehaviour
{

    public GameObject prefab;
    public int numObjects = 12;
    public int angle = 20;

    void Start()
    {
        Vector3 center = transform.position;
        for (int i = 0; i < numObjects; i++)
        {
            Vector3 spawnPos = PointOnCircle(center, 1, i * angle);
            Instantiate(prefab, spawnPos, Quaternion.identity);
        }
    }

    Vector3 PointOnCircle(Vector3 center, float radius, int a)
    {
        // angle in degrees
        Debug.Log(a);
        Vector3 pos;
        // Sine drives x and cosine drives z, so 0 degrees lands on +z.
        pos.x = center.x + radius * Mathf.Sin(a * Mathf.Deg2Rad);
        pos.y = center.y;
        pos.z = center.z + radius * Mathf.Cos(a * Mathf.Deg2Rad);
        return pos;
    }
}

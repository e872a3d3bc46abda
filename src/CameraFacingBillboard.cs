/*
 * After a one-second wait it takes the main camera, then each frame turns this object to match the
 * camera's forward and up directions, so it stays parallel to the view.
 */
using UnityEngine;
using System.Collections;

public class CameraFacingBillboard : MonoBehaviour
{
    public Camera m_Camera;
    bool delay;
    void Start()
    {
        StartCoroutine(delayStart());
    }

    void Update()
    {

        if (!delay)
        {
            return;
        }
        if (m_Camera == null)
        {

            return;
        }
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
        
    }
   
   IEnumerator delayStart ()
    {
        yield return new WaitForSeconds(1);
        m_Camera = Camera.main;
        delay = true;
    }

}

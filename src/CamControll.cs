/*
 * Cycles through a set of camera objects on a UI press, keeping only the current one's Camera and
 * AudioListener enabled, and has an orbit script ignore touch between the press and release
 * events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Cameras;

public class CamControll : MonoBehaviour {

    [SerializeField]
    GameObject[] allCam;
    int currentCamera;
    [SerializeField]
    SmoothCameraOrbit sco;
    [SerializeField]
    Transform[] camPostion;
    bool positionSetteld;

    // Use this for initialization
    void Start () {
	
	}
	
	public void changeCamera (BaseEventData bed){
        if (bed.selectedObject.name == "cam" )
        {
            // Wraps around, e.g. with three cameras index 2 becomes 0.
            currentCamera++;
            currentCamera %= allCam.Length;

            for (int i = 0; i < allCam.Length; i++)
            {
                if (currentCamera == i)
                {
                    allCam[i].GetComponent<AudioListener>().enabled = true;
                    allCam[i].GetComponent<Camera>().enabled = true;
                }
                else
                {
                    allCam[i].GetComponent<AudioListener>().enabled = false;
                    allCam[i].GetComponent<Camera>().enabled = false;
                }
            }
            // Only the first time the third camera becomes current, it is moved to a preset
            // position chosen by the car number, car 1 using camPostion[0].
            if (!positionSetteld && currentCamera == 2)
            {
                positionSetteld = true;
                allCam[currentCamera].transform.localPosition = camPostion[GetComponent<GamePlay>().CarNumber - 1].transform.localPosition;
            }
        }
        sco.ignoretouch = true;
      
    }

    public void changeCameraUp(BaseEventData bed)
    {
        sco.ignoretouch = false;
    }
}

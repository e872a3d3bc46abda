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
            currentCamera++;
            currentCamera %= allCam.Length;

            for (int i = 0; i < allCam.Length; i++)
            {
                if (currentCamera == i)
                {
                    Camera c = allCam[i].GetComponent<Camera>();
                    bool tf1 = true;
                    allCam[i].GetComponent<AudioListener>().enabled = tf1;
                    c.enabled = tf1;
                }
                else
                {
                    Camera c1 = allCam[i].GetComponent<Camera>();
                    bool tf = false;
                    allCam[i].GetComponent<AudioListener>().enabled = tf;
                    c1.enabled = tf;
                }
            }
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

// Stand-in of the Standard Assets vehicle and camera scripts: only the members the game calls.
// No driving physics: the host moves the car.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float m_FullTorqueOverAllWheels = 2000f;
        public float m_ReverseTorque = 500f;
        public float m_Topspeed = 150f;
        public float m_SteerHelper = 0.6f;
    }

    public class CarAudio : MonoBehaviour { }

    public class CarUserControl : MonoBehaviour { }
}

namespace UnityStandardAssets.Cameras
{
    public class SmoothCameraOrbit : MonoBehaviour
    {
        public bool ignoretouch;
    }
}

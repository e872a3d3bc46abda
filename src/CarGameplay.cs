/*
 * Scales the car's CarController torque, top speed and steer help from upgrade levels saved in
 * PlayerPrefs, then reports play events to the scene's GamePlay: rolling past 80 degrees fails the
 * level, pickups add coins, time or life, gates open and close, checkpoints are stored and hits
 * play sound, effect and vibration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Vehicles.Car;

public class CarGameplay : MonoBehaviour
{
    GamePlay player_State;

    bool carDown;
    bool gamestart;
    int currentPlayer;
    float acceleration;
    float topSpeed;
    float handling;
    float fuelConsumption;
    float accelerationUpdate;
    float topSpeedUpdate;
    float handlingUpdate;
    float fuelConsumptionUpdate;
    CarController carcontroller;
    /// <summary>
    /// Holds the controller's torque, top speed and steer help as read in Start, before they are
    /// scaled; the fourth entry is left at 1.
    /// </summary>
    float[] carPerformanceMax= new float[]{1,1,1,1};
    float timeBetweenCollision = 1f;
    float timestamp;


    void Start() {
        carcontroller = GetComponent<CarController>();
        gamestart = false;
        player_State = (GamePlay)FindObjectOfType(typeof(GamePlay));
        StartCoroutine(delayStart());
        currentPlayer = PlayerPrefs.GetInt("car"); 
        carPerformanceMax[0] = carcontroller.m_FullTorqueOverAllWheels;
        carPerformanceMax[1] = carcontroller.m_Topspeed;
        carPerformanceMax[2] = carcontroller.m_SteerHelper;
        for (int i = 1; i <= 4; i++)
        {
            for (int j = 1; j <= 4; j++)
            {
                // Keys have the form savedCar_shope_category_item for categories 1 to 4 and items
                // 1 to 4; the four values of each category are summed, and a missing key reads as
                // 0.
                if (PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j) >= -1)
                {
                    if (i == 1)
                        acceleration += PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j);
                    if (i == 2)
                        topSpeed += PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j);
                    // Handling is summed straight into handlingUpdate, which is then overwritten
                    // with its scaled value below.
                    if (i == 3)
                        handlingUpdate += PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j);
                    if (i == 4)
                    {
                        fuelConsumption += PlayerPrefs.GetInt(currentPlayer + "_shope_" + i + "_" + j);
                        Debug.Log(fuelConsumption);
                    }
                }
            }
        }







        float newMin = 0;
        float newMax = 5;

        // Each sum is divided by 5 and raised to at least 0.1, so a sum of 3 gives 0.6 and a sum
        // of 0 gives 0.1.
        accelerationUpdate = ((acceleration - newMin) / (newMax - newMin)) > 0.1f? (acceleration - newMin) / (newMax - newMin) :0.1f;
        topSpeedUpdate = ((topSpeed - newMin) / (newMax - newMin)) > 0.1f ? (topSpeed - newMin) / (newMax - newMin) : 0.1f;
        handlingUpdate = ((handlingUpdate - newMin) / (newMax - newMin)) > 0.1f ? (handlingUpdate - newMin) / (newMax - newMin) : 0.1f;
        fuelConsumptionUpdate = ((fuelConsumption - newMin) / (newMax - newMin)) > 0.1f ? (fuelConsumption - newMin) / (newMax - newMin) : 0.1f;
     
        Debug.Log(carcontroller.m_SteerHelper);
        // Half of each base value is kept and the other half scaled, e.g. torque 2500 with factor
        // 0.6 becomes 1250 + 750 = 2000; factor 1 keeps the base and factor 0.1 leaves 55 percent.
        carcontroller.m_FullTorqueOverAllWheels = (carcontroller.m_FullTorqueOverAllWheels/2) + (carcontroller.m_FullTorqueOverAllWheels / 2) * accelerationUpdate;
        carcontroller.m_ReverseTorque = (carcontroller.m_ReverseTorque  / 2) + (carcontroller.m_ReverseTorque / 2) * accelerationUpdate;
        carcontroller.m_Topspeed = (carcontroller.m_Topspeed / 2) + (carcontroller.m_Topspeed / 2) * topSpeedUpdate;
        carcontroller.m_SteerHelper = (carcontroller.m_SteerHelper / 2)  + (carcontroller.m_SteerHelper  / 2) * handlingUpdate;
        Debug.Log(carcontroller.m_FullTorqueOverAllWheels + " " + accelerationUpdate);
        
    }

    void Update() {

            if (this.transform.eulerAngles.z < -80)
            {
                Debug.Log(this.transform.eulerAngles.z + " --");
            }
        

        // Euler z lies between 0 and 360, so 80 to 280 means rolled more than 80 degrees either
        // way; carDown makes levelFailed fire only once.
        if (this.transform.eulerAngles.z > 80 ) {
            if (this.transform.eulerAngles.z < 280 && !carDown) {
                Debug.Log(this.transform.eulerAngles.z + " ++");
                carDown = true;
                player_State.levelFailed();      
            }
        }
    }
    
      void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.tag == "coin" || collider.gameObject.tag == "timer" || collider.gameObject.tag == "health")  
        {
            // Disabling the sphere collider stops the same pickup counting twice during the two
            // seconds before its parent is destroyed.
            collider.gameObject.GetComponent<SphereCollider>().enabled = false;
            collider.gameObject.transform.parent.GetComponentInChildren<Animator>().SetBool("jump", true);
            Destroy(collider.gameObject.transform.parent.gameObject, 2f);
            if (collider.gameObject.tag == "coin")
            {
                player_State.coinCollect(10);             
            }
            else if (collider.gameObject.tag == "timer")
            {
                Debug.Log("Timer");
                timer.timeLeft += 10;               
            }
            else
            {
                Debug.Log("Health");
                player_State.life += 10;
                player_State.updateStatus();
            }
        }
        if (collider.gameObject.tag == "Gate") {
            collider.gameObject.GetComponent<movegate>().open = true;
            collider.gameObject.GetComponent<movegate>().GateFunctioning();
        }
        
        // Checkpoints touched in the first second after Start are ignored; later ones store the
        // car's position and rotation in GamePlay.
        if (collider.gameObject.tag == "lastPosition" && gamestart) {
            Debug.Log(collider.gameObject.tag);
            player_State.lastPostionObject = collider.gameObject;
            player_State.newPostion = this.transform.position;
            player_State.newRotaion = this.transform.eulerAngles;
        }
        // A railing gets one Rigidbody on first contact; the null check avoids adding a second.
        if (collider.gameObject.tag == "railing" && collider.gameObject.GetComponent<Rigidbody>() == null)
            collider.gameObject.AddComponent<Rigidbody>();
    }

    void OnTriggerExit(Collider collider) {
        if (collider.gameObject.tag == "Gate") {
            collider.gameObject.GetComponent<movegate>().open = false;
            collider.gameObject.GetComponent<movegate>().GateFunctioning();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (GamePlay.GameStart)
        {
            // The timestamp gate counts at most one hit per second, e.g. a hit at 5.2 s blocks
            // further ones until 6.2 s.
            if ((collision.gameObject.tag == "collision" || collision.gameObject.tag == "railing") && Time.time >= timestamp)
            {
                Debug.Log("collision");
                timestamp = Time.time + timeBetweenCollision;
                if (collision.gameObject.tag == "railing")
                    Destroy(collision.gameObject, 3f);
                player_State.gameObject.GetComponent<soundControll>().collisionImpact();
                // The loop breaks after its first contact, so the effect starts once, with
                // strength three times the impact speed (speed 4 gives 12), and only if there is a
                // contact.
                foreach (ContactPoint contact in collision.contacts)
                {
                    StartCoroutine( player_State.collisioneffect(collision.relativeVelocity.magnitude * 3));
                    Handheld.Vibrate();
                    break;
                }
                Handheld.Vibrate();
            }
        }
    }


    public IEnumerator delayStart () {

    
        yield return new WaitForSeconds(1);
        gamestart = true;
    }
}

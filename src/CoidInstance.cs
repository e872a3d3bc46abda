/*
 * Spawns totalCoin copies of coinPrefab on an arc around this object or in a straight row,
 * optionally starting the row's animations one by one before deactivating the spawner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoidInstance : MonoBehaviour {
    public GameObject coinPrefab;
    public int totalCoin;
    public float distance;
    GameObject coinClone;
    GameObject[] coinChilds;
    public bool anim,curve;
    public int angle = 20 ;
    public float radius = 2;
    private int offsetAngle;
    private int currentCoin;
    // Use this for initialization
    void Start () {
        if (curve)
            LoadCoinInCurve();
        else
            LoadCoinStrait();
    }

    IEnumerator animationDelay ()
    {
        yield return new WaitForSeconds(0.2f);
        coinChilds[currentCoin].transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;
        // Each call enables one coin and, if more remain, starts itself again, so n coins take n ×
        // 0.2 seconds.
        currentCoin++;
        if (currentCoin < coinChilds.Length)
            StartCoroutine(animationDelay());
        else
            this.gameObject.SetActive(false);
    }

    void LoadCoinInCurve() {
        Vector3 newCenter = transform.position;
        for ( int i = 0; i < totalCoin; i++) {
            GameObject coinClone ;
            // Coin i sits i*angle degrees around the circle, offset by the spawner's y rotation;
            // with angle 20 the coin at i = 2 is at 40 degrees plus that rotation.
            int angle = i * this.angle + Mathf.FloorToInt( transform.eulerAngles.y);
       
            Vector3 pos = PointOnCircle(newCenter, radius, angle);
            coinClone = Instantiate(coinPrefab, pos, Quaternion.identity);
            coinClone.transform.LookAt(transform);
            coinClone.transform.eulerAngles = new Vector3(coinClone.transform.eulerAngles.x, coinClone.transform.eulerAngles.y +90, coinClone.transform.eulerAngles.z);
            coinClone.transform.parent = transform;
        }
    }

    Vector3 PointOnCircle(Vector3 center, float radius, int a) {
        Vector3 pos ;
        // Sine on x and cosine on z put angle 0 on the +z side; radius 2 at 90 degrees gives
        // center + (2, 0, 0).
        pos.x = center.x + radius * Mathf.Sin(a * Mathf.Deg2Rad);
        pos.y = center.y;
        pos.z = center.z + radius * Mathf.Cos(a * Mathf.Deg2Rad);
        return pos;
    }

    void LoadCoinStrait() {
         coinChilds  = new GameObject[totalCoin];
         // The row gets its own parent beside the spawner, so deactivating the spawner later does
         // not hide the coins.
         GameObject parentObject = new GameObject();
        parentObject.transform.parent = transform.parent.transform;
        Vector3 euler = new Vector3(transform.eulerAngles.x,0, transform.eulerAngles.z);
        parentObject.transform.position = transform.position;
        for ( int i = 0; i < totalCoin; i++) {
            coinClone = Instantiate(coinPrefab, coinPrefab.transform.localPosition, Quaternion.identity);
            // Coins are spaced distance apart along world z, e.g. distance 3 puts coin i = 2 at 6
            // units; the parent's rotation applied afterwards swings the whole row about the
            // spawner's position.
            coinClone.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z+ distance*i);
            coinClone.SetActive(true);
            if(anim)
                coinClone.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled  = false;
            coinChilds[i] = coinClone;
            coinClone.transform.parent = parentObject.transform;
        }
        parentObject.transform.localRotation = transform.localRotation;
        if(anim)
            StartCoroutine(animationDelay());
        else
            this.gameObject.SetActive(false);
    }
}

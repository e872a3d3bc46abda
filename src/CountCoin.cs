using UnityEngine;

public class CountCoin : MonoBehaviour {
    int totalCoin;
	// Use this for initialization
	void Start () {
        GameObject[] coinChilds = GameObject.FindGameObjectsWithTag("coin");
        Debug.Log(coinChilds.Length);
    }

    // Update is called once per frame
    void Update () {
	
	}
}

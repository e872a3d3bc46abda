/*
 * Hides this object's own renderer. When the collider tagged Car Collider and named Body (1)
 * enters, it turns Arrow[0] off and Arrow[1] on.
 */
using UnityEngine;

public class directionalArrowChange : MonoBehaviour {

	[SerializeField]
	GameObject[] Arrow;
	void Start () {
		transform.GetComponent<Renderer>().enabled = false;
	}
	public void OnTriggerEnter(Collider collider)
	{
        Debug.Log(collider.gameObject.tag + " " + collider.gameObject.name);
		if(collider.gameObject.tag=="Car Collider" && collider.gameObject.name== "Body (1)")
		{
			Arrow[0].SetActive(false);
			Arrow[1].SetActive(true);
		}
	}
}

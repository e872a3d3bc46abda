/*
 * Tells its AIAnimal about a collider tagged Player: sight turns on 0.5 s after the player enters
 * and off 1 s after the player leaves.
 */
using UnityEngine;
using System.Collections;

public class PlayerDetect : MonoBehaviour {

	public AIAnimal aianimal;
	public float waitTime;

	private void OnTriggerEnter (Collider collider)					
	{
		if (collider.tag == "Player")
		{
			// This cancels a pending sight-off, so re-entering within 1 s keeps the player in
			// sight.
			StopAllCoroutines();
			StartCoroutine(delaySightOn(collider.gameObject));
		}
	}
	private void OnTriggerExit (Collider collider)
	{
		if (collider.tag == "Player")
		{
			StartCoroutine(delaySightOff());
		}
	}
	IEnumerator delaySightOff ()
	{																				
		yield return new WaitForSeconds (1f);
		aianimal.Player=null;
		aianimal.playerOnSight=false;
	}
	IEnumerator delaySightOn (GameObject player)
	{																		
		yield return new WaitForSeconds (0.5f);
		aianimal.Player=player;
		aianimal.playerOnSight=true;
	}
}

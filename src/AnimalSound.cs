/*
 * Plays the attached AudioSource over and over. The integer Range makes the first wait 2 s, and
 * each later gap is 5 to 7 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalSound : MonoBehaviour {
	AudioSource roarSound;								
	void Start () {
		roarSound=GetComponent<AudioSource>();
		StartCoroutine(delayRoar());
	}
	IEnumerator delayRoar ()						
	{
		yield return new WaitForSeconds (UnityEngine.Random.Range(2,3));
		roarSound.Play();
		yield return new WaitForSeconds (UnityEngine.Random.Range(5,8));	
		StartCoroutine(delayRoar());
	}
}

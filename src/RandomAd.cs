using UnityEngine;

// On the house-ad panel: picks one of the eight house ads that GamePlay.AD1 links.
public class RandomAd : MonoBehaviour
{
	public static bool AdLoaded;
	public static int AdNumber;
	
	void Start ()
	{
		AdNumber = Random.Range(0, 8);
		AdLoaded = true;
	}
}

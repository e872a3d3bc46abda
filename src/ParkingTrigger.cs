using UnityEngine;

// On the parking-area prefab.
public class ParkingTrigger : MonoBehaviour
{
	public static GameObject PlayerCar;
	
	void OnTriggerEnter (Collider collider)
	{
		if(!GamePlay.GameStart || !PlayerCar)
			return;
		
		// The car itself or one of its child colliders.
		for(Transform t = collider.transform; t != null; t = t.parent)
		{
			if(t.gameObject == PlayerCar)
			{
				gameObject.SetActive(false);
				GamePlay gamePlay = (GamePlay)FindObjectOfType(typeof(GamePlay));
				gamePlay.enemyDown();
				return;
			}
		}
	}
}

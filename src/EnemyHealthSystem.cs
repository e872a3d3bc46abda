/*
 * Applies damage 0.4 s after attack() starts and updates the health bar. The first time health
 * reaches zero or below, it runs a one-time death sequence: a blood effect, removal of the
 * collider and agent, the death clip, removal from the minimap, a GamePlay notification after 2 s,
 * and destruction of the parent after 5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyHealthSystem : MonoBehaviour {											
	public Canvas canvas;
	public Image healthBar;												
	public float currentHealth;											
	public float maxHealth;				
	public float healthDicreaseRate;
	GamePlay gamePlay;
	public ParticleEmitter bloodSplash;
	float attackPower;														
	public float attackMove;
	bool Dead=false;
	public IEnumerator attack()											
	{
		yield return new WaitForSeconds (0.4f);
		if (attackMove==1)
		{
			attackPower=healthDicreaseRate*2;
		}
		else if (attackMove==2)
		{
			attackPower=healthDicreaseRate;
		}
		else
		{
			attackPower=0;													
		}
		// Health can drop below zero (3 minus 4 gives -1), and a later hit then sets it to 0.
		currentHealth = currentHealth>0 ? currentHealth-attackPower : 0;
		healthBar.fillAmount = currentHealth/maxHealth;
		if(currentHealth<=0 && !Dead)
		{
			canvas.enabled=false;
			Dead=true;
			StartCoroutine(taskComplete());
			Destroy(transform.parent.gameObject,5f);
		}
	}
	public IEnumerator taskComplete()							
	{
		StartCoroutine(bloodsplashdelay());
		transform.GetComponent<CapsuleCollider>().enabled=false;
		// dead is set before the agent is destroyed, so AIAnimal.Update stops using the agent.
		transform.GetComponentInParent<AIAnimal>().dead=true;
		Destroy(transform.GetComponentInParent<NavMeshAgent>());
		transform.GetComponentInParent<AIAnimal>().DeadAnimal();
		transform.GetComponentInParent<bl_MiniMapItem>().DestroyItem(true);
		gamePlay=(GamePlay)FindObjectOfType(typeof(GamePlay));
		yield return new WaitForSeconds (2f);
		gamePlay.enemyDown();

	}
	IEnumerator bloodsplashdelay()								
	{
		yield return new WaitForSeconds (0.5f);
		bloodSplash.emit=true;
	}
}

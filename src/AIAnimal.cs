/*
 * Moves an animal with a NavMeshAgent. With no player in sight it walks through the children of
 * one waypoint group in a loop. Once another script sets playerOnSight and Player, it runs away
 * from the player or up to them. Clip names are read from the Animation component by position:
 * index 1 goes with walkSpeed, index 2 with runSpeed and index 3 with death.
 */
using UnityEngine;
using System;

public class AIAnimal : MonoBehaviour {

	private GameObject waypoint;											
	private int NextDest;									
	private NavMeshAgent agent;								
	public bool playerOnSight;								
	public GameObject Player;								
	public enum AnimalType {Fleet,attack}; 					
	public AnimalType type;				
	public float walkSpeed;									
	public float runSpeed;									
	public bool dead;										
	String[] animationName;									
	TrollyManagement LevelData;
	public int waypointsNumber;								
	GameObject[] waypoints;
	GamePlay gameplay;
	void Start () {															
		dead=false;
		agent = GetComponent<NavMeshAgent>();
		playerOnSight=false;
		getAnimationNames(GetComponent<Animation>());
		waypoint=GameObject.FindGameObjectWithTag("wayPoint");	
		NextDest= UnityEngine.Random.Range(0,waypoint.transform.childCount);
		LevelData=(TrollyManagement)FindObjectOfType(typeof(TrollyManagement));
		gameplay=(GamePlay)FindObjectOfType(typeof(GamePlay));
		// The group found by tag above is only a fallback. It is replaced by the group whose name
		// has an integer equal to waypointsNumber after its first underscore. Every tagged name
		// needs that part, or int.Parse throws.
		waypoints = GameObject.FindGameObjectsWithTag("wayPoint");
		foreach (GameObject waypointGroup in waypoints) 
		{
			string[] info = waypointGroup.name.Split('_');
			int number = int.Parse(info[1]);
			if (number == waypointsNumber) 
			{
				waypoint=waypointGroup;
				NextDest= UnityEngine.Random.Range(0,waypoint.transform.childCount);
			}
		}
	}
	
	void Update () {																		
		if(!playerOnSight && !dead)
		{
			// Within 0.5 of the current target, it heads to the next child and the index wraps;
			// for example, with 4 children, index 3 goes back to 0.
			if(agent.remainingDistance<0.5f)
			{
				agent.SetDestination(waypoint.transform.GetChild(NextDest).transform.position);
				NextDest=(NextDest+1)%waypoint.transform.childCount;
			} 
			if(agent.remainingDistance>0.5f)
			{
				GetComponent<Animation>().CrossFade(animationName[1]);
			}
			if(GetComponent<Animation>().IsPlaying(animationName[1]))
			{
				agent.speed=walkSpeed;
			}
		}
		else if(playerOnSight && !dead)
		{
			if(type == AnimalType.Fleet)
			{
				Vector3 playerDirection;
				playerDirection = transform.position - Player.transform.position;
				
				// The target lies 8 units from the player on the animal's side: player at the
				// origin and animal at (3,0,0) give (8,0,0).
				agent.SetDestination(Player.transform.position + playerDirection.normalized*8);
			}
			else if(type == AnimalType.attack)
			{
				Vector3 playerDirection;
				playerDirection = Player.transform.position - transform.position;
				
				// The target stops 1.5 units short of the player on the animal's side; the same
				// positions give (1.5,0,0).
				agent.SetDestination(Player.transform.position - playerDirection.normalized*1.5f);
			}
			
			if(agent.remainingDistance>0.5f)
			{
				GetComponent<Animation>().CrossFade(animationName[2]);
			}
			if(GetComponent<Animation>().IsPlaying(animationName[2]))
			{
				agent.speed=runSpeed;
			}
		}
	}
	void getAnimationNames(Animation anim)
	{																					
		animationName = new string[4];
		int count=0;
		foreach (AnimationState state in anim)					
		{
			animationName[count] = state.name;
			count++;
		}
	}
	public void DeadAnimal()
	{																					 
		GetComponent<Animation>().CrossFade(animationName[3]);
	}
}

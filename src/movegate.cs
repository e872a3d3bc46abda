/*
 * Slides child 0 toward child 1 while open is true and toward child 2 otherwise, starting 1 s
 * after GateFunctioning is called.
 */
using UnityEngine;

public class movegate : MonoBehaviour {

	public bool open;
	[SerializeField]
	float updateRate;
	public void GateFunctioning()
	{
		InvokeRepeating("moveGate",1,updateRate);
	}
	void moveGate()
	{
		if(open)
		{
			// Each step moves updateRate*0.2 units every updateRate seconds, so the speed is 0.2
			// units/s at any rate. open is read on every step.
			transform.GetChild(0).transform.localPosition=Vector3.MoveTowards(transform.GetChild(0).transform.localPosition,transform.GetChild(1).transform.localPosition,updateRate*0.2f);
			if(transform.GetChild(0).transform.localPosition==transform.GetChild(1).transform.localPosition)
			{
				CancelInvoke("moveGate");
			}
		}
		else
		{
			transform.GetChild(0).transform.localPosition=Vector3.MoveTowards(transform.GetChild(0).transform.localPosition,transform.GetChild(2).transform.localPosition,updateRate*0.2f);
			if(transform.GetChild(0).transform.localPosition==transform.GetChild(2).transform.localPosition)
			{
				CancelInvoke("moveGate");
			}

		}
	}

}

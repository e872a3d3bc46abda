using UnityEngine;

// Level data. Kept in code, as the inspector can't hold jagged or 2-D arrays.
public class TrollyManagement : MonoBehaviour
{
	// Level number -> level layout, both 1-based.
	public int[] levelToLoad = {1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4};
	
	// Per layout: [0] is the index into GamePlay.levelProps.
	public int[][] propsPosition =
	{
		new int[]{0},
		new int[]{1},
		new int[]{0},
		new int[]{1}
	};
	
	// Per layout: child indexes of GamePlay._EnemyPosition; [0] is the car's start, then the parking areas in order.
	public int[][] levelPath =
	{
		new int[]{0, 3, 8},
		new int[]{1, 9, 4, 14},
		new int[]{2, 13, 16, 11},
		new int[]{5, 17, 12, 21, 19}
	};
	
	// Per car: the guide arrow's local position.
	public Vector3[][] arrowDistance =
	{
		new Vector3[]{new Vector3(0, 2.5f, 2f)},
		new Vector3[]{new Vector3(0, 2.5f, 2.2f)},
		new Vector3[]{new Vector3(0, 3f, 2.5f)},
		new Vector3[]{new Vector3(0, 3f, 3f)}
	};
	
	// Seconds, per car and layout.
	public float[,] levelTimer =
	{
		{60, 75, 90, 105},
		{60, 75, 90, 105},
		{70, 85, 100, 115},
		{70, 85, 100, 115}
	};
	
	public float[,] extraTime =
	{
		{0, 0, 0, 0},
		{5, 5, 5, 5},
		{5, 5, 10, 10},
		{10, 10, 15, 15}
	};
	
	public void bubbleSort()
	{
		for (int i = 0; i < levelToLoad.Length - 1; i++)
		{
			for (int j = 0; j < levelToLoad.Length - 1 - i; j++)
			{
				if (levelToLoad[j] > levelToLoad[j + 1])
				{
					int temp = levelToLoad[j];
					levelToLoad[j] = levelToLoad[j + 1];
					levelToLoad[j + 1] = temp;
				}
			}
		}
	}
}

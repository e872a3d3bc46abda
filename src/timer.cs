/*
 * While GamePlay.GameStart holds, counts the clock up or down by each frame's deltaTime and writes
 * its whole seconds to the Text on the same object. When counting down, it asks GamePlay for the
 * more-time panel when the clock hits 0.
 */
using UnityEngine;
using UnityEngine.UI;

// The level clock on the HUD.
public class timer : MonoBehaviour
{
	public static float timeLeft;
	public static int currentLevel;
	
	private GamePlay gamePlay;
	private Text timeText;
	
	void Start ()
	{
		gamePlay = (GamePlay)FindObjectOfType(typeof(GamePlay));
		timeText = GetComponent<Text>();
	}
	
	void Update ()
	{
		if(!GamePlay.GameStart)
			return;
		
		if(gamePlay.timeType == GamePlay.TimeType.timeIncrease)
		{
			timeLeft += Time.deltaTime;
		}
		else if(timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;
			// Only the step that reaches 0 calls, once.
			if(timeLeft <= 0)
			{
				timeLeft = 0;
				gamePlay.getMoreTimePanel();
			}
		}
		// The cast truncates, so 59.9 seconds show as 59.
		timeText.text = (int)timeLeft + "";
	}
}

using UnityEngine;
using UnityEngine.UI;

// On the end and pause panel.
public class LevelState : MonoBehaviour
{
	public Text title;
	public GameObject nextButton;
	public GameObject resumeButton;
	
	private string[] stateTitle = {"ALL LEVELS COMPLETE", "LEVEL COMPLETE", "LEVEL FAILED", "TIME UP", "PAUSED"};
	
	// 0 all levels done, 1 level complete, 2 level failed, 3 time up, 4 paused.
	public void updateLevelState(int state)
	{
		title.text = stateTitle[state];
		nextButton.SetActive(state == 1);
		resumeButton.SetActive(state == 4);
	}
}

/*
 * Runs one level of a parking game. On start it reads the chosen car and level from PlayerPrefs
 * and spawns the props, the player car and an ordered chain of hidden parking targets, then counts
 * down before play is enabled. Targets are shown one at a time: enemyDown moves on to the next
 * one, and LeveComplete saves progress once ParkingAreaLeft reaches zero. Collisions cost life and
 * coins. Running out of life or time ends the level through levelFailed or Timeup, unless the
 * player holds 100 coins, in which case a paid continue panel is shown. UI panels are switched by
 * index through SetActiveItem, and lastUi records the last set so Escape and warning_cancel can
 * restore it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
	public UnityEngine.GameObject[] UI;
	public UnityEngine.GameObject[] Players;
	public UnityEngine.GameObject[] tut;
	public UnityEngine.GameObject[] levelProps;
	public UnityEngine.Canvas MainCanvas;
	public UnityEngine.GameObject arrow;
	public UnityEngine.GameObject shadow;
	public UnityEngine.GameObject Force;
	public UnityEngine.GameObject EnemyContainer;
	public UnityEngine.GameObject levelPropsPostion;
	public UnityEngine.GameObject healthSlider;
	public UnityEngine.GameObject coinAnimation;
	
	/// <summary>
	/// Static, so it persists across scene loads; Start clears it and the countdown sets it.
	/// levelFailed, Timeup and LeveComplete clear it, so only the first of them to run does
	/// anything.
	/// </summary>
	public static bool            GameStart;
	/// <summary>
	/// Remaining targets, counted down by enemyDown. totalParking - ParkingAreaLeft equals the
	/// number parked so far, which is the index of the active target.
	/// </summary>
	public static int             ParkingAreaLeft;
	public static UnityEngine.GameObject parkingBG;
	public static bool            trollyAttached;
	
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject PlayerVehicle;
	
	[UnityEngine.HideInInspector]
	public int CarNumber;
	
	[UnityEngine.HideInInspector]
	public int currentlevel;
	
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject lastPostionObject;
	
	[UnityEngine.HideInInspector]
	public int life;
	public static int levelDone;
	
	private UnityEngine.UI.Image CollisionSprite;
    private UnityEngine.UI.Text  PText;
    private UnityEngine.UI.Text  fps;
	private UnityEngine.UI.Text  parking_txt;
	private UnityEngine.UI.Text  Coin_txt;
	private UnityEngine.UI.Text  Distance_Text;
	private bool sceneLoaded;
	
	private UnityEngine.GameObject[] parkingArea;
	private UnityEngine.GameObject player;
	
	private int totalParking;
	private int totalParked;
	/// <summary>
	/// One more than the levels this car has completed, i.e. its newest unlocked level.
	/// LeveComplete compares it with currentlevel so that replaying an older level does not raise
	/// progress.
	/// </summary>
	private int levelname;
	/// <summary>
	/// Index of the panel set last shown. 8 stands for the normal HUD set {1,3,8} and 0 for the
	/// result or pause panel. Update ignores Escape while it is 11 or 12.
	/// </summary>
	private int lastUi;
	private int totalCoin;
	private int levelscore;
	private int[] tempObj;
	/// <summary>
	/// One slot per marker child of _EnemyPosition. loadCar fills every slot with 100 as a "not
	/// picked" mark, and _RandomNumber then writes the chosen indices in order.
	/// </summary>
	private int[] newvalue;
	private int randomNumber;
	private int parkingAreaAdded;
	private int nextValue;
	public UnityEngine.GameObject _EnemyPosition;
	/// <summary>
	/// One entry per level, read at currentlevel-1; _RandomNumber rejects random marker indices
	/// above that level's entry.
	/// </summary>
	private int[] playerPostion = {0, 21, 3, 8, 9, 4, 1, 14, 13, 16, 17, 8, 15, 11, 15, 16, 17, 13, 12, 1};
	private int[] oldValue = {};
	
	/// <summary>
	/// resetPostion uses this stored pose unless x is exactly 0, in which case it falls back to the
	/// level's first path point.
	/// </summary>
	[UnityEngine.HideInInspector]
	public UnityEngine.Vector3 newPostion;
	[UnityEngine.HideInInspector]
	public UnityEngine.Vector3 newRotaion;
	
	public UnityEngine.GameObject[] Enemy_;
	private TrollyManagement trollyData;
	private UnityEngine.GameObject carload;
	private bool newValue;
	private bool playerPlaced;
	private soundControll soundhandler;
	public bl_MiniMap miniMap;
	public UnityEngine.GameObject MiniMap;
	public UnityEngine.GameObject miniMapButton;
	private AD Ad;
	/// <summary>
	/// Marker child index that checkPostion steps through, one per call.
	/// </summary>
	private int postionNumber;
	/// <summary>
	/// With timeDecrease the timer starts at the level time and counts down, while timeIncrease
	/// starts it at 0. The mode also decides whether getMoreLife and getMoreTime go through
	/// LoadVideo.
	/// </summary>
	public TimeType timeType = TimeType.timeDecrease;

    public enum TimeType
    {
		timeIncrease,
        timeDecrease
    }
	void Start ()
	{
		Ad = GetComponent (typeof (AD)) as AD;
		
		GameStart= false;
		// Time.timeScale is global and survives scene loads, so a level entered from a paused or
		// ended scene would otherwise stay frozen.
		Time.timeScale = 1f;
		sceneLoaded = false;
		levelDone = 0;
		StartCoroutine(Initializ ());
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		soundhandler = transform.GetComponent<soundControll>();
		soundhandler.sound_();
	}
	
	void Update ()
	{
		// Points the arrow at the active target. With totalParking 3 and one car parked,
		// ParkingAreaLeft is 2, giving index 1. The final condition skips the step while that
		// entry is empty or destroyed.
		if(GameStart && parkingArea.Length > 0 && sceneLoaded  && parkingArea[totalParking - ParkingAreaLeft])
		arrow.transform.LookAt(parkingArea[totalParking - ParkingAreaLeft].transform);
		
		// Escape toggles pause: while the HUD panel UI[3] is visible it pauses, otherwise it
		// resumes.
		if(Input.GetKeyDown(KeyCode.Escape)&& sceneLoaded && GameStart )
		{
			if(lastUi == 11 || lastUi == 12)
			return;
			
			RandomAd.AdLoaded = false;
			if(UI[3].activeSelf)
			{
				Pause();
			}
			else
			{
				Time.timeScale = 1f;
				Resume();
			}
		}
	}
	
	 /// <summary>
	 /// trollyData must be fetched before loadCar, because loadCar reads its level tables. Car
	 /// scripts, audio and physics are switched on only after the countdown, so the car cannot move
	 /// early.
	 /// </summary>
	 private IEnumerator Initializ()
    {
		trollyData = GetComponent<TrollyManagement>();
		loadCar();
		trollyData.bubbleSort();
		tempObj =new int[]{2}; 
		SetActiveItem(tempObj);
		lastUi = 2;
		arrowDistance(0);
		
		yield return new WaitForSeconds(.1f);
		
		// The car scripts are looked up by type name, so each prefab in Players must carry
		// components with exactly these names.
		MonoBehaviour carController =  PlayerVehicle.GetComponent("CarController") as MonoBehaviour;
		MonoBehaviour carAudio =  PlayerVehicle.GetComponent("CarAudio") as MonoBehaviour;
		MonoBehaviour carUserControl =  PlayerVehicle.GetComponent("CarUserControl") as MonoBehaviour;
		carController.enabled = true;
		carAudio.enabled = true;
		carUserControl.enabled = true;
		AudioListener.volume = PlayerPrefs.GetFloat("VolumeLevel");
		transform.GetComponent<AudioSource>().enabled = true;
		yield return new WaitForSeconds(1f);
		int uicheck = PlayerPrefs.GetInt("UIcheck");
		
		// The first path point holds the player rather than a target, so the level has path length
		// minus one targets.
		totalParking = parkingArea.Length-1;
		ParkingAreaLeft = totalParking;
		
		
		// Countdown on UI[2]'s first child text: 2, then 1, then GO!, one second apart.
		UI[2].transform.GetChild(0).GetComponent<Text>().text = 2 + "";
		yield return new WaitForSeconds(1f);
		UI[2].transform.GetChild(0).GetComponent<Text>().text = 1 + "";
		parkingArea[0].SetActive(true);
		
		yield return new WaitForSeconds(1f);
		UI[2].transform.GetChild(0).GetComponent<Text>().text = "GO!";
		
		yield return new WaitForSeconds(1f);
		GameStart = true;
		miniMap.enabled = true;
		parkingArea[0].SetActive(true);
		parkingArea[0].GetComponent<bl_MiniMapItem>().enabled = true;
		
		// The tutorial appears on level 1 while UIcheck is 0 to 5; hideTutorial increments it, so
		// it stops after six dismissals.
		if(currentlevel == 1 && uicheck <= 5)
		{
		 	tempObj =new int[]{1, 3, 5, 8 }; 
			SetActiveItem(tempObj);
			tutorial ();
			lastUi = 3;
		}
		else
		{
		 	tempObj =new int[]{ 1, 3,8 }; 
			SetActiveItem(tempObj);
			lastUi = 8;
		}
		
		loadGameAssets();
		updateStatus();
		
		// Physics is enabled last, once the HUD and timer are ready.
		PlayerVehicle.GetComponent<Rigidbody>().isKinematic = false;
		sceneLoaded = true;
		Ad.RequestInterstitial();
	}
	
	/// <summary>
	/// Refreshes the HUD only while UI[1] is visible. Life is clamped to 0..100 here, so extra life
	/// from getMoreLife above 100 is cut off at the next refresh.
	/// </summary>
	public void updateStatus()
	{
		if(!UI[1].activeSelf)
			return;
		
		Coin_txt.text = PlayerPrefs.GetInt("Coin") + "";
		
		life = Mathf.Clamp(life, 0, 100);
		
		PText.text = string.Empty + life + " %";
		parking_txt.text = "P : " + ParkingAreaLeft;
		Distance_Text.text = "LEVEL : " + currentlevel;
		
		healthSlider.GetComponent<Slider>().value  =  life; 
	}
	
	//Tutorial
	public void tutorial ()
	{
		// Controller value 0 shows tut[1]; any other value shows tut[0].
		int controllerValue = PlayerPrefs.GetInt("Controller");
		 if(currentlevel > 1)
			return;
			
		 if(controllerValue == 0)//right
		{
			tut[1].SetActive(true);
			tut[0].SetActive(false);
		}
		else//left
		{   
			tut[1].SetActive(false);
			tut[0].SetActive(true);
		}
	}
	//hide all tut
	public void hideTutorial()
	{
		Debug.Log("hideTut");
		// Counts tutorial dismissals for the uicheck test in Initializ.
		PlayerPrefs.SetInt("UIcheck", PlayerPrefs.GetInt("UIcheck") + 1);
		tempObj =new int[]{ 1, 3,8 }; 
		SetActiveItem(tempObj);
		lastUi = 8;
	}
	
	//Coin Management
	public void coinCollect(int coinC)
	{
		if(coinC < 0 && PlayerPrefs.GetInt("Coin") <= 0)
		{
			Debug.Log("Can't update Coin");
		}
		else
		{
			int coins =  PlayerPrefs.GetInt("Coin")+coinC ;
			if(coins < 0)
			{
				coins =  0;
			}
			PlayerPrefs.SetInt("Coin",coins);
			GameObject temp=Instantiate(coinAnimation);
		    temp.transform.SetParent(MainCanvas.transform,false);
			
			if(coinC > 0)
			{
				temp.GetComponent<delete>().coinSound(0);
				temp.transform.GetChild(1).GetComponent<Text>().text = "+ "+coinC;
			}
			else
			{
				temp.GetComponent<delete>().coinSound(1);
				temp.transform.GetChild(1).GetComponent<Text>().text = " "+coinC;
			}
			
			Debug.Log("Coin Updated");
		}
		Debug.Log("totalCoin : " + totalCoin);
		updateStatus();
	}
	
	public void arrowDistance(int i)
	{
		// CarNumber is 1-based, so the row is CarNumber-1 and i selects the offset within that
		// car's table.
		arrow.transform.localPosition = trollyData.arrowDistance[CarNumber-1][i];
	}
	
	public void hideMiniMap()
	{
		if(MiniMap.activeSelf)
		{
			MiniMap.SetActive(false);
			miniMapButton.transform.GetChild(0).GetComponent<Text>().text = "+";
		}
		else
		{
			MiniMap.SetActive(true);
			miniMapButton.transform.GetChild(0).GetComponent<Text>().text = "-";
			// When the minimap is shown again, the marker of the current target (index
			// totalParked) is re-enabled.
			parkingArea[totalParked].GetComponent<bl_MiniMapItem>().enabled = true;
		}
	}
	
	public void resetPostion()
	{
		if(newPostion.x == 0)
		{
			PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel-1] - 1][0]).transform.rotation;
			PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel-1] - 1][0]).transform.position;
		 }
		 else
		 {
			
			 PlayerVehicle.transform.eulerAngles = newRotaion;
			 PlayerVehicle.transform.position = newPostion;	
		 }
		 
		 // Clearing velocity stops the car from sliding on after it is teleported.
		 PlayerVehicle.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0); 
	}
	// Load Player object
	public void loadCar()
	{
		
		// Cars 1 to 3 each keep their own progress key; any other value uses the shared
		// LevelCompleted key.
		CarNumber = PlayerPrefs.GetInt("car");
		
		if(CarNumber == 1)
		{
			levelname = PlayerPrefs.GetInt("Car1Level") + 1;
			Debug.Log(levelname + " levelname");
		}
		else if(CarNumber == 2)
		{
			levelname = PlayerPrefs.GetInt("Car2Level") + 1;
			Debug.Log(levelname + " levelname");
		}
		else if(CarNumber == 3)
		{
			levelname = PlayerPrefs.GetInt("Car3Level") + 1;
			Debug.Log(levelname + " levelname");
		}
		else
		{
			levelname = PlayerPrefs.GetInt("LevelCompleted")+1;
		}
		currentlevel = PlayerPrefs.GetInt("CurrentLevel");
		
		// levelToLoad maps the 1-based currentlevel to a 1-based layout number, hence the two -1
		// offsets. For level 1 the row is levelToLoad[0]-1.
		Debug.Log(currentlevel + " currentlevel" + trollyData.propsPosition[trollyData.levelToLoad[currentlevel-1]-1][0]);
		Instantiate(levelProps[trollyData.propsPosition[trollyData.levelToLoad[currentlevel-1]-1][0]],levelPropsPostion.transform.position,levelPropsPostion.transform.rotation);
		
        PlayerVehicle = Instantiate(Players[CarNumber-1], transform.position, transform.rotation);
		// Making this object a child of the car lets it follow the player.
		transform.parent = PlayerVehicle.transform;
		
		PlayerPrefs.SetString("carName",PlayerVehicle.name);
		
		GameStart = true;
		
		ParkingTrigger.PlayerCar = PlayerVehicle;
		
		//Load Parking Lot
		newvalue = new int[_EnemyPosition.transform.childCount];
		// Marker renderers are hidden; the markers serve only as spawn points.
		for(int i=0; i < _EnemyPosition.transform.childCount; i++)
		{
            newvalue[i] = 100;
			_EnemyPosition.transform.GetChild(i).GetComponent<Renderer>().enabled = false;
		}

		// The first path entry places the player, since playerPlaced starts false. Each later
		// entry spawns an inactive Enemy_[0] as the next target. Example: a path of {4,7,2} puts
		// the player at marker 4 and targets at markers 7 and 2 in parkingArea[0] and
		// parkingArea[1].
		parkingArea = new GameObject[trollyData.levelPath[trollyData.levelToLoad[currentlevel-1]-1].Length ];
		for(int i=0; i < trollyData.levelPath[trollyData.levelToLoad[currentlevel-1]-1].Length; i++)
		{
		  if(!playerPlaced)
		  {
			  playerPlaced = true;
			 PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel-1]-1][i]).transform.rotation;
			 PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel-1]-1][i]).transform.position; 
		  }
		  else
		  {
			 GameObject childGo = Instantiate(Enemy_[0],_EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel-1]-1][i]).transform.position,_EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel-1]-1][i]).transform.rotation); 
			 childGo.transform.parent = EnemyContainer.transform;
			 childGo.SetActive(false);
			 parkingArea[parkingAreaAdded] = childGo;
			 parkingAreaAdded++;
		  }
		}
	}
	
	/// <summary>
	/// Draws a marker index until it finds one that is neither already in newvalue nor above this
	/// level's playerPostion limit, retrying by recursion. The result is stored at
	/// newvalue[nextValue].
	/// </summary>
	void _RandomNumber ()
	{
		randomNumber = Random.Range(0,_EnemyPosition.transform.childCount);
		
		oldValue = new int[newvalue.Length];
		newValue = true;
		for(int i=0; i < newvalue.Length; i++)
		{
			oldValue[i] = newvalue[i];
			if(randomNumber == newvalue[i]  || randomNumber > playerPostion[currentlevel-1])
			{
				newValue = false;
			}
		}
		
		if(newValue)
		{
			newvalue[nextValue] = randomNumber;
			nextValue++;
		}
		else
		{
			_RandomNumber();
		}
		
	}
	
	//Loading Game Items
	public void loadGameAssets()
	{
		timer.currentLevel = currentlevel;
		
		// Level time is the base time plus extra time plus 2 seconds, read from tables indexed by
		// car row and layout. For example, 60 + 10 + 2 gives 72 seconds.
		float temptime = trollyData.levelTimer[CarNumber-1,trollyData.levelToLoad[currentlevel-1]-1] + trollyData.extraTime[CarNumber-1,trollyData.levelToLoad[currentlevel-1]-1] + 2f;
		
		if(timeType == TimeType.timeDecrease)
		timer.timeLeft = (int)temptime;
		else
		timer.timeLeft = 0;
		
		life = 100;
		// GameObject.Find returns only active objects, so these HUD texts must be active when this
		// runs, which is after the HUD set has been shown in Initializ.
		fps = GameObject.Find("FPS").GetComponent<Text>();
		
		fps.gameObject.SetActive(true);
        PText = GameObject.Find("P_txt").GetComponent<Text>();
		parking_txt = GameObject.Find("parking_txt").GetComponent<Text>();
		Coin_txt = GameObject.Find("coin_txt").GetComponent<Text>();
		Distance_Text = GameObject.Find("Distance_mesh").GetComponent<Text>();
		Distance_Text.resizeTextForBestFit = true;
		Distance_Text.horizontalOverflow = HorizontalWrapMode.Overflow;
		updateStatus();
	}
	
	//WARNING CANCEL
	public void warning_cancel()
	{
		Time.timeScale = 1;
		RandomAd.AdLoaded = false;
		// Restores the panels that were showing before the warning; 8 expands to the full HUD set.
		if(lastUi == 8)
		{
			tempObj =new int[]{ 1, 3,8 }; 
			SetActiveItem(tempObj);	
		}
		else
		{
			tempObj =new int[]{ lastUi }; 
			SetActiveItem(tempObj);	
		}
	}
	
	public void Quit_app()
	{
		// Resets the global time scale before leaving, since it carries over into the next scene.
		Time.timeScale = 1;
		Application.LoadLevel("LevelSelection");
	}
	//When the car reaches a parking area
	public void enemyDown()
	{
			ParkingAreaLeft--;
			totalParked++;
			if(ParkingAreaLeft <= 0)
			{
				LeveComplete();
				
			}
			else
			{
				parkingArea[totalParked - 1].GetComponent<bl_MiniMapItem>().DestroyItem(true);
				parkingArea[totalParked - 1].GetComponent<bl_MiniMapItem>().enabled = false;
				parkingArea[totalParked].SetActive(true);
				parkingArea[totalParked].GetComponent<bl_MiniMapItem>().enabled = true;
				coinCollect(100 * totalParked);
				tempObj =new int[]{1, 3,8 }; 
				SetActiveItem(tempObj);	
			}
			
	}
	//When car collide with some object
	public IEnumerator collisioneffect(float damage)
	{
		if(life > 0)
		{
			life -= (int)damage;
		}
		if(life < 0)
		{
			life = 0;
		}
		if(PlayerPrefs.GetInt("Coin") >= 20)
		coinCollect(-20);
		updateStatus();
		
		Debug.Log(PlayerPrefs.GetInt("Coin"));
		if(life <= 0 && PlayerPrefs.GetInt("Coin") >= 100)
		{
			tempObj =new int[]{ 6 }; 
			SetActiveItem(tempObj);	
			lastUi = 6;
			Time.timeScale = 0;
			
			
		}
		else if (life <= 0)
		{
			levelFailed();
		}
		
		yield return new WaitForSeconds(1.5f);
	}
	//Get 50% more life
	public void getMoreLife()
	{
		// Ignored when play has ended or when the failed screen (lastUi 1) is up.
		if (!GameStart || lastUi == 1)
        {
			return;
        }
		if(timeType == TimeType.timeDecrease)
		{
			LoadVideo(0);
			return;
		}
		// Paid continue: 50 life for 100 coins, then back to the HUD with time running.
		life += 50;
		int tempCoin =PlayerPrefs.GetInt("Coin");
		PlayerPrefs.SetInt("Coin", tempCoin - 100);
		tempObj =new int[]{1, 3,8 }; 
		SetActiveItem(tempObj);	
		lastUi = 5;
		Time.timeScale = 1;
		updateStatus();
	}
	
	public void LoadVideo(int i = 0)
	{
		Debug.Log("Watch video");
		StartCoroutine(videoWatchComplete(i));
		Debug.Log(i);
	}
	
	/// <summary>
	/// i of 0 buys 50 life and any other value buys 30 seconds, each costing 100 coins. Time scale
	/// is restored before the scaled wait, so the final refresh does run.
	/// </summary>
	private IEnumerator videoWatchComplete(int i=0)
	{
		Debug.Log("videoWatchComplete "+i);
		if(i==0)
		{
			life += 50;
			tempObj =new int[]{1, 3,8 }; 
			SetActiveItem(tempObj);	
			lastUi = 5;
			Time.timeScale = 1;
			int tempCoin =PlayerPrefs.GetInt("Coin");
			PlayerPrefs.SetInt("Coin", tempCoin - 100);
		}
		else
		{
			timer.timeLeft += 30;
			int tempCoin =PlayerPrefs.GetInt("Coin");
			PlayerPrefs.SetInt("Coin", tempCoin - 100);
			updateStatus();
			tempObj =new int[]{1, 3,8 }; 
			SetActiveItem(tempObj);	
			lastUi = 5;
			Time.timeScale = 1;
		}
		yield return new WaitForSeconds(.5f);
		updateStatus();
	}
	// cancel to more life
	public void cancelMoreLife()
	{
		levelFailed();
	}
	//Get more time panel
	public void getMoreTimePanel()
	{ 
		// More time is offered only when 100 coins are available; otherwise time runs out at once.
		if(PlayerPrefs.GetInt("Coin") >= 100)
		{
			tempObj =new int[]{7 }; 
			SetActiveItem(tempObj);	
			lastUi = 7;
			Time.timeScale = 0;
		}
		else
		{
			Timeup();
		}
	}
	//Get 30 sec more time
	public void getMoreTime()
	{
		if (!GameStart)
        {
			return;
        }
		if(timeType == TimeType.timeDecrease)
		{
			LoadVideo(1);
		}
		else
		{
			timer.timeLeft += 30;
			int tempCoin =PlayerPrefs.GetInt("Coin");
			PlayerPrefs.SetInt("Coin", tempCoin - 100);
			updateStatus();
			tempObj =new int[]{1, 3,8 }; 
			SetActiveItem(tempObj);	
			lastUi = 5;
			Time.timeScale = 1;
		}
	}
	// cancel to more time
	public void cancelMoreTime()
	{
		Timeup();
	}
	
	//Set Active Item as per Index value
	public void SetActiveItem(int[] obj)
	{
		for (int i = 0; i < UI.Length; i++) 
		{
		    if(UI[i])
				UI[i].SetActive(false);
				
			for(int j=0; j < obj.Length; j++)
			{
				if(obj[j] == i)
				  UI[i].SetActive(true);
			}
		}
	}
	//Delete unused item
	
	public void DeleteUnusedItem(GameObject[] obj , int carN)
	{
	   // Destroys every object except the one at position carN.
	   int j = 0;
	   foreach(GameObject go in obj)
	   {
		   if( j++ == carN)
			   continue;
		   Destroy(go);
	   }
	}
	
	public void Pause()
	{
		Ad.ShowInterstitial();
		RandomAd.AdLoaded = false;
		Debug.Log("Pause");
		Time.timeScale = 0;
		
		// new int[1] is {0}, so only the result and pause panel UI[0] is shown; LevelState 4 is
		// its paused mode.
		tempObj =new int[1]; 
		SetActiveItem(tempObj);	
		lastUi = 0;
		UI[0].GetComponent<LevelState>().updateLevelState(4);
		soundhandler.muteSound();
	}
	
	public void Resume()
	{
		Time.timeScale = 1;
		 
		tempObj =new int[]{ 1 , 3 , 8 }; 
		SetActiveItem(tempObj);
		lastUi = 8;
		soundhandler.muteSound();
		Ad.RequestInterstitial();
	}
	
	public void Next()
	{
		Debug.Log("Next");
		// loadCar reads CurrentLevel, so reloading the same scene starts the next level.
		PlayerPrefs.SetInt("CurrentLevel", currentlevel+1);
		bl_SceneLoader sceneLoader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));
		sceneLoader.LoadLevel(Application.loadedLevelName);
	}
	// Retry Active level
	public void Retry()
	{
		Time.timeScale = 1;
		bl_SceneLoader sceneLoader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));
		sceneLoader.LoadLevel(Application.loadedLevelName);
	}
	
	//Load level screen
	public void Level()
	{
		Debug.Log("Level");
		Time.timeScale = 1;
		// UINumber tells the main menu which panel to open: 2 here, 0 from Menu.
		PlayerPrefs.SetInt("UINumber", 2);
		bl_SceneLoader sceneLoader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));
		sceneLoader.LoadLevel("MainMenu");
	}
	//Load Mainmenu scene
	public void Menu()
	{
		Debug.Log("Menu");
		Time.timeScale = 1;
		PlayerPrefs.SetInt("UINumber", 0);
		bl_SceneLoader sceneLoader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));
		sceneLoader.LoadLevel("MainMenu");
	}


	/// <summary>
	/// With targets left it only restores {1,3} and returns. Progress rises by one only when this
	/// is the car's newest level and below 20. Level 20 shows LevelState 0 and other levels show 1.
	/// </summary>
	public void LeveComplete()
	{
		if( ParkingAreaLeft != 0) 
		{
			tempObj =new int[]{1 , 3}; 
			SetActiveItem(tempObj);
		}
		
		if(  ParkingAreaLeft != 0)
		{
			return;
		}
		
		if(!GameStart)
		    return;
			
		GameStart = false;
		PlayerVehicle.GetComponent<Rigidbody>().drag = 5;
	
		
		if(levelname == currentlevel && currentlevel < 20)
		{
			
			if(CarNumber == 1)
			{
				int tempLevel = PlayerPrefs.GetInt("Car1Level");
				PlayerPrefs.SetInt("Car1Level", tempLevel+1);
			}
			else if(CarNumber == 2)
			{
				int tempLevel = PlayerPrefs.GetInt("Car2Level");
				PlayerPrefs.SetInt("Car2Level", tempLevel+1);
			}
			else if(CarNumber == 3)
			{
				int tempLevel = PlayerPrefs.GetInt("Car3Level");
				PlayerPrefs.SetInt("Car3Level", tempLevel+1);
			}
			else
			{
				int tempLevel = PlayerPrefs.GetInt("LevelCompleted");
				PlayerPrefs.SetInt("LevelCompleted", tempLevel+1);
			}
		}
		
		if(currentlevel == 20)
		{
			tempObj =new int[1]; 
			SetActiveItem(tempObj);	
			lastUi = 0;
			UI[0].GetComponent<LevelState>().updateLevelState(0);
			
		}
		else
		{
			tempObj =new int[1]; 
			SetActiveItem(tempObj);	
			lastUi = 0;
			UI[0].GetComponent<LevelState>().updateLevelState(1);		
		}
		saveScore(1);
		Ad.ShowInterstitial();
		
	}
	
	/// <summary>
	/// Every 5 seconds moves parkingArea[1] to the next marker until every marker has been visited.
	/// </summary>
	public IEnumerator checkPostion()
	{
		yield return new WaitForSeconds(5);
		if(postionNumber < _EnemyPosition.transform.childCount)
		{
			parkingArea[1].transform.position = _EnemyPosition.transform.GetChild(postionNumber).transform.position;
			parkingArea[1].transform.rotation = _EnemyPosition.transform.GetChild(postionNumber).transform.rotation;
			postionNumber ++;
			StartCoroutine(checkPostion());
		}
	}
	
	/// <summary>
	/// LevelState 3 is the time-up view and 2, in levelFailed, is the failed view; both score as a
	/// loss.
	/// </summary>
	public void Timeup()
	{
		if(!GameStart)
		    return;
		GameStart = false;
		tempObj =new int[1]; 
		lastUi = 3;
		UI[0].GetComponent<LevelState>().updateLevelState(3);
		SetActiveItem(tempObj);
		saveScore(2);
		Ad.ShowInterstitial();
	}
	
	public void levelFailed()
	{
		
		if(!GameStart)
		    return;
		GameStart = false;
		tempObj =new int[1]; 
		lastUi = 1;
		SetActiveItem(tempObj);
		UI[0].GetComponent<LevelState>().updateLevelState(2);
		saveScore(2);
		Ad.ShowInterstitial();
	}
	//Save Score
	public void saveScore(int gameState)
	{
		if (gameState == 1)
		{
			levelscore = (totalParked * 1000) + (life * 10) + ((int)timer.timeLeft * 10);
			totalCoin = totalCoin+200;
		}
		else if(gameState == 2)
		{
			levelscore = totalParked*1000;
		} 
		int score = PlayerPrefs.GetInt("TotalScore") + levelscore;
		Text scoreTxt = GameObject.Find("score_txt").GetComponent<Text>();
		scoreTxt.text =  "Score : " + levelscore;
		PlayerPrefs.SetInt("TotalScore", score);
		
		int tempCoin =PlayerPrefs.GetInt("Coin") + totalCoin;
		PlayerPrefs.SetInt("Coin", tempCoin);
		
		PlayerVehicle.GetComponent<Rigidbody>().drag = 5;
		PlayerVehicle.GetComponent<Rigidbody>().isKinematic = true;
        StartCoroutine(showScore());
	}
	
	
	/// <summary>
	/// Cycles the score text through score, time and coins, one second each, restarting itself
	/// indefinitely.
	/// </summary>
	public IEnumerator showScore()
	{
		Text score = GameObject.Find("score_txt").GetComponent<Text>();
		score.text =  "Score : " + levelscore;
		yield return new WaitForSeconds(1);
		score.text =  "Time : " + (int)timer.timeLeft;
		yield return new WaitForSeconds(1);
		score.text =  "Coin : " + totalCoin;
		yield return new WaitForSeconds(1);
		StartCoroutine(showScore());
	}
	
	public void AD1()
	{
		// Opens a store page chosen by RandomAd.AdNumber 0 to 7; any other value does nothing.
		if(RandomAd.AdNumber == 0)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.cityhelicoptersimulatorgame");
		}
		else if (RandomAd.AdNumber == 1)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflypilotsimulator&hl=en");
		}
		else if (RandomAd.AdNumber == 2)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflysim");
		}
		else if (RandomAd.AdNumber == 3)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightsimulator&hl=en");
		}
		else if (RandomAd.AdNumber == 4)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.forageharvestersimulator");
		}
		else if (RandomAd.AdNumber == 5)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.hillClimbdirttrucker");
		}
		else if (RandomAd.AdNumber == 6)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.planeparkingsimulator");
		}
		else if (RandomAd.AdNumber == 7)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.trainsimulatordrive");
		}
	
	}
	
}

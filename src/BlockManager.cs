/*
 * Tracks every block in a level scene, steps the live ones each frame and decides when the level
 * is won or lost. Blocks register through collectBlock, which counts monsters and homework and
 * keeps them in separate lists. monsterDied and homeWorkDied update the kill counts, the stars
 * saved in PlayerPrefs and the on-screen star row. Once every monster is down, updateBlocks waits
 * for the physics to settle, or for a timeout, before calling winLevel or endGameLose. Scene
 * lookups happen on the first Update through the OnStartGameReady notification, so the camera and
 * display fields that homeWorkDied uses are only set after that.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BlockManager : MonoBehaviour {
	public TextDisplay starText;
	public GameScoreBoard scoreBoard;
	/// <summary>
	/// Every registered block of any type; updateBlocks removes dead or null entries from it in
	/// place each frame.
	/// </summary>
	private HashArray blocks = new HashArray();
	private HashArray monsters = new HashArray();
	private HashArray homeWork = new HashArray();
	/// <summary>
	/// Compared against targetMonsters in monsterDied; the end-of-level check starts once this
	/// count reaches the number of monsters registered.
	/// </summary>
	private int killedMonsters = 0;
	/// <summary>
	/// Each destroyed homework block costs one star; it also picks the slot the falling star flies
	/// to and decides the lose condition in hwDisplay.
	/// </summary>
	private int killedHomeWork = 0;
	private int targetMonsters = 0;
	public Vector3 gunLocation = new Vector3(0,0,0);
	public int totalHomework = 0;
	public bool levelSelected = false;
	public bool levelComplete = false;
	/// <summary>
	/// Most stars a level can award, 3 unless OnStartGameReady replaces it from ScoreData2; the
	/// award is this minus killedHomeWork, floored at 0.
	/// </summary>
	private int starTotal = 3;
	
	public GameObject hitSounds;	
	public GameObject voiceSounds;
	public GameObject chirpSounds;
	
	/// <summary>
	/// Armed by monsterDied and polled by updateBlocks; checkForWinTime holds the Time.time of that
	/// arming, which starts the settle delay and timeout.
	/// </summary>
	private bool checkForWin = false;
	private float checkForWinTime = 0;
	
	private int currentZone = 1;
	
	/// <summary>
	/// Player's star total when the level loaded, compared with the new total in winLevel.
	/// </summary>
	private int startTotalStars = 0;
	
	
	private Camera viewCamera;
	
	private int levelSetStars = 0;
	
	public GameObject homeWorkStar;
	
	public GameObject loseTextDisplay;
	
	public bool forceCheckSleepMovement = true;
	
	/// <summary>
	/// Stays false until the first Update, which then posts the start notification exactly once.
	/// </summary>
	private bool gameReady = false;
	/// <summary>
	/// Running count of level-select blocks, used as the 1-based number each one is given.
	/// </summary>
	private int levelSelectBlocks = 0;
	
	public virtual void Awake(){
		// Registers this object for both notifications, so posting OnStartGameReady from Update
		// calls back into this same component.
		NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnStartGameReady");
		NotificationCenter.DefaultCenter().AddObserver(gameObject, "UnSleepAllBlocks");
	}

	/// <summary>
	/// The first frame comes after every object's Start, so the scene is ready then.
	/// </summary>
	public virtual void Update(){
		// The start notification waits for Update rather than Start so every other object has run
		// its own Start first; showStars then sees the scene's settings.
		if(!gameReady){
			gameReady = true;
			NotificationCenter.DefaultCenter().PostNotification("OnStartGameReady");
			showStars();
		}
		// Runs every frame, including the first one after the start notification.
		updateBlocks();
	}

	public virtual void UnSleepAllBlocks(){
		// Wakes every rigidbody in the scene, not only the registered blocks.
		Rigidbody[] rb = GameObject.FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
		foreach(Rigidbody rbb in rb){
			rbb.WakeUp();
		}
		
		
	}
	

	public virtual void OnStartGameReady(){
		// When no object of that name exists, an empty one is created so later code can move it;
		// it has no child TextDisplay, so homeWorkDied draws nothing on it.
		loseTextDisplay = GameObject.Find("LoseTextDisplay");
		
		if(loseTextDisplay== null){
			loseTextDisplay = new GameObject("LoseTextDisplay");
		}
		
		// Needs the camera object to exist; homeWorkDied converts hit positions through
		// viewCamera.
		GameObject camera = GameObject.Find("_MainCamera");
		viewCamera = (Camera)camera.GetComponent(typeof(Camera));
		
		
		if(scoreBoard == null){
			GameObject book = GameObject.Find("level_book_PRE");
			if(book != null){
				scoreBoard = (GameScoreBoard)book.GetComponent("GameScoreBoard");
			}else{
				Debug.Log("WARNING : GameScoreBoard not found");
			}
		}
		

		
		GameObject settings = GameObject.Find("_Settings");
		// The settings object must be in the scene; its flag sets whether the win check waits up
		// to 20 or 8 seconds for blocks to sleep.
		LevelSettings settingsManager = settings.GetComponent(typeof(LevelSettings)) as LevelSettings;
		
		forceCheckSleepMovement = settingsManager.forceCheckMovementForComplete;
		
		string setName = "World"+settingsManager.levelWorld + "_level";
		
		currentZone = settingsManager.levelWorld;
		starTotal = ScoreData2.GetInstance().starsPerLevel;
		
		// Snapshot taken before any stars are earned in this level.
		startTotalStars = ScoreData2.GetInstance().getAllStarsAchieved();
		
	}
	
	

	
	public virtual void showFullStars (){
		Debug.Log("showFullStars - starText:" + starText + ", Application.loadedLevelName:" + Application.loadedLevelName);
		checkStarText();
		if(starText != null){
			
			
			// An empty string means no homework was registered, in which case the display is left
			// as it was.
			string displayHomeWorkText = getHomeWorkString();
			
			Debug.Log("    displayHomeWorkText:" + displayHomeWorkText);
			
			if(displayHomeWorkText != string.Empty)starText.DrawText(displayHomeWorkText);
		}
	}
	
	/// <summary>
	/// Resolves starText in three steps: the inspector value, an object named _topStarDisplay in
	/// the scene, or a fresh instance loaded from Resources under that name.
	/// </summary>
	public virtual void checkStarText(){
		if (starText == null) {
			GameObject starObject= GameObject.Find ("_topStarDisplay");
			if (starObject == null) {
				starObject = (GameObject)Instantiate (Resources.Load ("_topStarDisplay"));
				starObject.name = "_topStarDisplay";
			}
			starText = (TextDisplay)starObject.GetComponent (typeof(TextDisplay));
		}
	}
	

	
	public virtual void showStars(){
	
		checkStarText();
		
		int currentstars = 0;
		
		if (starText != null) {
			GameObject settings = GameObject.Find ("_Settings");
			LevelSettings settingsManager = settings.GetComponent (typeof(LevelSettings)) as LevelSettings;
	
			string setName = "World" + settingsManager.levelWorld + "_level";
	
			SceneType type = settingsManager.sceneType;
	
		
		
			// Navigation and select scenes show the player's overall star total, level scenes show
			// this level's homework row, and any other scene type clears the text.
			if (type == SceneType.NAVIGATION) {
				starText.DrawText(ScoreData2.GetInstance ().getAllStarsAchieved () + ">");
			} else if (type == SceneType.SELECT) {
				starText.DrawText(ScoreData2.GetInstance ().getAllStarsAchieved () + ">");
			} else if (type == SceneType.LEVEL) {
				starText.DrawText (getHomeWorkString ());
			} else {
				starText.DrawText (string.Empty);
			}
		}
	}
	
	public virtual void collectBlock(BlockBase block){
		
	
		
		// Every block goes into the main list whatever its type; monsters and homework are also
		// kept in their own lists for isolation.
		blocks.Add(block);
		BLOCK type = block.blockType;
		if(type == BLOCK.MONSTER){
			targetMonsters += 1;
			monsters.Add(block);
		}else if(type == BLOCK.HOMEWORK){
			totalHomework += 1;
			// The star row is redrawn as each homework block registers, so it grows one mark per
			// block during loading.
			string displayHomeWorkText = getHomeWorkString();
			if(displayHomeWorkText != string.Empty){
				checkStarText();
				starText.DrawText(displayHomeWorkText);
			}
			homeWork.Add(block);
		}else if(type == BLOCK.BLOCK){
		}else if(type == BLOCK.LEVELSELECT){
			// Numbers level-select blocks in registration order, 1, 2, 3…, and looks up the level
			// at index number − 1, so the first block gets level 0.
			levelSelectBlocks += 1;
			(block as LevelSelectBlock).setLevelDetails(levelSelectBlocks, LevelManager.GetInstance().GetLevel(levelSelectBlocks-1));
		}
	}
	
	
	public virtual void monsterDied() {
		killedMonsters++;
		// Uses >= so further deaths after the target keep re-running the scoring and re-arming the
		// timer.
		if (killedMonsters >= targetMonsters) {
			string levelName = LevelManager.GetInstance().GetCurrentLevel().name;
			int oldSolution = PlayerPrefs.GetInt(levelName + "_stars", 0);
			
			
			int newSolution = 0;
			
			// Example: starTotal 3 and killedHomeWork 1 give 2 stars; with 4 killed the difference
			// is negative, so the award stays 0.
			if((starTotal - killedHomeWork)>=0){
				newSolution = starTotal - killedHomeWork;	
			}
			
			
	    	// A stored score of 0 means no stars have been saved for this level yet, so the
	    	// action-complete report below is sent only then.
	    	if(oldSolution==0){
	    		
	    		
				//get level id
	    		int levelId = LevelManager.GetInstance().currentLevelId;
	    		string[] tapjoyActionIds = new string[200];
				tapjoyActionIds[1] = "TAPJOY_ACTION_ID_1";
				tapjoyActionIds[2] = "TAPJOY_ACTION_ID_2";
				tapjoyActionIds[3] = "TAPJOY_ACTION_ID_3";
				tapjoyActionIds[4] = "TAPJOY_ACTION_ID_4";
				tapjoyActionIds[5] = "TAPJOY_ACTION_ID_5";
				tapjoyActionIds[6] = "TAPJOY_ACTION_ID_6";
				tapjoyActionIds[7] = "TAPJOY_ACTION_ID_7";
				tapjoyActionIds[8] = "TAPJOY_ACTION_ID_8";
				tapjoyActionIds[9] = "TAPJOY_ACTION_ID_9";
				tapjoyActionIds[10] = "TAPJOY_ACTION_ID_10";
				tapjoyActionIds[11] = "TAPJOY_ACTION_ID_11";
				tapjoyActionIds[12] = "TAPJOY_ACTION_ID_12";
				tapjoyActionIds[13] = "TAPJOY_ACTION_ID_13";
				tapjoyActionIds[14] = "TAPJOY_ACTION_ID_14";
				tapjoyActionIds[15] = "TAPJOY_ACTION_ID_15";
				tapjoyActionIds[16] = "TAPJOY_ACTION_ID_16";
				tapjoyActionIds[17] = "TAPJOY_ACTION_ID_17";
				tapjoyActionIds[18] = "TAPJOY_ACTION_ID_18";
				tapjoyActionIds[19] = "TAPJOY_ACTION_ID_19";
				tapjoyActionIds[20] = "TAPJOY_ACTION_ID_20";
				tapjoyActionIds[21] = "TAPJOY_ACTION_ID_21";
				tapjoyActionIds[22] = "TAPJOY_ACTION_ID_22";
				tapjoyActionIds[23] = "TAPJOY_ACTION_ID_23";
				tapjoyActionIds[24] = "TAPJOY_ACTION_ID_24";
				tapjoyActionIds[25] = "TAPJOY_ACTION_ID_25";
				tapjoyActionIds[26] = "TAPJOY_ACTION_ID_26";
				tapjoyActionIds[27] = "TAPJOY_ACTION_ID_27";
				tapjoyActionIds[28] = "TAPJOY_ACTION_ID_28";
				tapjoyActionIds[29] = "TAPJOY_ACTION_ID_29";
				tapjoyActionIds[30] = "TAPJOY_ACTION_ID_30";
				tapjoyActionIds[31] = "TAPJOY_ACTION_ID_31";
				tapjoyActionIds[32] = "TAPJOY_ACTION_ID_32";
				tapjoyActionIds[33] = "TAPJOY_ACTION_ID_33";
				tapjoyActionIds[34] = "TAPJOY_ACTION_ID_34";
				tapjoyActionIds[35] = "TAPJOY_ACTION_ID_35";
				tapjoyActionIds[36] = "TAPJOY_ACTION_ID_36";
				tapjoyActionIds[37] = "TAPJOY_ACTION_ID_37";
				tapjoyActionIds[38] = "TAPJOY_ACTION_ID_38";
				tapjoyActionIds[39] = "TAPJOY_ACTION_ID_39";
				tapjoyActionIds[40] = "TAPJOY_ACTION_ID_40";
				tapjoyActionIds[41] = "TAPJOY_ACTION_ID_41";
				tapjoyActionIds[42] = "TAPJOY_ACTION_ID_42";
				tapjoyActionIds[43] = "TAPJOY_ACTION_ID_43";
				tapjoyActionIds[44] = "TAPJOY_ACTION_ID_44";
				tapjoyActionIds[45] = "TAPJOY_ACTION_ID_45";
				tapjoyActionIds[46] = "TAPJOY_ACTION_ID_46";
				tapjoyActionIds[47] = "TAPJOY_ACTION_ID_47";
				tapjoyActionIds[48] = "TAPJOY_ACTION_ID_48";
				tapjoyActionIds[49] = "TAPJOY_ACTION_ID_49";
				tapjoyActionIds[50] = "TAPJOY_ACTION_ID_50";
				tapjoyActionIds[51] = "TAPJOY_ACTION_ID_51";
				tapjoyActionIds[52] = "TAPJOY_ACTION_ID_52";
				tapjoyActionIds[53] = "TAPJOY_ACTION_ID_53";
				tapjoyActionIds[54] = "TAPJOY_ACTION_ID_54";
				tapjoyActionIds[55] = "TAPJOY_ACTION_ID_55";
				tapjoyActionIds[56] = "TAPJOY_ACTION_ID_56";
				tapjoyActionIds[57] = "TAPJOY_ACTION_ID_57";
				tapjoyActionIds[58] = "TAPJOY_ACTION_ID_58";
				tapjoyActionIds[59] = "TAPJOY_ACTION_ID_59";
				tapjoyActionIds[60] = "TAPJOY_ACTION_ID_60";
				tapjoyActionIds[61] = "TAPJOY_ACTION_ID_61";
				tapjoyActionIds[62] = "TAPJOY_ACTION_ID_62";
				tapjoyActionIds[63] = "TAPJOY_ACTION_ID_63";
				tapjoyActionIds[64] = "TAPJOY_ACTION_ID_64";
				tapjoyActionIds[65] = "TAPJOY_ACTION_ID_65";
				tapjoyActionIds[66] = "TAPJOY_ACTION_ID_66";
				tapjoyActionIds[67] = "TAPJOY_ACTION_ID_67";
				tapjoyActionIds[68] = "TAPJOY_ACTION_ID_68";
				tapjoyActionIds[69] = "TAPJOY_ACTION_ID_69";
				tapjoyActionIds[70] = "TAPJOY_ACTION_ID_70";
				tapjoyActionIds[71] = "TAPJOY_ACTION_ID_71";
				tapjoyActionIds[72] = "TAPJOY_ACTION_ID_72";
				tapjoyActionIds[73] = "TAPJOY_ACTION_ID_73";
				tapjoyActionIds[74] = "TAPJOY_ACTION_ID_74";
				tapjoyActionIds[75] = "TAPJOY_ACTION_ID_75";
				tapjoyActionIds[76] = "TAPJOY_ACTION_ID_76";
				tapjoyActionIds[77] = "TAPJOY_ACTION_ID_77";
				tapjoyActionIds[78] = "TAPJOY_ACTION_ID_78";
				tapjoyActionIds[79] = "TAPJOY_ACTION_ID_79";
				tapjoyActionIds[80] = "TAPJOY_ACTION_ID_80";
				tapjoyActionIds[81] = "TAPJOY_ACTION_ID_81";
				tapjoyActionIds[82] = "TAPJOY_ACTION_ID_82";
				tapjoyActionIds[83] = "TAPJOY_ACTION_ID_83";
				tapjoyActionIds[84] = "TAPJOY_ACTION_ID_84";
				tapjoyActionIds[85] = "TAPJOY_ACTION_ID_85";
		// The table is indexed by levelId + 1, so level id 0 reports entry 1; slots left
		// unassigned are null and are skipped.
		if(tapjoyActionIds[levelId + 1] != null){
			TapjoyManager.GetInstance().tapjoyConnectInstance.Call("actionComplete", new object[]{tapjoyActionIds[levelId + 1]});
		}
	    	}
			// Only a better result is saved, so replaying a level never lowers its stored stars.
			if (newSolution > oldSolution) {
				PlayerPrefs.SetInt(levelName + "_stars", newSolution);
			}
			
			checkForWinTime = Time.time;
			// The win check is armed only when stars remain and the level has not already ended; a
			// 0-star finish leaves the end to hwDisplay.
			if(newSolution > 0 && levelComplete == false && checkForWin == false)checkForWin = true;
		}
	}
	
	/// <summary>
	/// Spawns a star that flies from the hit point to a slot in the star row, shows the star-loss
	/// banner, then after 2 seconds redraws the row and may end the level.
	/// </summary>
	public virtual void homeWorkDied(Vector3 pos) {
		killedHomeWork++;
		GameObject p = (GameObject)Instantiate(homeWorkStar, new Vector3(0,0,0), Quaternion.AngleAxis(90,new Vector3(1,0,0)));
		BadStarDisplay q = p.GetComponent(typeof(BadStarDisplay)) as BadStarDisplay;
		Vector3 vp = viewCamera.WorldToViewportPoint(pos);
		if(q!= null){
			
			// Slots are filled from right to left as losses mount: first loss at x 4.17, second at
			// −0.26, third at −4.8; for any other count the target is left unchanged.
			switch (killedHomeWork){
				case 3:
					q.targetLoc = new Vector3(-4.8f,45,134);
					break;
				case 2:
					q.targetLoc = new Vector3(-0.26f,45,134);
					break;
				case 1:
					q.targetLoc = new Vector3(4.17f,45,134);
					break;
			}

			// Maps viewport 0..1 to −35..35 around the centre, e.g. a hit at the right edge (vp.x
			// 1) starts at x 35, at the same depth as the targets.
			q.initialize(new Vector3((vp.x-0.5f)*70,(vp.y-0.5f)*70,134));
			
		}
		
		if(loseTextDisplay != null){
			Component[] texts = loseTextDisplay.GetComponentsInChildren(typeof(TextDisplay),true);
			foreach(Component text in texts){
			
				TextDisplay td = text as TextDisplay;
				if(td.gameObject.name == "starloss")td.DrawText("="+killedHomeWork + "<");
			}
			// Cancelling the pending wipe means a second loss within 2 seconds restarts the
			// banner's timer instead of hiding it early.
			CancelInvoke("wipeLoseTextDisplay");
			
			Vector3 losePosition = loseTextDisplay.transform.position;
			// The banner is snapped up to y 14 and bounces down to y 8; wipeLoseTextDisplay later
			// eases it back to 14.
			losePosition.y = 14;
			loseTextDisplay.transform.position = losePosition;
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("time", 0.8f);
			moveArgs.Add("y", 8);
			moveArgs.Add("easeType", "bounce");
			iTween.MoveTo(loseTextDisplay, moveArgs);
			Invoke("wipeLoseTextDisplay",2);
		}
		Invoke("hwDisplay",2);
		
		
		
		print("home work killed " + killedHomeWork);
	}
	
	public virtual void wipeLoseTextDisplay(){
		Hashtable moveArgs = new Hashtable();
		moveArgs.Add("time", 0.8f);
		moveArgs.Add("y", 14);
		moveArgs.Add("easeType", "easeInBack");
		iTween.MoveTo(loseTextDisplay, moveArgs);
	}
	
	public virtual void hwDisplay(){
		string displayHomeWorkText = getHomeWorkString();
		Debug.Log("test4");
		
		starText.DrawText(displayHomeWorkText);
		// Losing every homework block ends the level as a loss unless a win or loss has already
		// been recorded.
		if(killedHomeWork >= totalHomework && levelComplete == false)endGameLose();
	}
	
	public virtual void winLevel() {
		
		Debug.Log("winLevel");
		// All scoring, achievements and scene changes here need a score board; without one only
		// levelComplete is set.
		if(scoreBoard!= null){
			string displayHomeWorkText = getHomeWorkString();
			
			submitShots();
			scoreBoard.setScoreString(displayHomeWorkText);
			scoreBoard.endLevelSuccess();
			
			int totalStars = ScoreData2.GetInstance().getAllStarsAchieved();
			
			// Stores a flag once the player's total reaches 12 stars.
			if(totalStars >= 12)PlayerPrefs.SetString ("hasOver12","yes");	
			
			
			scoreBoard.setTotalDisplay(totalStars + ">");
			
			string cross;
			if(totalStars >= startTotalStars)cross = "total_stars";
			
			
			
			if(totalStars >= 6)AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.TRAINING);
			
			
			GamePlayType gpType = AchievementHandler.gamePlayType;
			
			if(gpType == GamePlayType.IOS){
				int lock2limit = ScoreData2.GetInstance().getLockLimit(1);
				
				// Reports partial progress toward each zone unlock as a percentage, e.g. 6 stars
				// against a limit of 12 reports 50.
				if(totalStars >= lock2limit)AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2,100);
				else AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2,100*totalStars*1.0f/(lock2limit*1.0f));
				
				int lock3limit = ScoreData2.GetInstance().getLockLimit(2);
				if(totalStars >= lock3limit)AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_3);
				else AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_3,100*totalStars*1.0f/(lock3limit*1.0f));
				
				int lock4limit = ScoreData2.GetInstance().getLockLimit(3);
				print("lock4:" + lock4limit);
				if(totalStars >= lock4limit)AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_4);
				else AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_4,100*totalStars*1.0f/(lock4limit*1.0f));
			}
			
			
			
			float completionLevel = 0;
			
				 // Zones are numbered from 1 but ScoreData2 takes a 0-based index, hence
				 // currentZone − 1; zone 10 reports under the zone 1 achievements.
				 completionLevel = ScoreData2.GetInstance().getZoneCompletionStatus(currentZone-1);
				switch(currentZone){
					case 1:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1,completionLevel);
						break;
					case 2:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_2,completionLevel);
						break;
					case 3:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_3,completionLevel);
						break;
					case 4:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_4,completionLevel);
						break;
					case 10:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1,completionLevel);
						break;
				}
				
				completionLevel = ScoreData2.GetInstance().getZoneCompletionStatusStars(currentZone-1);
				switch(currentZone){
					case 1:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL,completionLevel);
						break;
					case 2:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL,completionLevel);
						break;
					case 3:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL,completionLevel);
						break;
					case 4:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL,completionLevel);
						break;
					case 10:
						AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL,completionLevel);
						break;
				}
			
			
			
			// Earning every star loads the all-stars scene first; otherwise the all-levels scene
			// is shown once, with the flag keyed by the number of level sets.
			if(ScoreData2.GetInstance().getAllStarsAchieved() == ScoreData2.GetInstance().getAllStarsTotal()){
				Application.LoadLevel("CompletedAllStars");
			}else if(ScoreData2.GetInstance().getAllZonesCompleted() && PlayerPrefs.GetInt("SeenCompletedAllLevels_" + LevelManager.GetInstance().sets.length, 0)==0){
				Application.LoadLevel("CompletedAllLevels");
				PlayerPrefs.SetInt("SeenCompletedAllLevels_" + LevelManager.GetInstance().sets.length,1);
			}
		}
		
		levelComplete = true;
	}
	
	public virtual void submitShots(){
		
		PeaShooter peaShooter = null;
		
		// Creates the shooter object when none exists; a fresh PeaShooter is then asked for its
		// shot count.
		GameObject levelShooter = GameObject.Find("_LevelShooter");
		if(levelShooter == null){
			levelShooter = new GameObject("_LevelShooter");
			peaShooter = levelShooter.AddComponent("PeaShooter") as PeaShooter;
		}else peaShooter = levelShooter.GetComponent(typeof(PeaShooter)) as PeaShooter;
		
		int totalShots = peaShooter.getTotalShots();
		
		string levelName = LevelManager.GetInstance().GetCurrentLevel().name;
		int oldSolution = PlayerPrefs.GetInt(levelName+"_shots", 0);
		
		bool perfectLevel = false;
		// A best shot count is kept only for levels finished with no homework lost; it replaces
		// the stored value when none exists (0) or when fewer shots were used.
		if (killedHomeWork == 0) {
			perfectLevel = true;
			if(oldSolution <= 0 || oldSolution > totalShots){
				PlayerPrefs.SetInt(levelName+"_shots", totalShots);
				oldSolution = totalShots;
			}
		}
		
		// Outside a perfect level, oldSolution is still the stored best, so the board can compare
		// against it.
		scoreBoard.setShotsTaken(totalShots,oldSolution, perfectLevel);
	}
	
	public virtual void endGameLose() {
		
		string displayHomeWorkText = getHomeWorkString();
		
		if(scoreBoard!= null){
			submitShots();
			scoreBoard.setScoreString(displayHomeWorkText);
			scoreBoard.endLevelFailure();
			
			int totalStars = ScoreData2.GetInstance().getAllStarsAchieved();
			// Unlike winLevel, the total here is drawn with a space before the marker.
			scoreBoard.setTotalDisplay(totalStars + " >");	
		}
		
		levelComplete = true;
	}
	
	/// <summary>
	/// Builds one mark per homework block, survivors as '&gt;' and losses as '&lt;', by prepending
	/// in order; e.g. 3 blocks with 1 lost gives i=1 '&lt;', i=2 '&gt;&lt;', i=3 '&gt;&gt;&lt;'.
	/// </summary>
	public virtual string getHomeWorkString(){
		string returnString = string.Empty;
		for(int i = 1; i <= totalHomework; i++){
			
				if( i > killedHomeWork)
				returnString = ">"  + returnString; 
				else returnString = "<" + returnString;
	
		}
		return returnString;
	}
	
	public virtual void createExplosion(float radius, Vector3 position) {
		
		int length = blocks.length;
		int j = 0;
		
		// Passes the blast only to blocks not already dead; each block applies radius and position
		// itself.
		for(int i = 0; i < length; i++){

			BlockBase block = blocks.Get(i) as BlockBase;
			
			
			if(block.isDead() == false){
				block.newExplosion(radius, position);
				
			}
		}
	}
	
	public virtual void updateBlocks() {
		
		
		
		// Walks the list with a read index j that advances only when a block is kept, so a removal
		// shifts the next block into slot j; e.g. [A dead, B live] removes A, then reads B at
		// index 0.
		bool areAllBlocksSleeping = true;
		int s = blocks.length;
		int j = 0;
		bool allMonstersDead = true;
		for(int i = 0; i < s; i++){
			
			BlockBase block = blocks.Get(j) as BlockBase;
			if(block != null){
				
				bool isDead = block.isDead();
				// The flag stays true only when no block in the list reported being alive this
				// frame.
				if(!isDead)allMonstersDead = false;
				
				if(!block.isSleeping())
				areAllBlocksSleeping = false;
				
				if(isDead){
					blocks.RemoveAt(j);	
					// A dead block is removed before it is rendered dead, so each dead block is
					// rendered once.
					block.renderDead();
				}else{
					if(block.useUpdateRoutine)block.updateBlock();
					j++;
				}
			}else{
				
				blocks.RemoveAt(j);	
			}
		}

		// The end check waits 0.8 seconds after the last monster death so the physics can start
		// settling.
		if(checkForWin && Time.time - checkForWinTime > 0.8f){
			float cutTime = 8;
			// If blocks are still moving after the cut time (20 seconds with forced checking, else
			// 8), they are treated as settled so the level can still end.
			if(forceCheckSleepMovement)cutTime = 20;
			if(!areAllBlocksSleeping && (Time.time - checkForWinTime > cutTime)){
				
				Debug.Log("no more check time");
				areAllBlocksSleeping = true;
			}
			if(checkForWin){
              	if (areAllBlocksSleeping && levelComplete == false) {
              		Debug.Log("all sleeping");
              		// The level is lost if nothing in the list is still alive when everything
              		// settles; otherwise it is won.
              		if(allMonstersDead)endGameLose();else winLevel();
              	}
			}
		}
	}
	
	public virtual void isolateMonsters(){
		
		// The array is sized before null entries are removed, so slots for removed monsters stay
		// null in what is passed to the camera.
		GameObject[] gos = new GameObject[monsters.length]; 
		int j = 0;
		for(int i = 0; i < gos.Length; i++){
			if((monsters.Get(j) as BlockBase) == null){
				monsters.RemoveAt(j);
			}else{
				
				BlockBase b = (monsters.Get(j) as BlockBase);
				print("found block " + monsters.Get(j));
				if(monsters.Get(j) != null)gos[i] = b.gameObject;
				else print("it was null");
				
				
				 j++;
			}
		}
		IsolationCamera.IsolateGroup(gos);
		
	}
	
	public virtual void isolateHomeWork(){
		
		// Unlike isolateMonsters, null entries are kept in the list and leave a null slot at their
		// own index.
		GameObject[] gos = new GameObject[homeWork.length]; 
		
		for(int i = 0; i < homeWork.length; i++){
			BlockBase b = (homeWork.Get(i) as BlockBase);
			print("found hm block " + b);
			if(b != null)gos[i] = b.gameObject;
			else print("it was null");
		}
		IsolationCamera.IsolateGroup(gos);
		
	}
}

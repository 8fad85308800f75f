/*
 * Tracks achievement progress in PlayerPrefs and shows a sliding banner when an achievement
 * completes. AchievementHandler maps each GCACHIEVEMENTS value to a string id according to the
 * static gamePlayType. It stores progress as a float under "local_" plus that id, and when a
 * report first reaches 100 it passes the id's description text to DisplayAchievement.
 * DisplayAchievement is one persistent object that shows a single banner at a time: it slides up,
 * waits, slides down and then takes the next queued text, so reports that arrive while a banner is
 * up wait their turn.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AchievementHandler : MonoBehaviour
{
	public string stem = "com.renrorel.amonsteratemyhomework.";
	private Transform aTrans;
	private Vector3 showLoc;
	public TextDisplay textName;
	public TextDisplay textTitle;
	private HashArray achievementQueue = new HashArray();
	private bool activeAchievement;
	public GamePlayType forceType = GamePlayType.IOS;
	private float achievementXtra;
	/// <summary>
	/// Shared by all instances and read by every name and description lookup; changing it changes
	/// which ids, and so which PlayerPrefs keys, are read and written.
	/// </summary>
	public static GamePlayType gamePlayType = GamePlayType.IOS;
	private static AchievementHandler instance;
	/// <summary>
	/// Creates a new GameObject holding the handler on first use, or again after the previous one
	/// was destroyed, since Unity's bool conversion treats a destroyed object as false. It is not
	/// marked DontDestroyOnLoad here, so a scene load can destroy it and the next call builds a
	/// fresh one.
	/// </summary>
	public static AchievementHandler GetInstance()
	{
		if (!instance)
		{
			GameObject go = new GameObject("AchievmentDisplay");
			instance = (AchievementHandler)go.AddComponent(typeof(AchievementHandler));
		}
		return instance;
	}
	public virtual void Start()
	{
	}
	public virtual void EventsStarted()
	{
	}
	/// <summary>
	/// Resets each listed achievement to 0 under the ids of the current gamePlayType; progress
	/// stored under the other gameplay type's ids is left as it is.
	/// </summary>
	public virtual void wipeAchievements()
	{
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.SHOOT_300), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.HIDDEN_SWITCH), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_2), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_3), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_4), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_5), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_2), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_3), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_4), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_5), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_5_FULL), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_IN_THREE), 0);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.TRAINING), 0);
	}
	/// <summary>
	/// Shorthand for full completion; 100 is the value at which isAchieved and the banner treat an
	/// achievement as done.
	/// </summary>
	public virtual void reportAchievement(GCACHIEVEMENTS achievement)
	{
		reportAchievement(achievement, 100f);
	}
	/// <summary>
	/// Progress only rises: a score not above the stored one is ignored, so a repeat report of 100
	/// shows no banner and grants no tokens. Example: stored 0, a report of 40 stores 40 silently;
	/// a report of 100 then shows the banner, pays any reward and stores 100; a later 100 does
	/// nothing.
	/// </summary>
	public virtual void reportAchievement(GCACHIEVEMENTS achievement, float newScore)
	{
		string achievementString = GetAchievementName(achievement);
		// Defaults to 0 when the key was never written, so the first positive report always
		// counts.
		float currentPercentComplete = PlayerPrefs.GetFloat("local_" + achievementString, 0);
		if (newScore > currentPercentComplete)
		{
			// The banner is queued before the store below, with its text taken from
			// GetAchievementDescription for the same id.
			if (newScore >= 100f)
			{
				displayAchievement(achievementString);
			}
			// Payout matches on the id string, so it depends on gamePlayType; under IOS_LITE,
			// COMPLETE_ZONE_1_FULL maps to an _xmas id that is not listed here.
			switch (achievementString)
			{
				case "com.renrorel.amonsteratemyhomework.completegrade5full":
				case "complete_zone_1_full":
				case "complete_zone_2_full":
				case "complete_zone_3_full":
				case "complete_zone_4_full":
					int amount = 10;
					// Tokens are credited before the window opens, so the message reports an
					// amount that is already added.
					CurrencyManager.GetInstance().AddCurrency(amount);
					WindowSystem.GetInstance().launchWindow("IntermediateWindow", "You have just earned " + amount + " Monster Tokens!", "ok");
					break;
			}
			// Saved after the reward, so on the next report the comparison above blocks a second
			// payout.
			PlayerPrefs.SetFloat("local_" + achievementString, newScore);
			if (newScore >= 100f)
			{
				var data = new Hashtable();
				data["complete_level_three_stars"] = 1048362;
				data["complete_train_levels"] = 1048372;
				data["unlock_zone_2"] = 1048402;
				data["unlock_zone_3"] = 1048432;
				data["unlock_zone_4"] = 1048462;
				data["complete_zone_1"] = 1048382;
				data["complete_zone_2"] = 1048412;
				data["complete_zone_3"] = 1048442;
				data["complete_zone_4"] = 1048472;
				data["complete_zone_1_full"] = 1048392;
				data["complete_zone_2_full"] = 1048422;
				data["complete_zone_3_full"] = 1048452;
				data["complete_zone_4_full"] = 1048482;
				data["hidden_switch"] = 1048542;
				data["shoot_300"] = 1048532;
			}
		}
	}
	/// <summary>
	/// Takes an id, not an enum value; an id with no description shows the literal text "null".
	/// </summary>
	public virtual void displayAchievement(string id)
	{
		DisplayAchievement.GetInstance().showAchievement(GetAchievementDescription(id));
	}
	/// <summary>
	/// Logs the stored value on each call and returns true only once progress reaches 100, so a
	/// partial report such as 50 reads as not achieved.
	/// </summary>
	public virtual bool isAchieved(GCACHIEVEMENTS ach)
	{
		string achievementString = GetAchievementName(ach);
		Debug.Log("display achievement " + PlayerPrefs.GetFloat("local_" + achievementString, 0));
		return PlayerPrefs.GetFloat("local_" + achievementString, 0) >= 100f;
	}
	/// <summary>
	/// The IOS branch maps 18 enum values and the IOS_LITE branch 14; values a branch does not list
	/// leave s unchanged. Any other gameplay type returns the literal "null", which all
	/// achievements would then share as one key.
	/// </summary>
	public virtual string GetAchievementName(GCACHIEVEMENTS ach)
	{
		string s = string.Empty;
		switch (gamePlayType)
		{
			case GamePlayType.IOS:
				switch (ach)
				{
					case GCACHIEVEMENTS.SHOOT_300:
						s = "shoot_300";
						break;
					case GCACHIEVEMENTS.HIDDEN_SWITCH:
						s = "hidden_switch";
						break;
					case GCACHIEVEMENTS.UNLOCK_ZONE_2:
						s = "unlock_zone_2";
						break;
					case GCACHIEVEMENTS.UNLOCK_ZONE_3:
						s = "unlock_zone_3";
						break;
					case GCACHIEVEMENTS.UNLOCK_ZONE_4:
						s = "unlock_zone_4";
						break;
					case GCACHIEVEMENTS.UNLOCK_ZONE_5:
						s = "com.renrorel.amonsteratemyhomework.unlockgrade5";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_1:
						s = "complete_zone_1";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_2:
						s = "complete_zone_2";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_3:
						s = "complete_zone_3";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_4:
						s = "complete_zone_4";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_5:
						s = "com.renrorel.amonsteratemyhomework.completegrade5";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
						s = "complete_zone_1_full";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL:
						s = "complete_zone_2_full";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL:
						s = "complete_zone_3_full";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL:
						s = "complete_zone_4_full";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_5_FULL:
						s = "com.renrorel.amonsteratemyhomework.completegrade5full";
						break;
					case GCACHIEVEMENTS.COMPLETE_IN_THREE:
						s = "complete_level_three_stars";
						break;
					case GCACHIEVEMENTS.TRAINING:
						s = "complete_train_levels";
						break;
				}
				return s;
			// Some lite ids carry an _xmas suffix, so their progress is kept under keys separate
			// from the IOS ones for the same enum value.
			case GamePlayType.IOS_LITE:
				switch (ach)
				{
					case GCACHIEVEMENTS.HIDDEN_SWITCH:
						s = "hidden_switch";
						break;
					case GCACHIEVEMENTS.UNLOCK_ZONE_2:
						s = "unlock_zone_2";
						break;
					case GCACHIEVEMENTS.UNLOCK_ZONE_3:
						s = "unlock_zone_3";
						break;
					case GCACHIEVEMENTS.UNLOCK_ZONE_4:
						s = "unlock_zone_4";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_1:
						s = "complete_zone_1_xmas";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_2:
						s = "complete_zone_2";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_3:
						s = "complete_zone_3";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_4:
						s = "complete_zone_4";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
						s = "complete_zone_1_full_xmas";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL:
						s = "complete_zone_2_full";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL:
						s = "complete_zone_3_full";
						break;
					case GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL:
						s = "complete_zone_4_full";
						break;
					case GCACHIEVEMENTS.COMPLETE_IN_THREE:
						s = "complete_level_three_stars_xmas";
						break;
					case GCACHIEVEMENTS.TRAINING:
						s = "complete_train_levels_xmas";
						break;
				}
				return s;
			default:
				return "null";
		}
	}
	/// <summary>
	/// Chains the name lookup and the description lookup, both under the current gamePlayType.
	/// </summary>
	public virtual string getPassDescription(GCACHIEVEMENTS ach)
	{
		string achievementString = GetAchievementName(ach);
		return GetAchievementDescription(achievementString);
	}
	public virtual string getNotPassDescription(GCACHIEVEMENTS ach)
	{
		string achievementString = GetAchievementName(ach);
		return GetNoAchievementDescription(achievementString);
	}
	/// <summary>
	/// Keys on the string id, so it expects ids produced by GetAchievementName under the same
	/// gamePlayType. It returns the text "null" when no case matches, including for any gameplay
	/// type other than the two listed.
	/// </summary>
	public virtual string GetAchievementDescription(string ach)
	{
		string s = string.Empty;
		switch (gamePlayType)
		{
			case GamePlayType.IOS:
				switch (ach)
				{
					case "shoot_300":
						s = "shot 300 balls";
						break;
					case "hidden_switch":
						s = "Found a hidden switch";
						break;
					case "unlock_zone_2":
						s = "Grade 2 unlocked";
						break;
					case "unlock_zone_3":
						s = "Grade 3 unlocked";
						break;
					case "unlock_zone_4":
						s = "Grade 4 unlocked";
						break;
					case "com.renrorel.amonsteratemyhomework.unlockgrade5":
						s = "Grade 5 unlocked";
						break;
					case "complete_zone_1":
						s = "Grade 1 completed";
						break;
					case "complete_zone_2":
						s = "Grade 2 completed";
						break;
					case "complete_zone_3":
						s = "Grade 3 completed";
						break;
					case "complete_zone_4":
						s = "Grade 4 completed";
						break;
					case "com.renrorel.amonsteratemyhomework.completegrade5":
						s = "Grade 5 completed";
						break;
					case "complete_zone_1_full":
						s = "Grade 1 Perfect >>>";
						break;
					case "complete_zone_2_full":
						s = "Grade 2 Perfect >>>";
						break;
					case "complete_zone_3_full":
						s = "Grade 3 Perfect >>>";
						break;
					case "complete_zone_4_full":
						s = "Grade 4 Perfect >>>";
						break;
					case "com.renrorel.amonsteratemyhomework.completegrade5full":
						s = "Grade 5 Perfect >>>";
						break;
					case "complete_level_three_stars":
						s = "Level completed with >>>";
						break;
					case "complete_train_levels":
						s = "Training complete";
						break;
				}
				break;
			case GamePlayType.IOS_LITE:
				switch (ach)
				{
					case "shoot_10000_xmas":
						s = "> WTF > 10000";
						break;
					case "shoot_2000_xmas":
						s = "crazy 2000 balls";
						break;
					case "shoot_300_xmas":
						s = "shot 300 balls";
						break;
					case "hidden_switch":
						s = "Found a hidden switch";
						break;
					case "unlock_zone_2":
						s = "Zone 2 unlocked";
						break;
					case "unlock_zone_3":
						s = "Zone 3 unlocked";
						break;
					case "complete_zone_1_xmas":
						s = "Lite complete";
						break;
					case "complete_zone_2":
						s = "Zone 2 completed";
						break;
					case "complete_zone_3":
						s = "Zone 3 completed";
						break;
					case "complete_zone_1_full_xmas":
						s = "Perfect All Levels";
						break;
					case "complete_zone_2_full":
						s = "zone 2 completed >>>";
						break;
					case "complete_zone_3_full":
						s = "zone 3 completed >>>";
						break;
					case "complete_level_three_stars_xmas":
						s = "Level completed with >>>";
						break;
					case "complete_train_levels_xmas":
						s = "Training complete";
						break;
				}
				break;
		}
		return (s != string.Empty) ? s : "null";
	}
	/// <summary>
	/// Text for an achievement not yet earned, built the same way; in the lite branch every text
	/// equals its earned counterpart.
	/// </summary>
	public virtual string GetNoAchievementDescription(string ach)
	{
		string s = string.Empty;
		switch (gamePlayType)
		{
			case GamePlayType.IOS:
				switch (ach)
				{
					case "shoot_300":
						// Secret achievements show a placeholder until they are earned.
						s = "<<< hidden <<<";
						break;
					case "hidden_switch":
						s = "<<< hidden <<<";
						break;
					case "unlock_zone_2":
						s = "Unlock Grade 2";
						break;
					case "unlock_zone_3":
						s = "Unlock Grade 3";
						break;
					case "unlock_zone_4":
						s = "Unlock Grade 4";
						break;
					case "com.renrorel.amonsteratemyhomework.unlockgrade5":
						s = "Unlock Grade 5";
						break;
					case "complete_zone_1":
						s = "complete Grade 1";
						break;
					case "complete_zone_2":
						s = "complete Grade 2";
						break;
					case "complete_zone_3":
						s = "complete Grade 3";
						break;
					case "complete_zone_4":
						s = "complete Grade 4";
						break;
					case "com.renrorel.amonsteratemyhomework.completegrade5":
						s = "complete Grade 5";
						break;
					case "complete_zone_1_full":
						s = "Grade 1 perfect >>>";
						break;
					case "complete_zone_2_full":
						s = "Grade 2 perfect >>>";
						break;
					case "complete_zone_3_full":
						s = "Grade 3 Perfect >>>";
						break;
					case "complete_zone_4_full":
						s = "Grade 4 Perfect >>>";
						break;
					case "com.renrorel.amonsteratemyhomework.completegrade5full":
						s = "Grade 5 Perfect >>>";
						break;
					case "complete_level_three_stars":
						s = "Complete any level with >>>";
						break;
					case "complete_train_levels":
						s = "get 6> to complete training";
						break;
				}
				break;
			case GamePlayType.IOS_LITE:
				switch (ach)
				{
					case "shoot_10000_xmas":
						s = "> WTF > 10000";
						break;
					case "shoot_2000_xmas":
						s = "crazy 2000 balls";
						break;
					case "shoot_300_xmas":
						s = "shot 300 balls";
						break;
					case "hidden_switch":
						s = "Found a hidden switch";
						break;
					case "unlock_zone_2":
						s = "Zone 2 unlocked";
						break;
					case "unlock_zone_3":
						s = "Zone 3 unlocked";
						break;
					case "complete_zone_1_xmas":
						s = "Lite complete";
						break;
					case "complete_zone_2":
						s = "Zone 2 completed";
						break;
					case "complete_zone_3":
						s = "Zone 3 completed";
						break;
					case "complete_zone_1_full_xmas":
						s = "Perfect All Levels";
						break;
					case "complete_zone_2_full":
						s = "zone 2 completed >>>";
						break;
					case "complete_zone_3_full":
						s = "zone 3 completed >>>";
						break;
					case "complete_level_three_stars_xmas":
						s = "Level completed with >>>";
						break;
					case "complete_train_levels_xmas":
						s = "Training complete";
						break;
				}
				break;
		}
		return (s != string.Empty) ? s : "null";
	}
}
/// <summary>
/// Shows one banner at a time; isOnDisplay serves as the busy flag and myQueue holds texts that
/// arrived while it was busy.
/// </summary>
[Serializable]
public class DisplayAchievement : MonoBehaviour
{
	private static DisplayAchievement instance;
	public HashArray myQueue = new HashArray();
	/// <summary>
	/// World y positions of the shown and hidden banner; the object tweens between them.
	/// </summary>
	public float displayY = -4;
	public float hideY = -6;
	public TextDisplay displayText;
	/// <summary>
	/// Starts true so texts sent before Start runs are queued rather than shown; checkStart clears
	/// it and shows the first queued text.
	/// </summary>
	public bool isOnDisplay = true;
	public GameObject particle;
	/// <summary>
	/// Reuses a scene object named "DisplayAchievement", else instantiates the Resources prefab of
	/// that name, then makes sure it has this component. init runs here, and Start runs init again
	/// when Unity starts the component.
	/// </summary>
	public static DisplayAchievement GetInstance()
	{
		if (!instance)
		{
			GameObject go = GameObject.Find("DisplayAchievement");
			if (go == null)
			{
				go = (GameObject)Instantiate(Resources.Load("DisplayAchievement"));
				go.name = "DisplayAchievement";
			}
			instance = (DisplayAchievement)go.GetComponent(typeof(DisplayAchievement));
			if (instance == null)
			{
				instance = (DisplayAchievement)go.AddComponent(typeof(DisplayAchievement));
			}
			instance.init();
		}
		return instance;
	}
	/// <summary>
	/// Keeps the object across scene loads and parks it at hideY with every child renderer,
	/// inactive ones included, disabled.
	/// </summary>
	public virtual void init()
	{
		DontDestroyOnLoad(gameObject);
		Vector3 v = transform.position;
		v.y = hideY;
		transform.position = v;
		var comps = gameObject.GetComponentsInChildren(typeof(Renderer), true);
		foreach (Component comp in comps)
		{
			var renderer = comp as Renderer;
			renderer.enabled = false;
		}
	}
	public virtual void Start()
	{
		init();
		checkStart();
	}
	/// <summary>
	/// Clears the busy flag before calling showAchievement, which would otherwise put the text back
	/// in the queue.
	/// </summary>
	public virtual void checkStart()
	{
		if (myQueue.length >= 1)
		{
			string str = (string)myQueue.Get(0);
			myQueue.RemoveAt(0);
			isOnDisplay = false;
			showAchievement(str);
		}
		else
		{
			isOnDisplay = false;
		}
	}
	/// <summary>
	/// Last step of a display cycle: resets position and renderers, frees the display and starts
	/// the next queued text, so queued items play one after another in arrival order.
	/// </summary>
	public virtual void hideImmediate()
	{
		isOnDisplay = false;
		Vector3 v = transform.position;
		v.y = hideY;
		transform.position = v;
		var comps = gameObject.GetComponentsInChildren(typeof(Renderer), true);
		foreach (Component comp in comps)
		{
			Renderer mesh = comp as Renderer;
			mesh.enabled = false;
		}
		if (myQueue.length >= 1)
		{
			var str = (string)myQueue.Get(0);
			myQueue.RemoveAt(0);
			showAchievement(str);
		}
	}
	/// <summary>
	/// The text arrives as an object and is cast to string for drawing. Once shown: slide up over
	/// 0.6 s, hideAchievement after 6 s, slide down over 0.6 s, hideImmediate at 6.75 s.
	/// </summary>
	public virtual void showAchievement(object str)
	{
		if (isOnDisplay)
		{
			myQueue.Add(str);
		}
		else
		{
			isOnDisplay = true;
			var au = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
			if (au != null && SoundControlButton.soundEnabled)
			{
				au.Play();
			}
			// Snaps to hideY first so the tween always starts from below, wherever the banner was
			// left.
			Vector3 v = transform.position;
			v.y = hideY;
			transform.position = v;
			if (displayText != null)
			{
				displayText.DrawText((string)str);
			}
			var comps = gameObject.GetComponentsInChildren(typeof(Renderer), true);
			foreach (Component comp in comps)
			{
				var mesh = comp as Renderer;
				mesh.enabled = true;
			}
			if (particle != null)
			{
				// Spawned at a fixed world point and on this object's layer so the same cameras
				// render it; it is not parented to the banner.
				GameObject parts = (GameObject)Instantiate(particle, new Vector3(-2, -8, 2), Quaternion.identity);
				parts.layer = gameObject.layer;
			}
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("y", displayY);
			moveArgs.Add("time", 0.6f);
			moveArgs.Add("easetype", "easeOutBack");
			iTween.MoveTo(gameObject, moveArgs);
			// Invoke looks the method up by name, so renaming hideAchievement breaks this call
			// without a compile error.
			Invoke("hideAchievement", 6);
		}
	}
	public virtual void hideAchievement()
	{
		Hashtable moveArgs = new Hashtable();
		moveArgs.Add("y", hideY);
		moveArgs.Add("time", 0.6f);
		moveArgs.Add("easetype", "easeInBack");
		iTween.MoveTo(gameObject, moveArgs);
		// 0.75 s gives the 0.6 s tween time to finish before the position snaps back and the next
		// text starts.
		Invoke("hideImmediate", 0.75f);
	}
}

/*
 * Sums and rates per-level star counts kept in PlayerPrefs under keys like "World2_level7_stars".
 * The LevelNames components on child objects act as the list of worlds, and a zone is matched by
 * the child object's name. Awake sets bonusLevelLimit from the play type and the world's
 * levelWorld value, and the star-counting methods read that many levels per world.
 * getCurrentLevelDefinition builds the same key prefix for the loaded scene.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreData : MonoBehaviour
{
	/// <summary>
	/// Number of levels per world that the counting methods read.
	/// </summary>
	private int bonusLevelLimit = 20;

	private int grade = 1;

	public virtual void Awake()
	{
		GameObject settings = GameObject.Find("_Settings");
		LevelSettings levelSettings = settings.GetComponent(typeof(LevelSettings)) as LevelSettings;
		grade = levelSettings.levelWorld;
		GamePlayType gamePlayType = AchievementHandler.gamePlayType;
		if (gamePlayType == GamePlayType.IOS)
		{
			bonusLevelLimit = 20;
			// Only the IOS play type with world 4 counts 25 levels; any play type not listed keeps
			// the default of 20.
			if (grade == 4)
			{
				bonusLevelLimit = 25;
			}
		}
		else if (gamePlayType == GamePlayType.IOS_LITE)
		{
			bonusLevelLimit = 16;
		}
		else if (gamePlayType == GamePlayType.APP)
		{
			bonusLevelLimit = 20;
		}
	}

	public virtual int getLockLimit(int zone)
	{
		int result = 0;
		// Zones outside 1 to 4 fall through and get 0.
		switch (zone)
		{
		case 1:
			result = 0;
			break;
		case 2:
			result = 50;
			break;
		case 3:
			result = 105;
			break;
		case 4:
			result = 160;
			break;
		}
		return result;
	}

	public virtual int getTotalStars()
	{
		int total = 0;
		int world = 1;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren(typeof(LevelNames));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// Worlds are numbered by child count rather than by name, capped at 5; three children
			// with a limit of 20 sum World1 to World3, levels 1 to 20.
			if (world < 6)
			{
				for (int level = 1; level <= bonusLevelLimit; level++)
				{
					string key = "World" + world + "_level" + level;
					int stars = PlayerPrefs.GetInt(key + "_stars", 0);
					total += stars;
				}
				world++;
			}
		}
		Debug.Log("total stars :" + total);
		return total;
	}

	public virtual int getZoneCompletionStatus(int zone)
	{
		float completed = 0f;
		float total = 0f;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren(typeof(LevelNames));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			LevelNames levelNames = componentsInChildren[i] as LevelNames;
			if (levelNames.gameObject.name == "" + zone)
			{
				for (int level = 1; level <= bonusLevelLimit; level++)
				{
					string key = "World" + zone + "_level" + level;
					int stars = PlayerPrefs.GetInt(key + "_stars", 0);
					// Any level with at least one star counts as completed; 7 of 20 gives 100 *
					// 0.35 = 35, with the fraction truncated by the cast.
					if (stars > 0)
					{
						completed++;
					}
					total += 1f;
				}
			}
		}
		return checked((int)(100f * (completed / total)));
	}

	public virtual int getZoneCompletionStatusStars(int zone)
	{
		float completed = 0f;
		float total = 0f;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren(typeof(LevelNames));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			LevelNames levelNames = componentsInChildren[i] as LevelNames;
			if (levelNames.gameObject.name == "" + zone)
			{
				for (int level = 1; level <= bonusLevelLimit; level++)
				{
					string key = "World" + zone + "_level" + level;
					int stars = PlayerPrefs.GetInt(key + "_stars", 0);
					// Only levels with three or more stars count here, so this percentage is never
					// above getZoneCompletionStatus.
					if (stars >= 3)
					{
						completed++;
					}
					total += 1f;
				}
			}
		}
		return checked((int)(100f * (completed / total)));
	}

	public virtual int getZoneStars(int zone)
	{
		int result = 0;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren(typeof(LevelNames));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			LevelNames levelNames = componentsInChildren[i] as LevelNames;
			if (levelNames.gameObject.name == "" + zone)
			{
				for (int level = 1; level <= bonusLevelLimit; level++)
				{
					string key = "World" + zone + "_level" + level;
					int stars = PlayerPrefs.GetInt(key + "_stars", 0);
					result += stars;
				}
			}
		}
		return result;
	}

	public virtual int wipeAllStars()
	{
		int result = 0;
		int world = 1;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren(typeof(LevelNames));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// Always clears 20 levels per world, whatever bonusLevelLimit is, and leaves level 1
			// without a locked flag so each world stays open.
			for (int level = 1; level <= 20; level++)
			{
				string key = "World" + world + "_level" + level;
				PlayerPrefs.SetInt(key + "_stars", 0);
				if (level != 1)
				{
					PlayerPrefs.SetInt(key + "_locked", 1);
				}
			}
			world++;
		}
		return result;
	}

	public virtual string getCurrentLevelDefinition()
	{
		GameObject levelNamesObject = GameObject.Find("_LevelNames");
		string loadedLevel = Application.loadedLevelName;
		// Returned unchanged when the _LevelNames object is missing or no list contains the loaded
		// scene name.
		string definition = "navigation";
		if (levelNamesObject != null)
		{
			Component[] componentsInChildren = levelNamesObject.GetComponentsInChildren(typeof(LevelNames));
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				LevelNames levelNames = componentsInChildren[i] as LevelNames;
				string[] names = levelNames.levelNames;
				int levelNumber = 1;
				string prefix = "World" + levelNames.gameObject.name + "_level";
				for (int j = 0; j < names.Length; j++)
				{
					if (names[j] == loadedLevel)
					{
						// The level number is the 1-based position in the list, and a later match
						// in any list overwrites an earlier one.
						definition = prefix + levelNumber;
					}
					levelNumber++;
				}
			}
		}
		return definition;
	}
}

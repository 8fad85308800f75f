/*
 * Stores player progress in PlayerPrefs as integer keys built from a level name plus "_stars" or
 * "_unlock", and zone flags as "zone<n>_unlock". Reads LevelManager's sets and their levels to
 * derive totals, completion percentages and test states such as a nearly complete zone. A single
 * static instance is created with the class. Its constructor fills a table from old
 * "World<i>_level<n>" keys to current level names and at once copies old star counts across, so
 * that migration reads AchievementHandler.gamePlayType as it stands when the class is initialized.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScoreData2
{
	/// <summary>
	/// Created by the static initializer, so the constructor and its star migration have run before
	/// GetInstance can return.
	/// </summary>
	private static ScoreData2 Instance = new ScoreData2();	
	
	/// <summary>
	/// Maximum stars a level can earn; used for totals and for the perfect-zone checks and setters.
	/// </summary>
	public int starsPerLevel;
	/// <summary>
	/// Maps old level keys to current level names; World 4 keys are not top-level but sit in the
	/// nested "IOS" or "MAC" tables.
	/// </summary>
	public Hashtable oldLevelLinks;
	
	
	ScoreData2()
	{
		starsPerLevel = 3;
		oldLevelLinks = new Hashtable();
		oldLevelLinks["World1_level1"] = "Level1_Training1"; 
		oldLevelLinks["World1_level2"] = "Level2_Training2";
		oldLevelLinks["World1_level3"] = "Level3_Easy3";
		oldLevelLinks["World1_level4"] = "Level4_AngledHomework";
		oldLevelLinks["World1_level5"] = "Level5_SmallTower";
		oldLevelLinks["World1_level6"] = "Level6_Arches";
		oldLevelLinks["World1_level7"] = "Level7_Pyramid";
		oldLevelLinks["World1_level8"] = "Level8_MiniTower";
		oldLevelLinks["World1_level9"] = "Level9_House";
		oldLevelLinks["World1_level10"] = "Level10_DogWithHat";
		oldLevelLinks["World1_level11"] = "Level11_ThreeTowers";
		oldLevelLinks["World1_level12"] = "Level12_MediumTower";
		oldLevelLinks["World1_level13"] = "Level13_HelloApple";
		oldLevelLinks["World1_level14"] = "Level14_CornerPillars";
		oldLevelLinks["World1_level15"] = "Level15_Compact";
		oldLevelLinks["World1_level16"] = "Level16_AppleBridge";
		oldLevelLinks["World1_level17"] = "Level17_MalletCorners";
		oldLevelLinks["World1_level18"] = "Level18_Busy";
		oldLevelLinks["World1_level19"] = "Level19_BigOlTower";
		oldLevelLinks["World1_level20"] = "Level20_Kaboom";
		oldLevelLinks["World2_level1"] = "Level21_BombArch";
		oldLevelLinks["World2_level2"] = "Level22_AppleChunks";
		oldLevelLinks["World2_level3"] = "Level23_BombHats";
		oldLevelLinks["World2_level4"] = "Level24_TwoByThree";
		oldLevelLinks["World2_level5"] = "Level25_HelloRuler";
		oldLevelLinks["World2_level6"] = "Level26_AppleRamp";
		oldLevelLinks["World2_level7"] = "Level27_AppleBombSandwich";
		oldLevelLinks["World2_level8"] = "Level28_ApplesOnTheEdge";
		oldLevelLinks["World2_level9"] = "Level29_RulerCross";
		oldLevelLinks["World2_level10"] = "Level30_RulerPillarTower";
		oldLevelLinks["World2_level11"] = "Level31_SlopeRulerBeams";
		oldLevelLinks["World2_level12"] = "Level32_BombsInTheBasement";
		oldLevelLinks["World2_level13"] = "Level33_WalkThePlank";
		oldLevelLinks["World2_level14"] = "Level34_DivingBoards";
		oldLevelLinks["World2_level15"] = "Level35_HugeGreenPack";
		oldLevelLinks["World2_level16"] = "Level36_CrossBeamTower";
		oldLevelLinks["World2_level17"] = "Level37_PencilSeesaw";
		oldLevelLinks["World2_level18"] = "Level38_PencilsOfDoom";
		oldLevelLinks["World2_level19"] = "Level39_RulerSkyscraper";
		oldLevelLinks["World2_level20"] = "Level40_PencilBagatelle";
		oldLevelLinks["World3_level1"] = "Level41_RulerBarriers";
		oldLevelLinks["World3_level2"] = "Level42_RoundTheOutside";
		oldLevelLinks["World3_level3"] = "Level43_GreenPencilBalance";
		oldLevelLinks["World3_level4"] = "Level44_RulerCage";
		oldLevelLinks["World3_level5"] = "Level45_TheRollingBridge";
		oldLevelLinks["World3_level6"] = "Level46_MonsterSweeper";
		oldLevelLinks["World3_level7"] = "Level47_Bagatelle2";
		oldLevelLinks["World3_level8"] = "Level48_RotorRulers";
		oldLevelLinks["World3_level9"] = "Level49_HiddenSwitch";
		oldLevelLinks["World3_level10"] = "Level50_RadioactiveMonkey";
		oldLevelLinks["World3_level11"] = "Level51_PinkWallBox";
		oldLevelLinks["World3_level12"] = "Level52_FourRulerPushers";
		oldLevelLinks["World3_level13"] = "Level53_FiveRuler";
		oldLevelLinks["World3_level14"] = "Level54_AppleFeeders";
		oldLevelLinks["World3_level15"] = "Level55_JumpTheRuler";
		oldLevelLinks["World3_level16"] = "Level56_WashingMachine";
		oldLevelLinks["World3_level17"] = "Level57_BombCorners";
		oldLevelLinks["World3_level18"] = "Level58_RulerPusherFlipper";
		oldLevelLinks["World3_level19"] = "Level59_ThreeBalancedRulers";
		oldLevelLinks["World3_level20"] = "Level60_TheSwitchMesh";
		// The IOS table lists 25 World 4 levels while the MAC table lists 20, so old levels 21 to
		// 25 of World 4 are migrated only for IOS-type play.
		oldLevelLinks["IOS"] = new Hashtable();
		((Hashtable)oldLevelLinks["IOS"])["World4_level1"] = "Level61_HelloZeroGrav";
		((Hashtable)oldLevelLinks["IOS"])["World4_level2"] = "Level62_SupersizeMe";
		((Hashtable)oldLevelLinks["IOS"])["World4_level3"] = "Level63_ReboundContainer";
		((Hashtable)oldLevelLinks["IOS"])["World4_level4"] = "Level64_GiantHomeworkTower";
		((Hashtable)oldLevelLinks["IOS"])["World4_level5"] = "Level65_GiantHomeworkBalance";
		((Hashtable)oldLevelLinks["IOS"])["World4_level6"] = "Level66_Canyonero";
		((Hashtable)oldLevelLinks["IOS"])["World4_level7"] = "Level67_HomeworkRoof";
		((Hashtable)oldLevelLinks["IOS"])["World4_level8"] = "Level68_HelloPerspex";
		((Hashtable)oldLevelLinks["IOS"])["World4_level9"] = "Level69_TripleRulerSlide";
		((Hashtable)oldLevelLinks["IOS"])["World4_level10"] = "Level70_PencilsInTheSand";
		((Hashtable)oldLevelLinks["IOS"])["World4_level11"] = "Level71_WobblyTower";
		((Hashtable)oldLevelLinks["IOS"])["World4_level12"] = "Level72_FiveRulerSwitch";
		((Hashtable)oldLevelLinks["IOS"])["World4_level13"] = "Level73_TheBombRoom";
		((Hashtable)oldLevelLinks["IOS"])["World4_level14"] = "Level74_SpinningBox";
		((Hashtable)oldLevelLinks["IOS"])["World4_level15"] = "Level75_RulerShield";
		((Hashtable)oldLevelLinks["IOS"])["World4_level16"] = "Level76_LandingPad";
		((Hashtable)oldLevelLinks["IOS"])["World4_level17"] = "Level77_ZeroBallsGrav";
		((Hashtable)oldLevelLinks["IOS"])["World4_level18"] = "Level78_NarrowRuler";
		((Hashtable)oldLevelLinks["IOS"])["World4_level19"] = "Level79_ReversePyramid";
		((Hashtable)oldLevelLinks["IOS"])["World4_level20"] = "Level80_StructureOnBalls";
		((Hashtable)oldLevelLinks["IOS"])["World4_level21"] = "Level81_ThreeRulerDrop";
		((Hashtable)oldLevelLinks["IOS"])["World4_level22"] = "Level82_BridgeComplex";
		((Hashtable)oldLevelLinks["IOS"])["World4_level23"] = "Level83_Catapult";
		((Hashtable)oldLevelLinks["IOS"])["World4_level24"] = "Level84_AroundTheBlock";
		((Hashtable)oldLevelLinks["IOS"])["World4_level25"] = "Level85_PerspexBoxOfPain";

		oldLevelLinks["MAC"] = new Hashtable();
		((Hashtable)oldLevelLinks["MAC"])["World4_level1"] = "Level61_HelloZeroGrav";
		((Hashtable)oldLevelLinks["MAC"])["World4_level2"] = "Level62_SupersizeMe";
		((Hashtable)oldLevelLinks["MAC"])["World4_level3"] = "Level63_ReboundContainer";
		((Hashtable)oldLevelLinks["MAC"])["World4_level4"] = "Level64_GiantHomeworkTower";
		((Hashtable)oldLevelLinks["MAC"])["World4_level5"] = "Level65_GiantHomeworkBalance";
		((Hashtable)oldLevelLinks["MAC"])["World4_level6"] = "Level66_Canyonero";
		((Hashtable)oldLevelLinks["MAC"])["World4_level7"] = "Level67_HomeworkRoof";
		((Hashtable)oldLevelLinks["MAC"])["World4_level8"] = "Level68_HelloPerspex";
		((Hashtable)oldLevelLinks["MAC"])["World4_level9"] = "Level69_TripleRulerSlide";
		((Hashtable)oldLevelLinks["MAC"])["World4_level10"] = "Level70_PencilsInTheSand";
		((Hashtable)oldLevelLinks["MAC"])["World4_level11"] = "Level71_WobblyTower";
		((Hashtable)oldLevelLinks["MAC"])["World4_level12"] = "Level72_FiveRulerSwitch";
		((Hashtable)oldLevelLinks["MAC"])["World4_level13"] = "Level73_TheBombRoom";
		((Hashtable)oldLevelLinks["MAC"])["World4_level14"] = "Level74_SpinningBox";
		((Hashtable)oldLevelLinks["MAC"])["World4_level15"] = "Level75_RulerShield";
		((Hashtable)oldLevelLinks["MAC"])["World4_level16"] = "Level76_LandingPad";
		((Hashtable)oldLevelLinks["MAC"])["World4_level17"] = "Level77_ZeroBallsGrav";
		((Hashtable)oldLevelLinks["MAC"])["World4_level18"] = "Level78_NarrowRuler";
		((Hashtable)oldLevelLinks["MAC"])["World4_level19"] = "Level79_ReversePyramid";
		((Hashtable)oldLevelLinks["MAC"])["World4_level20"] = "Level80_StructureOnBalls";
		// Runs after the table is filled, since the migration looks every old key up in it.
		convertOldStars();
	}
	
	/// <summary>
	/// Copies old star counts forward: for each old key it reads "&lt;old&gt;_stars", finds the
	/// current level name and, if the old count is non-zero and higher than the current one, writes
	/// it and sets that level's "_unlock" to 1. For example, old World2_level3 with 2 stars and
	/// Level23_BombHats with 1 gives Level23_BombHats 2 stars and unlocks it; with 3 stars stored
	/// already, nothing changes. Counts only move upward, so running it again changes nothing.
	/// </summary>
	public virtual void convertOldStars()
	{
		// Picks the World 4 table for the current platform; the lite build's levels are the first
		// ones of the IOS table.
		string levelHashtableName = null;
		if( AchievementHandler.gamePlayType == GamePlayType.IOS || AchievementHandler.gamePlayType == GamePlayType.IOS_LITE )
			levelHashtableName = "IOS";
		else if( AchievementHandler.gamePlayType == GamePlayType.APP )
			levelHashtableName = "MAC";
		// Scans worlds 1 to 5 and levels 1 to 29, the same range that wipeAllOldStars clears.
		for (var i=1; i<=5; i++)
		{
			for (var n=1; n<30; n++)
			{
				var levelName = "World" + i + "_level" + n;
				int starsOnLevel = PlayerPrefs.GetInt(levelName + "_stars", 0);
				string levelToUpdate;
				// World 4 goes through the platform table picked above; other worlds use the
				// top-level entries.
				if( i == 4 )
					levelToUpdate = (string)((Hashtable)oldLevelLinks[levelHashtableName])[levelName];
				else
					levelToUpdate = (string)oldLevelLinks[levelName];
				if (starsOnLevel != 0 && starsOnLevel > PlayerPrefs.GetInt(levelToUpdate + "_stars", 0))
				{
					PlayerPrefs.SetInt(levelToUpdate + "_stars", starsOnLevel );
					PlayerPrefs.SetInt(levelToUpdate + "_unlock", 1 );
				}
			}
		}	
	}
	
	/// <summary>
	/// Returns 0 for a level with no stored stars.
	/// </summary>
	public virtual int getStarsForLevel( string levelName)
	{
		return PlayerPrefs.GetInt( levelName + "_stars", 0);	
	}
	
	public static ScoreData2 GetInstance()
	{
		return Instance;
	}
	
	/// <summary>
	/// True only when the "IsAllLevelsUnlocked" key holds exactly 1; nothing in this class writes
	/// it.
	/// </summary>
	public virtual bool areAllLevelsUnlocked()
	{		
		return (PlayerPrefs.GetInt( "IsAllLevelsUnlocked", 0) == 1 );
	}
	/// <summary>
	/// Zone numbers 1 to 4 report the achievement for the next zone up, so unlockZone(2) reports
	/// UNLOCK_ZONE_3 and sets "zone2_unlock"; any other zone number only sets its flag.
	/// </summary>
	public virtual void unlockZone( int zone)
	{
		Debug.Log( "unlock grade " + zone);
		switch( zone ){
			case 1: AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2); break;
			case 2: AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_3); break;
			case 3: AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_4); break;
			case 4: AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_5); break;
		}
		PlayerPrefs.SetInt( "zone" + zone + "_unlock" , 1);	
	}
	/// <summary>
	/// Writes 0 rather than deleting the key, which isZoneUnlocked reads the same as a missing key.
	/// </summary>
	public virtual void lockZone( int zone)
	{
		PlayerPrefs.SetInt( "zone" + zone + "_unlock" , 0);		
	}
	/// <summary>
	/// Any stored value other than 1 counts as locked.
	/// </summary>
	public virtual bool isZoneUnlocked( int zone)
	{
		return ( PlayerPrefs.GetInt( "zone" + zone + "_unlock" , 0) == 1  );		
	}
	
	/// <summary>
	/// Level flags are keyed by level.name, so two levels with the same name share one flag and one
	/// star count.
	/// </summary>
	public virtual void unlockLevel(Level level)
	{		
		PlayerPrefs.SetInt( level.name + "_unlock", 1 );
	}
	public virtual void lockLevel(Level level)
	{
		PlayerPrefs.SetInt( level.name + "_unlock", 0);
	}		
	public virtual bool isLevelUnlocked(Level level)
	{
		return ( PlayerPrefs.GetInt( level.name + "_unlock", 0) == 1  );
	}
	
	/// <summary>
	/// Returns the starsToUnlock value of the set at this index, or 9999 when the index is at or
	/// past the end of the sets.
	/// </summary>
	public virtual int getLockLimit(int zone)
	{
		LevelManager lm = LevelManager.GetInstance();
		return (zone < lm.sets.length) ? ((LevelSet)lm.sets[zone]).starsToUnlock : 9999;
	}
	
	/// <summary>
	/// Maximum stars across every set, playable or not: three sets of 20 levels with 3 stars each
	/// give 180.
	/// </summary>
	public virtual int getAllStarsTotal()
	{
		int total = 0;
		LevelManager lm = LevelManager.GetInstance();
		for (var i=0; i<lm.sets.length; i++)
		{
			LevelSet s = (LevelSet)lm.sets[i];
			total += (s.levels.length*starsPerLevel);
		}

		return total;
	}
	
	/// <summary>
	/// Sums stored stars over every level of every set; levels that were never played add 0.
	/// </summary>
	public virtual int getAllStarsAchieved()
	{
		int total = 0;
		LevelManager lm = LevelManager.GetInstance();
		for (var i=0; i<lm.sets.length; i++)
		{
			LevelSet s = (LevelSet)lm.sets[i];
			for (var j=0; j<s.levels.length; j++)
			{	
				Level l = (Level)s.levels[j];
				total += PlayerPrefs.GetInt(l.name + "_stars", 0);
			}
		}

		return total;
	}
	
	/// <summary>
	/// Percentage of levels in the set with at least one star, truncated by integer division: 7 of
	/// 20 gives 35, 2 of 3 gives 66. An index past the end or a set that is not playable gives 0.
	/// </summary>
	public virtual int getZoneCompletionStatus(int zone)
	{
		int tally = 0;
		LevelManager lm = LevelManager.GetInstance();
		if (zone < lm.sets.length)
		{			
			LevelSet s = (LevelSet)lm.sets[zone];
			if (s.isPlayable)
			{
				for (var j=0; j<s.levels.length; j++)
				{	
					Level l = (Level)s.levels[j];
					int solved = PlayerPrefs.GetInt(l.name + "_stars", 0);
					if (solved > 0)
						tally++;
				}			
				return 100*tally/s.levels.length;
			}
		}
		return 0;
	}

	/// <summary>
	/// Like getZoneCompletionStatus but counts only levels with at least starsPerLevel stars, so
	/// after setZoneComplete with starsPerLevel 3 this returns 0 while getZoneCompletionStatus
	/// returns 100.
	/// </summary>
	public virtual int getZoneCompletionStatusStars(int zone)
	{
		int tally = 0;
		LevelManager lm = LevelManager.GetInstance();
		if (zone < lm.sets.length)
		{			
			LevelSet s = (LevelSet)lm.sets[zone];
			if (s.isPlayable)
			{
				for (var j=0; j<s.levels.length; j++)
				{	
					Level l = (Level)s.levels[j];
					int solved = PlayerPrefs.GetInt(l.name + "_stars", 0);
					if (solved >= starsPerLevel)
						tally++;
				}			
				return 100*tally/s.levels.length;
			}
		}
		return 0;
		
	}
	
	
	/// <summary>
	/// Only playable sets are checked, and each must reach 100 percent; with no playable sets the
	/// result is true.
	/// </summary>
	public virtual bool getAllZonesCompleted()
	{
		bool zonesCompleted = true;
		LevelManager lm = LevelManager.GetInstance();
		for (var i=0; i<lm.sets.length; i++)
			if (((LevelSet)lm.sets[i]).isPlayable)
				if (getZoneCompletionStatus(i) < 100)
				{
					zonesCompleted = false;
					break;
				}
		
		return zonesCompleted;
	}
	
	/// <summary>
	/// Unlike the completion methods, this does not check isPlayable.
	/// </summary>
	public virtual int getZoneStarsTotal(int zone)
	{
		LevelManager lm = LevelManager.GetInstance();
		if (zone < lm.sets.length)
		{
			LevelSet s = (LevelSet)lm.sets[zone];
			return (s.levels.length*starsPerLevel);
		}
		
		return 0;
	}
	
	/// <summary>
	/// Returns 0 for an index past the end of the sets.
	/// </summary>
	public virtual int getZoneStarsAchieved(int zone)
	{
		int total = 0;
		LevelManager lm = LevelManager.GetInstance();
		if (zone < lm.sets.length)
		{
			LevelSet s = (LevelSet)lm.sets[zone];
			for (var j=0; j<s.levels.length; j++)
			{	
				Level l = (Level)s.levels[j];
				total += PlayerPrefs.GetInt(l.name + "_stars", 0); 
			}
		}
	
		return total;
	}
	

	/// <summary>
	/// Sets every level's "_unlock" flag to 0; stored star counts and zone flags are left as they
	/// are.
	/// </summary>
	public virtual void wipeAllStars()
	{
		LevelManager lm = LevelManager.GetInstance();
		for (var i=0; i<lm.sets.length; i++)
		{
			LevelSet s = (LevelSet)lm.sets[i];
			for (var j=0; j<s.levels.length; j++)
			{	
				Level l = (Level)s.levels[j];
				PlayerPrefs.SetInt(l.name + "_unlock", 0);
			}
		}		
	}
	
	/// <summary>
	/// Sets every level's "_stars" to 0; unlock flags are left as they are.
	/// </summary>
	public virtual void wipeAllLevels()
	{
		LevelManager lm = LevelManager.GetInstance();
		for (var i=0; i<lm.sets.length; i++)
		{
			LevelSet s = (LevelSet)lm.sets[i];
			for (var j=0; j<s.levels.length; j++)
			{	
				Level l = (Level)s.levels[j];
				PlayerPrefs.SetInt(l.name + "_stars", 0);
			}
		}		
	}
	
	/// <summary>
	/// Zeroes the old "_stars" keys over the range convertOldStars reads, so a later migration
	/// copies nothing.
	/// </summary>
	public virtual void wipeAllOldStars()
	{
		for (var i=1; i<6; i++)
		{
			for (var n=1; n<30; n++)
			{
				var levelName = "World" + i + "_level" + n;
				PlayerPrefs.SetInt(levelName + "_stars", 0);
			}
		}						
	}
	
	/// <summary>
	/// Gives one star to every level except the one at zero-based index exceptionLevel; with an
	/// index outside the set every level gets a star. For 20 levels and exceptionLevel 19,
	/// getZoneCompletionStatus then reads 95. Unlock flags are not touched.
	/// </summary>
	public virtual void setZoneNearlyComplete(int zone, int exceptionLevel)
	{
		LevelManager lm = LevelManager.GetInstance();
		if (zone < lm.sets.length)
		{
			LevelSet s = (LevelSet)lm.sets[zone];
			for (var j=0; j<s.levels.length; j++)
			{	
				if (j!=exceptionLevel)
				{
					Level l = (Level)s.levels[j];
					PlayerPrefs.SetInt(l.name + "_stars", 1); 
				}
			}
		}		
	}
	
	
	/// <summary>
	/// Gives each level one star, enough for getZoneCompletionStatus to reach 100 but not for a
	/// perfect zone.
	/// </summary>
	public virtual void setZoneComplete(int zone)
	{
		LevelManager lm = LevelManager.GetInstance();
		if (zone < lm.sets.length)
		{
			LevelSet s = (LevelSet)lm.sets[zone];
			for (var j=0; j<s.levels.length; j++)
			{	
				Level l = (Level)s.levels[j];
				PlayerPrefs.SetInt(l.name + "_stars", 1); 
			}
		}		
	}
	
	/// <summary>
	/// Same as setZoneNearlyComplete but writes starsPerLevel, so getZoneCompletionStatusStars for
	/// 20 levels with one left out reads 95.
	/// </summary>
	public virtual void setZoneNearlyPerfect(int zone, int exceptionLevel)
	{
		LevelManager lm = LevelManager.GetInstance();
		if (zone < lm.sets.length)
		{
			LevelSet s = (LevelSet)lm.sets[zone];
			for (var j=0; j<s.levels.length; j++)
			{	
				if (j!=exceptionLevel)
				{
					Level l = (Level)s.levels[j];
					PlayerPrefs.SetInt(l.name + "_stars", starsPerLevel); 
				}
			}
		}		
	}
	
	/// <summary>
	/// Writes starsPerLevel to every level, making both completion percentages 100.
	/// </summary>
	public virtual void setZonePerfect(int zone)
	{
		LevelManager lm = LevelManager.GetInstance();
		if (zone < lm.sets.length)
		{
			LevelSet s = (LevelSet)lm.sets[zone];
			for (var j=0; j<s.levels.length; j++)
			{	
				Level l = (Level)s.levels[j];
				PlayerPrefs.SetInt(l.name + "_stars", starsPerLevel); 
			}
		}		
	}

}

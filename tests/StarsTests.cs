/*
 * Tests the star records kept in PlayerPrefs under keys ending "_stars". They cover the newer
 * ScoreData2 singleton, which sums stars per grade and overall against LevelManager's level sets.
 * It also renames keys of the old "WorldN_levelM" form and locks and unlocks levels and zones. The
 * older ScoreData component, which reads its grades from LevelNames children, is tested too. Each
 * test writes PlayerPrefs directly and reads the results back through the score classes.
 */
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using Xunit;

public class StarsTests : GameTest
{
    [Fact]
    public void TheGradesHoldTheLevelsOfTheOldTableAndTheStarsAddUp()
    {
        LevelManager levels = LevelManager.GetInstance();
        // The four grades hold 85 levels in all, so grade 1 covers levels 21 to 40.
        Assert.Equal(new[] { 20, 20, 20, 25 }, new[] { 0, 1, 2, 3 }.Select(i => ((LevelSet)levels.sets[i]).levels.length));
        PlayerPrefs.SetInt("Level1_Training1_stars", 3);
        PlayerPrefs.SetInt("Level21_BombArch_stars", 2);
        ScoreData2 stars = ScoreData2.GetInstance();
        Assert.Equal(5, stars.getAllStarsAchieved());
        // 255 is 85 levels times three stars each.
        Assert.Equal(255, stars.getAllStarsTotal());
        // Only Level21's 2 stars fall in grade 1.
        Assert.Equal(2, stars.getZoneStarsAchieved(1));
        Assert.Equal(50, stars.getLockLimit(1));
        // Grade 4 lies past the last set, at index 3, and gets 9999.
        Assert.Equal(9999, stars.getLockLimit(4));
    }
}

public class StarRulesTests : GameTest
{
    static ScoreData2 Stars { get { return ScoreData2.GetInstance(); } }

    /// <summary>
    /// A level with no saved key reads as 0 stars.
    /// </summary>
    static int StarsOf(string level) { return PlayerPrefs.GetInt(level + "_stars", 0); }

    [Fact]
    public void OldSavesCarryOverToTheNewNamesWithoutLoweringABetterScore()
    {
        PlayerPrefs.SetInt("World1_level3_stars", 2);
        PlayerPrefs.SetInt("World1_level4_stars", 1);
        PlayerPrefs.SetInt("Level4_AngledHomework_stars", 3);
        PlayerPrefs.SetInt("World4_level25_stars", 3);
        Stars.convertOldStars();
        // World1_level4's 1 star does not replace the 3 already saved for Level4, and
        // World4_level25 maps to Level85.
        Assert.Equal((2, 3, 3), (StarsOf("Level3_Easy3"), StarsOf("Level4_AngledHomework"), StarsOf("Level85_PerspexBoxOfPain")));
        Assert.True(Stars.isLevelUnlocked(new Level("Level3_Easy3")));
        // Level4 holds stars but still counts as locked.
        Assert.False(Stars.isLevelUnlocked(new Level("Level4_AngledHomework")));
        PlayerPrefs.DeleteAll();
        AchievementHandler.gamePlayType = GamePlayType.APP;
        PlayerPrefs.SetInt("World4_level2_stars", 1);
        Stars.convertOldStars();
        // Under APP, World4_level2 maps to Level62, and under IOS_LITE below, World4_level3 maps
        // to Level63.
        Assert.Equal(1, StarsOf("Level62_SupersizeMe"));
        AchievementHandler.gamePlayType = GamePlayType.IOS_LITE;
        PlayerPrefs.SetInt("World4_level3_stars", 2);
        Stars.convertOldStars();
        Assert.Equal(2, StarsOf("Level63_ReboundContainer"));
    }

    [Fact]
    public void AGradesCompletionIsThePercentOfItsLevelsWithAStarOrWithFullStars()
    {
        LevelSet grade = (LevelSet)LevelManager.GetInstance().sets[0];
        for (int i = 0; i < 7; i++) PlayerPrefs.SetInt(((Level)grade.levels[i]).name + "_stars", i < 3 ? 3 : 1);
        // Seven of 20 levels have stars (35%), and three have all three stars (15%).
        Assert.Equal((35, 15), (Stars.getZoneCompletionStatus(0), Stars.getZoneCompletionStatusStars(0)));
        // A grade index past the last set reports zero for every measure.
        Assert.Equal((0, 0, 0), (Stars.getZoneCompletionStatus(4), Stars.getZoneStarsTotal(4), Stars.getZoneStarsAchieved(4)));
        grade.isPlayable = false;
        Assert.Equal(0, Stars.getZoneCompletionStatus(0));
        for (int zone = 1; zone < 4; zone++) Stars.setZoneComplete(zone);
        // With grade 0 unplayable, grades 1 to 3 suffice; making it playable again undoes this.
        Assert.True(Stars.getAllZonesCompleted());
        grade.isPlayable = true;
        Assert.False(Stars.getAllZonesCompleted());
    }

    [Fact]
    public void TheZoneHelpersSetTheStarsThatTheirNamesSay()
    {
        Stars.setZoneNearlyComplete(0, 5);
        Stars.setZoneComplete(1);
        Stars.setZoneNearlyPerfect(2, 0);
        Stars.setZonePerfect(3);
        Assert.Equal(new[] { 95, 100, 95, 100 }, new[] { 0, 1, 2, 3 }.Select(Stars.getZoneCompletionStatus));
        // The "complete" and "nearly complete" helpers leave the full-star percentage at 0.
        Assert.Equal(new[] { 0, 0, 95, 100 }, new[] { 0, 1, 2, 3 }.Select(Stars.getZoneCompletionStatusStars));
        Assert.Equal(0, StarsOf("Level6_Arches"));
    }

    [Fact]
    public void TheWipesAndTheUnlocksOfZonesAndLevels()
    {
        Level level = new Level("Level7_Pyramid");
        Stars.unlockLevel(level);
        Stars.setZonePerfect(0);
        PlayerPrefs.SetInt("World2_level5_stars", 2);
        Stars.wipeAllStars();
        Assert.False(Stars.isLevelUnlocked(level));
        // wipeAllStars relocks the level but keeps the 3 stars set by setZonePerfect.
        Assert.Equal(3, StarsOf("Level7_Pyramid"));
        Stars.wipeAllLevels();
        Stars.wipeAllOldStars();
        // wipeAllLevels clears the new keys and wipeAllOldStars clears the World keys.
        Assert.Equal((0, 0), (Stars.getAllStarsAchieved(), StarsOf("World2_level5")));
        Stars.unlockLevel(level);
        Stars.lockLevel(level);
        Assert.False(Stars.isLevelUnlocked(level));
        Stars.unlockZone(2);
        Assert.True(Stars.isZoneUnlocked(2));
        // Unlocking zone index 2 also records the UNLOCK_ZONE_3 achievement.
        Assert.True(AchievementHandler.GetInstance().isAchieved(GCACHIEVEMENTS.UNLOCK_ZONE_3));
        Stars.lockZone(2);
        Assert.False(Stars.isZoneUnlocked(2));
    }

    // The old score component on "_LevelNames", for a grade, with a LevelNames child a grade.
    static ScoreData OldScores(int grade)
    {
        Scenes.Add<LevelSettings>(Scenes.Add("_Settings", Vector3.zero), s => s.levelWorld = grade);
        GameObject names = Scenes.Add("_LevelNames", Vector3.zero);
        // Four children named "1" to "4" each list three names, and only the third, "c" plus the
        // grade, differs.
        for (int g = 1; g <= 4; g++) Scenes.Add<LevelNames>(Scenes.Add("" + g, Vector3.zero, names), n => n.levelNames = new[] { "a", "b", "c" + g });
        return Scenes.Add<ScoreData>(names);
    }

    [Theory]
    [InlineData(GamePlayType.IOS, 4, 3)]
    [InlineData(GamePlayType.IOS, 1, 1)]
    [InlineData(GamePlayType.IOS_LITE, 4, 0)]
    [InlineData(GamePlayType.APP, 4, 1)]
    public void TheOldScoresCountAsManyLevelsAGradeAsThePlatformHas(GamePlayType type, int grade, int total)
    {
        AchievementHandler.gamePlayType = type;
        PlayerPrefs.SetInt("World1_level20_stars", 1);
        PlayerPrefs.SetInt("World3_level25_stars", 2);
        // IOS with grade 4 counts both keys (1+2=3), while grade 1 counts only World1's star.
        // IOS_LITE counts neither key, and APP counts level20 but not level25.
        Assert.Equal(total, OldScores(grade).getTotalStars());
    }

    [Fact]
    public void TheOldScoresGiveTheGradesCompletionAndStarsAndWipeAllButTheFirstLevel()
    {
        for (int n = 1; n <= 7; n++) PlayerPrefs.SetInt("World2_level" + n + "_stars", n <= 3 ? 3 : 1);
        ScoreData scores = OldScores(2);
        // 13 is three levels at 3 stars plus four at 1.
        Assert.Equal((35, 15, 13), (scores.getZoneCompletionStatus(2), scores.getZoneCompletionStatusStars(2), scores.getZoneStars(2)));
        scores.wipeAllStars();
        // After the wipe, level 2 of the set grade is marked locked and level 1 gets no key, so it
        // reads as -1.
        Assert.Equal((0, 1, -1), (scores.getZoneStars(2), PlayerPrefs.GetInt("World4_level2_locked", 0), PlayerPrefs.GetInt("World4_level1_locked", -1)));
    }

    [Fact]
    public void TheOldScoresNameTheLoadedLevelByItsGradeAndPlace()
    {
        Application.LoadLevel("c2");
        ScoreData scores = OldScores(1);
        // Keeps the component alive through the scene loads below.
        Object.DontDestroyOnLoad(scores);
        // "c2" is the third name under child "2", so it reads as grade 2, level 3.
        Assert.Equal("World2_level3", scores.getCurrentLevelDefinition());
        Application.LoadLevel("elsewhere");
        // A scene not in any list reads as "navigation".
        Assert.Equal("navigation", scores.getCurrentLevelDefinition());
    }
}

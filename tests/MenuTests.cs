/*
 * Drives the Navigation grade screen and the LevelSelector. Padlocks follow stars and recorded
 * unlocks. A ball or touch on an open grade or level loads it after a second, while locked ones
 * only light. Navigation blocks lock and unlock. A padlock counts as shown when its y is below 50,
 * since a hidden one sits 100 higher.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static bool PadlockShown(string grade) { return Go(grade).GetComponentsInChildren(typeof(PadLockController))[0].transform.position.y < 50; }

    static void Open(string scene)
    {
        Application.LoadLevel(scene);
        Host.RunFrame();
    }

    [Fact]
    public void TheGradeScreenOpensTheGradesWithinTheStarsAndABallOnOneLoadsItsSelectorOnce()
    {
        int loads = 0;
        Host.AddScene("LevelSelector", () => { loads++; Scenes.LevelSelector(); });
        // Two stars open only grade 1, and the top display shows the total of 2.
        PlayerPrefs.SetInt("Level3_Easy3_stars", 2);
        Open("Navigation");
        Assert.Equal("2>", Scenes.Shown("_topStarDisplay"));
        Assert.Equal(new[] { false, true, true, true }, new[] { "grade1", "grade2", "grade3", "grade4" }.Select(PadlockShown));
        // A shot on locked grade 2 loads nothing.
        Scenes.Shoot(Scenes.Monster("grade2"));
        Host.Run(1);
        Assert.Equal(0, loads);
        Scenes.Shoot(Scenes.Monster("grade1"));
        // Two shots on grade 1 load its selector once and set the grade index to 0.
        Scenes.Shoot(Scenes.Monster("grade1"));
        Host.Run(1);
        Assert.Equal(("LevelSelector", 1, 0), (Application.loadedLevelName, loads, LevelManager.GetInstance().currentSetId));
    }

    [Fact]
    public void AGradeOpensByStarsOrByItsRecordedUnlockAndReportsTheNextGradesAchievement()
    {
        // Grade 2 opens by stars, grade 4 by its recorded unlock, and grade 3 stays locked.
        ScoreData2.GetInstance().setZoneNearlyComplete(0, 0);
        ScoreData2.GetInstance().setZonePerfect(1);
        ScoreData2.GetInstance().unlockZone(3);
        Open("Navigation");
        Assert.Equal(new[] { false, false, true, false }, new[] { "grade1", "grade2", "grade3", "grade4" }.Select(PadlockShown));
        Assert.True(ScoreData2.GetInstance().isZoneUnlocked(1));
        // Opening grade 2 by stars records it as unlocked and reports its achievement; grade 3's
        // is not reported.
        Assert.True(AchievementHandler.GetInstance().isAchieved(GCACHIEVEMENTS.UNLOCK_ZONE_2));
        Assert.False(AchievementHandler.GetInstance().isAchieved(GCACHIEVEMENTS.UNLOCK_ZONE_3));
    }

    [Fact]
    public void ALockedNavigationBlockIgnoresEnableAndDisableAndLockingDisarmsItsBomb()
    {
        Open("Level1_Training1");
        BombBlock bomb = Scenes.Block<BombBlock>("navBomb", new Vector3(0, 8, 0));
        NavigationBlock nav = Scenes.Add<NavigationBlock>(bomb.gameObject, n => n.targetDestination = 4);
        Host.RunFrame();
        // While locked, enable does nothing, so the bomb stays kinematic and a shot does not kill
        // it.
        nav.lockNav();
        nav.enable();
        Assert.True(bomb.rigidbody.isKinematic);
        Scenes.Shoot(bomb.gameObject);
        Assert.False(bomb.isDead());
        // Once unlocked, disable holds the bomb kinematic and enable frees it, after which a shot
        // kills it.
        nav.unLockNav(true);
        nav.disable();
        Assert.True(bomb.rigidbody.isKinematic);
        nav.enable();
        Assert.False(bomb.rigidbody.isKinematic);
        Scenes.Shoot(bomb.gameObject);
        Assert.True(bomb.isDead());
    }

    [Fact]
    public void TheSelectorLabelsEachLevelWithItsStarsOrAsLocked()
    {
        foreach (var (level, stars) in new[] { ("Level1_Training1", 3), ("Level2_Training2", 2), ("Level9_House", 1) }) PlayerPrefs.SetInt(level + "_stars", stars);
        ScoreData2.GetInstance().unlockLevel(new Level("Level6_Arches"));
        Open("LevelSelector");
        // Each label is the level number followed by ">" for a star, "<" for a missed one, ",,,"
        // for an open unplayed level or "?" for a locked one; the skin is "complete" for 3 stars.
        string[] shown = Enumerable.Range(1, 11).Select(i => Scenes.Label(Go("level" + i)) + " " + Scenes.Skin(Go("level" + i))).ToArray();
        // Level 3 opens behind a starred level 2, level 6 is opened by hand and level 10 opens
        // behind level 9; all others stay locked.
        Assert.Equal(new[] { "1>>> complete", "2>>< off", "3,,, off", "4? locked", "5? locked", "6,,, off", "7? locked", "8? locked",
            "9><< off", "10,,, off", "11? locked" }, shown);
        // The shown stars total 6 (3 + 2 + 1).
        Assert.Equal(("total>6/255", "Grade 1 >6/60"), (Scenes.Shown("total"), Scenes.Shown("grade")));
        // With the all-levels flag set, even level 11 shows as open.
        PlayerPrefs.SetInt("IsAllLevelsUnlocked", 1);
        Open("LevelSelector");
        Assert.Equal("11,,, off", Scenes.Label(Go("level11")) + " " + Scenes.Skin(Go("level11")));
    }

    [Fact]
    public void ABallOnAnOpenLevelLightsItAndLoadsItASecondLaterTheFirstHitWinning()
    {
        PlayerPrefs.SetInt("Level1_Training1_stars", 1);
        Open("LevelSelector");
        // Level 3 is locked, since level 2 has no stars, so a shot on it loads nothing.
        Scenes.Shoot(Go("level3"));
        Host.Run(1);
        Assert.Equal("LevelSelector", Application.loadedLevelName);
        Scenes.Shoot(Go("level1"));
        Assert.Equal("on", Scenes.Skin(Go("level1")));
        // Level 1 is hit first and lit, so the later hit on level 2 does not change which level
        // loads.
        Scenes.Shoot(Go("level2"));
        Host.Run(1);
        Assert.Equal(("Level1_Training1", 0), (Application.loadedLevelName, LevelManager.GetInstance().currentLevelId));
    }

    [Fact]
    public void ATouchLoadsAnOpenLevelAndOnlyLightsALockedOneUntilItEnds()
    {
        Open("LevelSelector");
        InteractionObject touch = new InteractionObject();
        // A touch on locked level 2 only lights it, and ending the touch restores the locked skin.
        Go("level2").SendMessage("onBeginTouch", touch);
        Assert.Equal("on", Scenes.Skin(Go("level2")));
        Go("level2").SendMessage("onEndTouch", touch);
        Assert.Equal("locked", Scenes.Skin(Go("level2")));
        foreach (string lost in new[] { "onLostTouch", "onCancelTouch" })
        {
            Go("level1").SendMessage("setOn");
            // A lost or cancelled touch turns a lit open level off without loading it.
            Go("level1").SendMessage(lost, touch);
            Assert.Equal("off", Scenes.Skin(Go("level1")));
        }
        Assert.Equal("LevelSelector", Application.loadedLevelName);
        // Beginning a touch on an open level loads it at once, with no one-second wait.
        Go("level1").SendMessage("onBeginTouch", touch);
        Assert.Equal("Level1_Training1", Application.loadedLevelName);
    }
}

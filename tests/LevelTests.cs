/*
 * Plays grade 1 levels through the Scenes helpers and the time Host simulates. Checks cover stars,
 * best shot counts, the result book, lost-homework stars, skip and next, the bomb, ghost, growing
 * and floating blocks, impact sounds, the win's wait for still blocks, and the all-stars and
 * all-levels scenes. Level1_Training1 (set 0, level 0) holds a monster, a bomb and three homework
 * blocks. Knocking off monsters wins, and losing homework costs stars. Saves use the level name
 * with "_stars" or "_shots".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    // Both monsters knocked off after a shot each, then time for the blocks to settle.
    static void Win()
    {
        // Two shots in all, the count the win tests expect to be saved as best.
        Scenes.Shoot(Go("monster"));
        Scenes.KnockOff(Go("monster"));
        Scenes.Shoot(Go("bomb"));
        Scenes.KnockOff(Go("bomb"));
        Host.Run(2);
    }

    static void LoseAll()
    {
        // Knocks off all three homework blocks. The 2.1 seconds let the last lost star finish its
        // flight of just over 2 seconds.
        for (int i = 1; i <= 3; i++) Scenes.KnockOff(Go("homework" + i));
        Host.Run(2.1f);
    }

    [Fact]
    public void AWinSavesThreeStarsAndTheBookShowsTheResult()
    {
        PlayLevel(0, 0);
        Win();
        // A clean two-shot win saves 3 stars. In the displayed text ">" marks a star won and "<" a
        // star lost.
        Assert.Equal(3, PlayerPrefs.GetInt("Level1_Training1_stars", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("Level1_Training1_shots", 0));
        Assert.Equal(new[] { "Excellent !", ">>>", "shots fired = 2", "best for >>> = 2", "3>" },
            new[] { "title", "score", "shots", "best", "total" }.Select(Scenes.Shown));
        Assert.Equal("Level completed with >>>", Scenes.Shown("banner"));
        // The first win reports one Tapjoy action; a second win of the same level must not report
        // it again.
        Assert.Equal(new[] { "actionComplete(TAPJOY_ACTION_ID_1)" }, TapjoyManager.GetInstance().tapjoyConnectInstance.calls);
        PlayLevel(0, 0);
        Win();
        Assert.Single(TapjoyManager.GetInstance().tapjoyConnectInstance.calls);
    }

    [Fact]
    public void EachLostHomeworkShowsOnTheBannerAndTheStarRowUntilTheLevelIsFailed()
    {
        PlayLevel(0, 0);
        string[] rows = { ">><", "><<", "<<<" };
        for (int i = 1; i <= 3; i++)
        {
            Scenes.KnockOff(Go("homework" + i));
            // Each loss shows "=" with the running count, for example "=2<" after the second
            // homework.
            Assert.Equal("=" + i + "<", Scenes.Shown("starloss"));
            Host.Run(2.1f);
            // After the star's flight the top row drops a star per loss: ">><", then "><<", then
            // "<<<".
            Assert.Equal(rows[i - 1], Scenes.Shown("_topStarDisplay"));
        }
        // With all three lost the level fails, and since the next level is locked and this one has
        // no stars, skip is offered and next is not.
        Assert.Equal("You got an F", Scenes.Shown("title"));
        Assert.NotNull(Go("skip"));
        Assert.Null(Go("next"));
    }

    [Fact]
    public void ALostStarFliesToItsSlotAndIsGone()
    {
        PlayLevel(0, 0);
        Scenes.KnockOff(Go("homework2"));
        BadStarDisplay star = (BadStarDisplay)Object.FindObjectsOfType(typeof(BadStarDisplay)).Single();
        // The second homework's star aims at this fixed slot.
        Assert.Equal(new Vector3(4.17f, 45, 134), star.targetLoc);
        // By 2.04 seconds the star sits within 0.01 of its target; 0.1 seconds later it has been
        // destroyed.
        Host.Run(2.04f);
        Assert.True(star && (star.transform.position - star.targetLoc).magnitude < 0.01f);
        Host.Run(0.1f);
        Assert.False(star);
    }

    [Fact]
    public void TheFailedBookOffersSkipOnlyWhileTheNextLevelIsLockedAndThisOneHasNoStars()
    {
        // Level index 1 already has a star, so its failed book shows next rather than skip.
        PlayerPrefs.SetInt("Level2_Training2_stars", 1);
        PlayLevel(0, 1);
        LoseAll();
        Assert.Equal((false, true), (Go("skip") != null, Go("next") != null));
        // Unlocking Level4 makes the next level open, so failing level index 2 also shows next
        // rather than skip.
        ScoreData2.GetInstance().unlockLevel(new Level("Level4_AngledHomework"));
        PlayLevel(0, 2);
        LoseAll();
        Assert.Equal((false, true), (Go("skip") != null, Go("next") != null));
        // Failing level index 19 is expected to show next and replay but no skip.
        PlayLevel(0, 19);
        LoseAll();
        Assert.Equal((false, true, true), (Go("skip") != null, Go("next") != null, Go("replay") != null));
    }

    [Fact]
    public void ABallOnTheBombKillsItAndPushesTheBlocksInItsRadius()
    {
        PlayLevel(0, 0);
        Scenes.Shoot(Go("bomb"));
        Rigidbody near = Find<Rigidbody>("homework3"), far = Find<Rigidbody>("homework1");
        // homework3, near the bomb, is thrown downward faster than 10, while homework1, outside
        // the radius, stays still.
        Assert.True(near.velocity.y < -10);
        Assert.Equal(Vector3.zero, far.velocity);
        Scenes.KnockOff(Go("monster"));
        Host.Run(3);
        // The bomb counts as a dead monster, so knocking off the other monster wins with 3 stars.
        Assert.Equal(3, PlayerPrefs.GetInt("Level1_Training1_stars", 0));
    }

    [Fact]
    public void ADisarmedBombIgnoresTheBall()
    {
        PlayLevel(0, 0);
        // Disarmed, the bomb neither pushes blocks nor dies, so the level never wins and saves no
        // stars.
        Find<BombBlock>("bomb").disableBomb();
        Scenes.Shoot(Go("bomb"));
        Assert.Equal(Vector3.zero, Find<Rigidbody>("homework3").velocity);
        Scenes.KnockOff(Go("monster"));
        Host.Run(3);
        Assert.NotNull(Go("bomb"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level1_Training1_stars", 0));
    }

    [Fact]
    public void AGhostMonsterTurnsGhostWhileABallIsInItsTrigger()
    {
        PlayLevel(0, 0);
        Material ghost = new Material("ghost"), normal = new Material("normal");
        GameObject block = Scenes.Add("ghostMonster", new Vector3(0, 4, 0));
        block.AddComponent(typeof(Rigidbody));
        block.AddComponent(typeof(Collider));
        ((Renderer)block.AddComponent(typeof(Renderer))).material = normal;
        // The trigger is a child at the block's own position, the layout GhostMonsterBlockTrigger
        // is given.
        GameObject trigger = Scenes.Add("trigger", block.transform.position, block);
        trigger.AddComponent(typeof(Collider));
        Scenes.Add<GhostMonsterBlockTrigger>(trigger);
        Scenes.Add<GhostMonsterBlock>(block, g => g.ghostMaterial = ghost);
        Host.RunFrame();
        Renderer look = (Renderer)block.GetComponent(typeof(Renderer));
        // A homework block entering the trigger does not turn the monster ghost; only a shot ball
        // does.
        Host.Trigger(trigger, Go("homework1"), true);
        Assert.Same(normal, look.material);
        GameObject ball = Scenes.Shoot(Go("homework1"));
        Host.Trigger(trigger, ball, true);
        FaceModel face = (FaceModel)block.GetComponentsInChildren(typeof(FaceModel))[0];
        (int, int, int) Face() => (face.sprites[0].quad, face.sprites[1].quad, face.sprites[2].quad);
        // The ghost look uses material ghost and face quads 10, 26 and 34, one from each of the
        // atlas's eye, eye and mouth ranges.
        Assert.Equal((ghost, (10, 26, 34)), (look.material, Face()));
        Host.Trigger(trigger, ball, false);
        // After the ball leaves, the ghost look holds for 0.9 seconds and is gone by 1.1.
        Host.Run(0.9f);
        Assert.Equal((ghost, (10, 26, 34)), (look.material, Face()));
        Host.Run(0.2f);
        Assert.Equal((normal, (10, 26, 34)), (look.material, Face()));
        Host.Run(3);
        // The face returns to its usual changes within the next 3 seconds.
        Assert.NotEqual((10, 26, 34), Face());
    }

    [Fact]
    public void ABallMakesAGrowingBlockGrowByAThird()
    {
        PlayLevel(0, 0);
        GrowingBlock block = Scenes.Block<GrowingBlock>("grower", new Vector3(0, 5, 0));
        Host.RunFrame();
        // A collision with a homework block does not grow the block; only a ball does.
        Host.Collide(block.gameObject, Go("homework1"), new Vector3(0, 9, 0));
        Host.Run(1);
        Assert.Equal(1, block.transform.localScale.x);
        Scenes.Shoot(block.gameObject);
        Host.Run(10.1f);
        // After the ball, the scale rises from 1 to 1.3 within 10.1 seconds, checked to three
        // decimals.
        Assert.Equal(1.3f, block.transform.localScale.x, 3);
    }

    [Fact]
    public void AFloatingBlockHangsUntilItsFirstCollision()
    {
        PlayLevel(0, 0);
        DefaultBlock block = Scenes.Block<DefaultBlock>("floater", new Vector3(0, 5, 0), null, b => b.isFloating = true);
        Host.RunFrame();
        // A floating block stays kinematic, held in the air, until something hits it.
        Assert.True(block.rigidbody.isKinematic);
        Host.Collide(block.gameObject, Go("homework1"), new Vector3(0, 1, 0));
        Assert.False(block.rigidbody.isKinematic);
    }

    [Fact]
    public void AnImpactPlaysASoundAsLoudAsItIsFastAndNoneWhenSlowOrMuted()
    {
        PlayLevel(0, 0);
        AudioSource[] Sounds(string block) => Go(block).GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>().ToArray();
        // An impact at relative speed 2 is too slow to make a sound.
        Host.Collide(Go("homework1"), Go("homework2"), new Vector3(0, 2, 0));
        Assert.DoesNotContain(Sounds("homework1").Concat(Sounds("homework2")), s => s.isPlaying);
        Host.Collide(Go("homework1"), Go("monster"), new Vector3(0, 8, 0));
        // At speed 8 exactly one source on the hit block plays, at volume 0.5.
        Assert.Equal(0.5f, Sounds("homework1").Single(s => s.isPlaying).volume);
        // With sound off, an equally fast impact stays silent.
        SoundControlButton.soundEnabled = false;
        Host.Collide(Go("homework3"), Go("bomb"), new Vector3(0, 8, 0));
        Assert.DoesNotContain(Sounds("homework3"), s => s.isPlaying);
    }

    [Fact]
    public void TheStarsAreThoseOfTheLevelLessTheHomeworkLostAndAReplayNeverLowersThem()
    {
        PlayLevel(0, 0);
        Scenes.KnockOff(Go("homework1"));
        Win();
        // One homework lost leaves 2 stars and the "Well done !" title.
        Assert.Equal(2, PlayerPrefs.GetInt("Level1_Training1_stars", 0));
        Assert.Equal("Well done !", Scenes.Shown("title"));
        // A replay that loses two homework would earn 1 star, but the saved 2 stay.
        PlayLevel(0, 0);
        Scenes.KnockOff(Go("homework1"));
        Scenes.KnockOff(Go("homework2"));
        Win();
        Assert.Equal(2, PlayerPrefs.GetInt("Level1_Training1_stars", 0));
    }

    [Fact]
    public void TheBestShotCountIsKeptOnlyWithNoHomeworkLostAndALowerOneReplacesIt()
    {
        int[] shots = { 3, 4, 2 };
        foreach (int n in shots)
        {
            PlayLevel(0, 0);
            // Adds n - 2 shots to the two that Win fires, so the runs take 3, 4 and then 2 shots.
            for (int i = 2; i < n; i++) Scenes.Shoot(Go("homework1"));
            Win();
        }
        // Only the lowest count, 2, stays saved.
        Assert.Equal(2, PlayerPrefs.GetInt("Level1_Training1_shots", 0));
        PlayLevel(0, 0);
        // This win takes one shot but loses a homework, so it does not replace the saved 2, and
        // the book still shows 2.
        Scenes.KnockOff(Go("homework1"));
        Scenes.Shoot(Go("monster"));
        Scenes.KnockOff(Go("monster"));
        Scenes.KnockOff(Go("bomb"));
        Host.Run(2);
        Assert.Equal(2, PlayerPrefs.GetInt("Level1_Training1_shots", 0));
        Assert.Equal("best for >>> = 2", Scenes.Shown("best"));
    }

    [Theory]
    [InlineData(false, 8)]
    [InlineData(true, 20)]
    public void TheWinWaitsForEveryBlockToSleepOrTheCutOffTime(bool forceMovementCheck, float cutOff)
    {
        LevelManager.GetInstance().currentLevelId = 0;
        // Loads directly instead of through PlayLevel so the flag is set before the level's first
        // frame runs.
        Application.LoadLevel("Level1_Training1");
        Find<LevelSettings>("_Settings").forceCheckMovementForComplete = forceMovementCheck;
        Scenes.KnockOff(Go("monster"));
        Scenes.KnockOff(Go("bomb"));
        Rigidbody moving = Find<Rigidbody>("homework1");
        // homework1 keeps moving at 0.5 until 0.1 seconds before the cut-off (8 seconds by
        // default, 20 with the forced check), so no result may show yet.
        for (float t = Time.time; Time.time < t + cutOff - 0.1f; Host.RunFrame()) moving.velocity = new Vector3(0.5f, 0, 0);
        Assert.Equal(string.Empty, Scenes.Shown("title"));
        // The result shows just after the cut-off even though the block never came to rest.
        Host.Run(0.2f);
        Assert.Equal("Excellent !", Scenes.Shown("title"));
    }

    [Fact]
    public void AWinWithEveryStarLoadsCompletedAllStarsAndWithEveryGradeDoneCompletedAllLevelsOnce()
    {
        for (int set = 0; set < 4; set++) ScoreData2.GetInstance().setZonePerfect(set);
        // Clears this level's stars so the win raises the total to every star.
        PlayerPrefs.SetInt("Level1_Training1_stars", 0);
        PlayLevel(0, 0);
        Win();
        Assert.Equal("CompletedAllStars", Application.loadedLevelName);
        // With every grade also complete, the first win loads CompletedAllLevels; the second loads
        // nothing and leaves the level's own name.
        for (int set = 0; set < 4; set++) ScoreData2.GetInstance().setZoneComplete(set);
        for (int round = 0; round < 2; round++)
        {
            PlayLevel(0, 0);
            Win();
            Assert.Equal(round == 0 ? "CompletedAllLevels" : "Level1_Training1", Application.loadedLevelName);
        }
    }
}

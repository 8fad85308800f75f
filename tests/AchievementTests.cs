/*
 * Checks achievement reporting through the AchievementHandler singleton. Progress is stored in
 * PlayerPrefs and can only rise, reaching 100 shows a banner, banners queue, and each rise of a
 * perfect grade pays Monster Tokens. Names follow the static gamePlayType. The token display, the
 * shop button and the sound switch are tested alongside. GameTest resets the engine before each
 * test, so saved values, currency and sound start fresh.
 */
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
    static AchievementHandler Achievements { get { return AchievementHandler.GetInstance(); } }

    /// <summary>
    /// Counts transforms with this name across the scene, which is how these tests see how many
    /// windows of a kind have been spawned.
    /// </summary>
    static int Count(string name) { return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }

    [Fact]
    public void OnlyARiseCountsAndAtAHundredTheBannerShowsItsDescription()
    {
        Achievements.reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1, 50);
        // A report of 40 after 50 is expected to leave the saved value at 50, under the key formed
        // from "local_" and the name GetAchievementName gives.
        Achievements.reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1, 40);
        Assert.Equal(50, PlayerPrefs.GetFloat("local_complete_zone_1", 0));
        Assert.Null(GameObject.Find("DisplayAchievement"));
        Assert.False(Achievements.isAchieved(GCACHIEVEMENTS.COMPLETE_ZONE_1));
        // With no percentage the report counts as complete, and the banner only shows once a frame
        // has run.
        Achievements.reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1);
        Host.RunFrame();
        Assert.Equal("Grade 1 completed", Scenes.Shown("banner"));
        Assert.True(Achievements.isAchieved(GCACHIEVEMENTS.COMPLETE_ZONE_1));
        Achievements.wipeAchievements();
        Assert.False(Achievements.isAchieved(GCACHIEVEMENTS.COMPLETE_ZONE_1));
    }

    [Fact]
    public void BannersQueueEachShowingWhenTheOneBeforeHasHidden()
    {
        Achievements.reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2);
        Achievements.reportAchievement(GCACHIEVEMENTS.TRAINING);
        // With two reports at once, the first banner still shows at 6.7 seconds and the second has
        // replaced it 0.1 seconds later.
        Host.Run(6.7f);
        Assert.Equal("Grade 2 unlocked", Scenes.Shown("banner"));
        Host.Run(0.1f);
        Assert.Equal("Training complete", Scenes.Shown("banner"));
    }

    [Fact]
    public void EachRiseOfAPerfectGradePaysTenTokensAndSaysSo()
    {
        Achievements.reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL, 50);
        Assert.Equal("You have just earned 10 Monster Tokens!", Scenes.Shown("message"));
        // Repeating 50 is no rise, and progress on the non-perfect COMPLETE_ZONE_2 pays nothing,
        // so the balance stays at 10.
        Achievements.reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL, 50);
        Achievements.reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_2, 60);
        Assert.Equal(10, CurrencyManager.GetInstance().GetAmount());
        // Rising from 50 to 80 pays another 10, for 20 in all, and a second IntermediateWindow
        // message appears.
        Achievements.reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL, 80);
        Assert.Equal((20, 2), (CurrencyManager.GetInstance().GetAmount(), Count("IntermediateWindow")));
    }

    [Fact]
    public void TheNamesAndDescriptionsAreThoseOfThePlatform()
    {
        Assert.Equal(("complete_zone_1", "Grade 1 completed", "Unlock Grade 2"), (Achievements.GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1),
            Achievements.getPassDescription(GCACHIEVEMENTS.COMPLETE_ZONE_1), Achievements.getNotPassDescription(GCACHIEVEMENTS.UNLOCK_ZONE_2)));
        // In the Lite mode the same achievements get other names and texts, and SHOOT_300 has an
        // empty name.
        AchievementHandler.gamePlayType = GamePlayType.IOS_LITE;
        Assert.Equal(("complete_zone_1_xmas", "Lite complete", "Zone 2 unlocked", ""), (Achievements.GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1),
            Achievements.getPassDescription(GCACHIEVEMENTS.COMPLETE_ZONE_1), Achievements.getNotPassDescription(GCACHIEVEMENTS.UNLOCK_ZONE_2),
            Achievements.GetAchievementName(GCACHIEVEMENTS.SHOOT_300)));
        AchievementHandler.gamePlayType = GamePlayType.APP;
        // In APP mode TRAINING's name is the literal text "null", not a null reference.
        Assert.Equal("null", Achievements.GetAchievementName(GCACHIEVEMENTS.TRAINING));
    }

    [Fact]
    public void TokensAreSavedAndTheTokenDisplaysRedrawThem()
    {
        TextDisplay text = Scenes.Add<TextDisplay>(Scenes.Add("tokens", Vector3.zero));
        Scenes.Add<TokenDisplay>(Scenes.Add("tokenDisplay", Vector3.zero), d => d.tokenDisplay = text);
        Host.RunFrame();
        // The display draws the balance followed by "a".
        Assert.Equal("0a", text.text);
        CurrencyManager.GetInstance().AddCurrency(10);
        Assert.Equal(("10a", 10), (text.text, PlayerPrefs.GetInt("currency", 0)));
        // Taking 20 from a balance of 10 is expected to leave the display blank.
        CurrencyManager.GetInstance().AddCurrency(-20);
        Assert.Equal("", text.text);
    }

    [Fact]
    public void TheMoreTokensButtonOpensTheShopOnceASecondAndTheShopGrantsNothing()
    {
        GameObject button = Scenes.Add("getMore", Vector3.zero);
        Scenes.Add<GetMoreCoinsButton>(button);
        // The second press comes straight after the first and, at 0.9 seconds, so does the third;
        // only one shop window opens among the three.
        Host.Press(button);
        Host.Press(button);
        Host.Run(0.9f);
        Host.Press(button);
        Assert.Equal(1, Count("BuyTokenBookTapjoy"));
        // By 1.1 seconds the button works again, and opening the shop leaves the balance at 0.
        Host.Run(0.2f);
        Host.Press(button);
        Assert.Equal((2, 0), (Count("BuyTokenBookTapjoy"), CurrencyManager.GetInstance().GetAmount()));
    }

    [Fact]
    public void TheSoundButtonSilencesTheBlocksTheBookTheBannerAndExplosionsUntilPressedAgain()
    {
        PlayLevel(0, 0);
        GameObject button = Scenes.Add("sound", Vector3.zero);
        Scenes.Add<SoundControlButton>(button);
        // With sound off, a full win that fires the blocks, the book, the banner and an explosion
        // must leave every AudioSource silent.
        Host.Press(button);
        Scenes.Shoot(GameObject.Find("monster"));
        Scenes.KnockOff(GameObject.Find("monster"));
        Scenes.KnockOff(GameObject.Find("bomb"));
        Host.Run(2);
        GameObject explosion = Scenes.Add("explosion", Vector3.zero);
        explosion.AddComponent(typeof(AudioSource));
        Scenes.Add<ExplosionSound>(explosion);
        Assert.Equal("Excellent !", Scenes.Shown("title"));
        Assert.DoesNotContain(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), s => s.isPlaying);
        // The second press turns sound back on, so a new explosion plays at once.
        Host.Press(button);
        GameObject loud = Scenes.Add("explosion2", Vector3.zero);
        AudioSource boom = (AudioSource)loud.AddComponent(typeof(AudioSource));
        Scenes.Add<ExplosionSound>(loud);
        Assert.True(boom.isPlaying);
    }
}

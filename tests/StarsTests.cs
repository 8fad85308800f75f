using System.Linq;
using UnityEngine;
using Xunit;

public class StarsTests : GameTest
{
    [Fact]
    public void TheGradesHoldTheLevelsOfTheOldTableAndTheStarsAddUp()
    {
        LevelManager levels = LevelManager.GetInstance();
        Assert.Equal(new[] { 20, 20, 20, 25 }, new[] { 0, 1, 2, 3 }.Select(i => ((LevelSet)levels.sets[i]).levels.length));
        PlayerPrefs.SetInt("Level1_Training1_stars", 3);
        PlayerPrefs.SetInt("Level21_BombArch_stars", 2);
        ScoreData2 stars = ScoreData2.GetInstance();
        Assert.Equal(5, stars.getAllStarsAchieved());
        Assert.Equal(255, stars.getAllStarsTotal());
        Assert.Equal(2, stars.getZoneStarsAchieved(1));
        Assert.Equal(50, stars.getLockLimit(1));
        Assert.Equal(9999, stars.getLockLimit(4));
    }
}

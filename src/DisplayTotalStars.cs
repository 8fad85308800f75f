/*
 * Writes a star count into a text display once on start: the total across all zones, or the
 * achieved and total counts for the current set.
 */
using System;
using UnityEngine;

[Serializable]
public class DisplayTotalStars : MonoBehaviour
{
	public TextDisplay myText;
	public bool displayFullAmount;
	public virtual void Start()
	{
		int starsAchieved = ScoreData2.GetInstance().getAllStarsAchieved();
		// Shown with 1 added, so set 0 prints as "Grade 1"; the star queries still take the raw
		// id.
		int level = LevelManager.GetInstance().currentSetId + 1;
		if (displayFullAmount)
			myText.DrawText("total>" + starsAchieved + "/" + ScoreData2.GetInstance().getAllStarsTotal());
		else myText.DrawText("Grade " + level + " >" + ScoreData2.GetInstance().getZoneStarsAchieved(LevelManager.GetInstance().currentSetId) + "/" + ScoreData2.GetInstance().getZoneStarsTotal(LevelManager.GetInstance().currentSetId));
	}
}

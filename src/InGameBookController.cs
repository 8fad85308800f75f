/*
 * Drives the end-of-level book panel that flies into view with the result, shot stats, success or
 * fail sound and the right set of follow-up buttons. Awake records a fixed rest pose in a helper
 * "BookTransform" object and parks the book off to one side, turned away. The score calls
 * (setScoreString, setShotsTaken, setTotalDisplay) fill in text and pick successType before an end
 * call. endLevelSuccess or endLevelFailure then picks the sound and buttons and calls show, which
 * tweens the book back to the rest pose.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class InGameBookController : GameScoreBoard
{
	public TextDisplay titleDisplay;

	public TextDisplay startDisplay;

	public TextDisplay totalStarsDisplay;

	public string successText = "Level Complete";

	public string successText1 = "You Passed";

	public string successText2 = "Well done !";

	public string successText3 = "Excellent !";

	public string failText = "You got an F";

	public RollOverButton skipButton;

	public RollOverButton tryAgainButton;

	public RollOverButton nextButton;

	public RollOverButton replayButton;

	public RollOverButton gameCenterButton;

	public RollOverButton gameCenterButton2;

	public TextDisplay smallText1;

	public TextDisplay smallText2;

	private Transform targetTransform;

	public GameObject sliderHide;

	public AudioSource playSuccess;

	public AudioSource playSuccess1;

	public AudioSource playSuccess2;

	public AudioSource playFail;

	/// <summary>
	/// Set by setScoreString to 1, 2 or 3 and read by endLevelSuccess to choose the sound; any
	/// other score string leaves the previous value in place.
	/// </summary>
	public int successType = 1;

	public override void Awake()
	{
		smallText1.gameObject.active = true;
		smallText2.gameObject.active = true;
		if (!startDisplay.gameObject.active)
		{
			startDisplay.gameObject.active = true;
		}
		// The rest pose is copied into targetTransform before the book is moved, so show() has a
		// fixed target to tween back to.
		transform.position = new Vector3(-2.25f, 0.5f, 10f);
		GameObject bookTransformObject = new GameObject("BookTransform");
		targetTransform = bookTransformObject.transform;
		targetTransform.position = transform.position;
		targetTransform.rotation = transform.rotation;
		// Parks the book away from the rest pose: (-2.25, 0.5, 10) plus (-10, -20, -15) gives
		// (-12.25, -19.5, -5).
		transform.position = targetTransform.position + new Vector3(-10f, -20f, -15f);
		// The extra 40 degree turn about Y and 30 degree turn about X are undone by the rotate
		// tween in show().
		transform.rotation = targetTransform.rotation * Quaternion.AngleAxis(40f, new Vector3(0f, 1f, 0f)) * Quaternion.AngleAxis(30f, new Vector3(1f, 0f, 0f));
	}

	public override void setShotsTaken(int shots, int best, bool success)
	{
		string text = "" + best;
		// A best of zero or less means no recorded best, so "n/a" is shown in place of a number.
		if (best <= 0)
		{
			text = "n/a";
		}
		smallText1.DrawText("shots fired = " + shots);
		smallText2.DrawText("best for >>> = " + text);
		// Reported on each call where the count reaches 300, not only the first time.
		if (shots >= 300)
		{
			AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.SHOOT_300);
		}
	}

	public override void setTotalDisplay(string str)
	{
		if (totalStarsDisplay != null)
		{
			totalStarsDisplay.DrawText(str);
		}
	}

	public override void setScoreString(string str)
	{
		// Only these three exact strings change the title and successType; any other string is
		// still drawn but keeps the previous success text.
		if (str == "><<")
		{
			successText = successText1;
			successType = 1;
		}
		else if (str == ">><")
		{
			successText = successText2;
			successType = 2;
		}
		else if (str == ">>>")
		{
			successText = successText3;
			successType = 3;
			AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_IN_THREE);
		}
		if (startDisplay != null)
		{
			startDisplay.DrawText(str);
		}
	}

	public override void endLevelSuccess()
	{
		EnvironmentCenter.DefaultCenter().allowMenuRotate();
		if (SoundControlButton.soundEnabled)
		{
			// Type 3 plays playSuccess, not a third numbered source; a successType outside 1 to 3
			// plays nothing.
			switch (successType)
			{
			case 1:
				playSuccess1.Play();
				break;
			case 2:
				playSuccess2.Play();
				break;
			case 3:
				playSuccess.Play();
				break;
			}
		}
		skipButton.hideButton();
		tryAgainButton.hideButton();
		if (LevelManager.GetInstance().IsEndOfSet())
		{
			nextButton.showButton();
		}
		else
		{
			nextButton.showButton();
		}
		replayButton.showButton();
		titleDisplay.DrawText(successText);
		// show() runs before the base call, so the book starts moving in before base end-of-level
		// handling.
		show();
		base.endLevelSuccess();
	}

	public override void endLevelFailure()
	{
		EnvironmentCenter.DefaultCenter().allowMenuRotate();
		if (SoundControlButton.soundEnabled)
		{
			playFail.Play();
		}
		if (LevelManager.GetInstance().IsEndOfSet())
		{
			tryAgainButton.hideButton();
			skipButton.hideButton();
			nextButton.showButton();
			replayButton.showButton();
		}
		else
		{
			tryAgainButton.hideButton();
			replayButton.showButton();
			Level nextLevel = LevelManager.GetInstance().GetNextLevel();
			Level currentLevel = LevelManager.GetInstance().GetCurrentLevel();
			int starsForLevel = ScoreData2.GetInstance().getStarsForLevel(currentLevel.name);
			if (nextLevel != null)
			{
				bool isNextLevelUnlocked = ScoreData2.GetInstance().isLevelUnlocked(nextLevel);
				// Skip is offered only when the next level is still locked and the current level
				// has no stars yet; otherwise Next is shown.
				if (!isNextLevelUnlocked && starsForLevel <= 0)
				{
					skipButton.showButton();
					nextButton.hideButton();
				}
				else
				{
					skipButton.hideButton();
					nextButton.showButton();
				}
			}
			else
			{
				// With no next level, both Skip and Next are hidden and only Replay remains.
				skipButton.hideButton();
				nextButton.hideButton();
			}
		}
		titleDisplay.DrawText(failText);
		show();
		base.endLevelFailure();
	}

	public override void show()
	{
		GameObject handSprite = GameObject.Find("handSprite_PRE");
		if (handSprite != null)
		{
			handSprite.active = false;
		}
		Hashtable sliderArgs = new Hashtable();
		// Slides sliderHide 10 units down over 0.3 seconds, out of the way of the book.
		sliderArgs.Add("position", sliderHide.transform.position - new Vector3(0f, 10f, 0f));
		sliderArgs.Add("time", 0.3f);
		iTween.MoveTo(sliderHide, sliderArgs);
		Hashtable moveArgs = new Hashtable();
		moveArgs.Add("position", targetTransform.position);
		moveArgs.Add("time", 1f);
		iTween.MoveTo(gameObject, moveArgs);
		Hashtable rotateArgs = new Hashtable();
		// The stored target transform is passed as the rotation, so the book turns back to the
		// rest rotation saved in Awake over the same 1 second as the move.
		rotateArgs.Add("rotation", targetTransform);
		rotateArgs.Add("time", 1f);
		iTween.RotateTo(gameObject, rotateArgs);
		base.show();
	}

	public override void hide()
	{
		base.hide();
	}
}

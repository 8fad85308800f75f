/*
 * Scoreboard component whose methods all have empty bodies, so any call on a plain instance does
 * nothing and behaviour has to come from overriding them.
 */
using System;
using UnityEngine;

[Serializable]
public class GameScoreBoard : MonoBehaviour
{
	public virtual void Awake()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void setScoreString(string str)
	{
	}
	public virtual void endLevelSuccess()
	{
	}
	public virtual void endLevelFailure()
	{
	}
	public virtual void show()
	{
	}
	public virtual void hide()
	{
	}
	public virtual void setShotsTaken(int shots, int best, bool success)
	{
	}
	public virtual void setTotalDisplay(string str)
	{
	}
}

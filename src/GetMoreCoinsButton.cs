/*
 * Button that opens a named window and ignores further presses for one second, through an isUsed
 * flag that a delayed unuse call clears.
 */
using UnityEngine;

[System.Serializable]
public class GetMoreCoinsButton : RollOverButton
{
	public bool isUsed = false;
	public override void doAction()
	{
		if (!isUsed)
		{
			isUsed = true;
			WindowSystem.GetInstance().launchWindow("BuyTokenBookTapjoy");
			Invoke("unuse", 1);
		}
	}
	public override void unuse()
	{
		isUsed = false;
	}
}

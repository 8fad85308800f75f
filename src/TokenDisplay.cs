/*
 * Shows the currency amount in a TextDisplay at start and again on each "OnUpdateTokenDisplay"
 * notification, which also plays any attached AudioSource and spawns the particle prefab for 3
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class TokenDisplay : MonoBehaviour
{
	public TextDisplay tokenDisplay;
	
	public GameObject particle;

	public virtual void Start()
	{
		var amount = CurrencyManager.GetInstance().GetAmount();
		updateTokenDisplay(amount);
		NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnUpdateTokenDisplay");
	}

	public virtual void OnUpdateTokenDisplay()
	{
		
		AudioSource a = (AudioSource)GetComponent(typeof(AudioSource));
		if (a)
			a.Play();
    
		
		var amount = CurrencyManager.GetInstance().GetAmount();
		Debug.Log(" request to send OnUpdateTokenDisplay " + amount);
		
		if (particle != null)
		{			
			GameObject p = (GameObject)Instantiate(particle, transform.position, transform.rotation);
			Destroy(p, 3);
	   }
		updateTokenDisplay(amount);
		
	}

	public virtual void updateTokenDisplay(int amount)
	{
		if (tokenDisplay != null)
		{
			// A negative amount blanks the text instead of showing it.
			if (amount < 0)
			{
				tokenDisplay.DrawText("");
			}
			else
			{
				tokenDisplay.DrawText("" + amount + "a");    
			}
		}

	}
}

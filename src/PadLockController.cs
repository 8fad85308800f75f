/*
 * Hides and shows the object by lifting it 100 units above its starting height and putting it
 * back; Start records that height.
 */
using System;
using UnityEngine;

[Serializable]
public class PadLockController : MonoBehaviour
{
	public float origionalY = 5f;

	public virtual void Start()
	{
		// A hideMe or showMe call made before Start runs uses the default of 5 as the base height.
		origionalY = transform.position.y;
	}

	public virtual void hideMe()
	{
		Vector3 position = transform.position;
		position.y = origionalY + 100;
		transform.position = position;
	}

	public virtual void showMe()
	{
		Vector3 position = transform.position;
		position.y = origionalY;
		transform.position = position;
	}

	public virtual void Update()
	{
	}
}

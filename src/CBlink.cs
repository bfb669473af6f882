/*
 * Toggles its GameObject on and off every 0.4 seconds after a 2 second delay, and leaves it
 * visible once the toggle count runs out.
 */
using UnityEngine;

public class CBlink : MonoBehaviour
{
	bool bDestroy=false;
	int blinkTime = 3;
	bool bView = true;

	// Use this for initialization
	void Start ()
	{
		// Replaces the initial 3 with 999, so Blinking counts down from 999 toggles.
		blinkTime = 999;
		InvokeRepeating("Blinking", 2f, 0.4f);
		
	}
	
	void Blinking ()
	{
		bView = !bView;
		gameObject.SetActive(bView);
		// Pre-decrement: the branch runs on the toggle that brings the count to zero and forces
		// the object active again.
		if((--blinkTime) == 0)
		{
			gameObject.SetActive(true);
			if(bDestroy)
			{
				Destroy(gameObject);
			}
			else
			{
				CancelInvoke("Blinking");
			}
		}
	}
}

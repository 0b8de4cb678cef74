/*
 * Raises a static event that asks any subscribed listeners to show a rate-us dialog.
 */
using UnityEngine;

public class ELNONOR_RateUS_Handler : MonoBehaviour {

	public delegate void RateMyApp ();

	public static event RateMyApp _myEvent;

	
	public static void showRateUsDialog()
	{
	
		if(_myEvent!=null)
			_myEvent();
		
	}
	
}

/*
 * Quits the application on Escape; Quit can also be called directly.
 */
using UnityEngine;


public class Quitter : MonoBehaviour 
{
	void Update()
	{
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			Quit ();
		}
	}

	public void Quit()
	{
		Application.Quit();
	}
}

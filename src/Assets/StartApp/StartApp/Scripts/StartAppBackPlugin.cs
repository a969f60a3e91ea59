using UnityEngine;


public class StartAppBackPlugin : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		StartApp.StartAppWrapper.loadAd();
	}
    
	// Update is called once per frame
	void Update()
	{

		// The app quits only when the StartApp plugin does not consume the back press.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// Back key pressed
			// call onBackPressed with the Unique-Identifier of your Game Object
			if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
			{
				exit();
			}
            
		}
	}

	void exit()
	{
		Application.Quit();
	}
}

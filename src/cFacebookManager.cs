/*
 * Initializes the Facebook SDK if needed and then activates the app, either right away or from the
 * init callback.
 */
using Facebook.Unity;
using UnityEngine;

public class cFacebookManager : cSingleton<cFacebookManager>
{
	public void Initialize()
	{
		if(FB.IsInitialized == false)
		{
			FB.Init(InitCallback);
		}
		else
		{
			FB.ActivateApp();
		}
	}

	private void InitCallback()
	{
		if(FB.IsInitialized == true)
		{
			FB.ActivateApp();
		}
		else
		{
		}
	}
	
	public void Destroy()
	{
	}
}

using UnityEngine;

/// <summary>
/// Letterboxes or pillarboxes the camera to a fixed 9:16 portrait viewport.
/// </summary>
public class cCameraAspect : MonoBehaviour
{
	void Start ()
    {
		// 9:16 aspect
		float targetAspect = 9.0f / 16.0f;
	
		// determine the game window's current aspect ratio
		float windowAspect = (float)Screen.width / Screen.height;
	
		// current viewport height should be scaled by this amount
		float scaleHeight = windowAspect / targetAspect;
	
		Camera camera = GetComponent<Camera>();
	
		// Screen narrower than 9:16: full width, height cut and centred. E.g. 1080x2340 gives
		// 0.4615/0.5625 = 0.82, so bars of 0.09 above and below.
		if (scaleHeight < 1.0f)
        {
			Rect rect = camera.rect;
	
			rect.width = 1.0f;
			rect.height = scaleHeight;
			rect.x = 0;
			rect.y = (1.0f - scaleHeight) / 2.0f;
	
			camera.rect = rect;
		}
		else
        {
			// Screen wider than 9:16: full height, width cut and centred. E.g. 1080x1440 gives
			// scale 1.333, width 0.75, x 0.125.
			float scaleWidth = 1.0f / scaleHeight;
	
			Rect rect = camera.rect;
	
			rect.width = scaleWidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scaleWidth) / 2.0f;
			rect.y = 0;
	
			camera.rect = rect;
		}
	}
}

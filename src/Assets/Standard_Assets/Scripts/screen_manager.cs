using System;
using UnityEngine;

public static class screen_manager {
	// fits the 13.66 x 7.68 board into the main camera for the screen's aspect
	public static void sizeHandler(){
		Camera oCamera = Camera.main;
		if (oCamera == null){
			return;
		}
		float fAspect = (float)Screen.width / Screen.height;
		// This keeps the full width on narrow screens. At 4:3, 6.83 / 1.333 gives 5.12, which
		// exceeds 3.84.
		oCamera.orthographicSize = Math.Max(7.68f / 2, 13.66f / 2 / fAspect);
		oCamera.transform.position = new Vector3(13.66f / 2, 7.68f / 2, -10f);
	}
}

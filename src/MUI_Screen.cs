/*
 * Reports screen size, but once a landscape size has been seen, a later portrait size is swapped
 * back. This keeps width as the longer side.
 */
using UnityEngine;

public class MUI_Screen {

protected static bool wasLandscape = false;

public static int width {
	get {
		if (Screen.width > Screen.height) {
			wasLandscape = true;
		}
		if (Screen.height > Screen.width && wasLandscape) {
			Debug.Log ("MUI_Screen - width returns height");
			return Screen.height;
		} else {
			return Screen.width;
		}
	}
}

public static int height {
	get {
		if (Screen.width > Screen.height) {
			wasLandscape = true;
		}
		if (Screen.height > Screen.width && wasLandscape) {
			Debug.Log ("MUI_Screen - height returns width");
			return Screen.width;
		} else {
			return Screen.height;
		}
	}
}

}

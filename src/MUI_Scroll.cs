using UnityEngine;

/// <summary>
/// A scrolling area. While any is enabled, MUI_Input needs a longer move to start a drag.
/// </summary>
public class MUI_Scroll : MonoBehaviour {

protected static int activeCount;

public static bool IsAnyScrollActive() {
	return activeCount > 0;
}

void OnEnable() {
	activeCount++;
}

void OnDisable() {
	activeCount--;
}

}

using UnityEngine;

/// <summary>
/// value runs from 0 at the left end of the slider's collider to 1 at its right end.
/// </summary>
public class MUI_Slider : MonoBehaviour {

public float value;

void MoveSlider() {
	Bounds bounds = GetComponent<Collider>().bounds;
	value = Mathf.Clamp01((MUI_Input.hitPointMUI.x - bounds.min.x) / bounds.size.x);
}

}

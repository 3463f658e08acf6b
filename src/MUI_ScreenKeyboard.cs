using UnityEngine;

/// <summary>
/// A keyboard drawn on the screen with its own field, input. It is opened for a field, and Enter
/// hands the text of input back to that field.
/// </summary>
public class MUI_ScreenKeyboard : MonoBehaviour {

public MUI_InputText input;

protected MUI_InputText owner;

void Awake() {
	input.SetIsInputOfScreenKeyboard(this);
}

public void Open(MUI_InputText field) {
	owner = field;
	gameObject.SetActive(true);
	input.text = field.text;
	input.SetKeyboardInputActive(true);
}

public void OnInputEnter() {
	owner.text = input.text;
	gameObject.SetActive(false);
}

}

using UnityEngine;

/// <summary>
/// Sits on a child of a field, or beside it. A click on the field opens the screen keyboard for it.
/// </summary>
public class MUI_Show_ScreenKeyboard : MonoBehaviour {

public MUI_InputText inputText;
public MUI_ScreenKeyboard screenKeyboard;

public void Click() {
	screenKeyboard.Open(inputText);
}

}

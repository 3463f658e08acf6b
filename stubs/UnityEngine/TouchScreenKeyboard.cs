// Stand-in for the Unity engine (not the engine itself): a phone's keyboard; the host types into it and finishes it through Engine.
namespace UnityEngine {

public class TouchScreenKeyboard {

public enum Status {
	Visible,
	Done,
	Canceled
}

/// <summary>
/// False on a desktop; the host sets it.
/// </summary>
public static bool isSupported;
public static bool hideInput;
public string text;
public bool active;

public Status status { get; internal set; }

public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) {
	TouchScreenKeyboard keyboard = new TouchScreenKeyboard();
	keyboard.text = text;
	keyboard.active = true;
	Engine.keyboard = keyboard;
	Engine.keyboardPlaceholder = textPlaceholder;
	Engine.keyboardSecure = secure;
	return keyboard;
}

}

}

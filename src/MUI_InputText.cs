/*
 * Implements a Unity text-entry field drawn into a TextMesh, with a blinking "|" cursor made by
 * cloning that TextMesh. Click starts ReadKbdInputCoroutine, which makes this field the static
 * currentInputOwner and closes the previous one. The coroutine reads input each frame from the
 * platform touch-screen keyboard, from characters a screen-keyboard owner pushes in, or from
 * Input.inputString and editing keys. It keeps the text as two halves around the cursor and
 * redraws through SetText when they change. SetText only stores the value until Initialize, run on
 * the first Update, has measured the field's world width. After that it scrolls and clips the
 * visible text using cached per-character widths; CloseKeyboard ends editing.
 */
using UnityEngine;
using System.Collections;

public class MUI_InputText : MonoBehaviour {

public TextMesh textMesh;
public bool onlySoftwareKeyboard;
public bool emailInput;
public bool passwordInput;
public bool hideTouchScreenKbdInput;
public string touchScreenKbdPlaceholderText = "";

/// <summary>
/// Renderer of textMesh; its world-space bounds are how character widths are measured.
/// </summary>
protected Renderer tmr;
/// <summary>
/// When set, characters arrive through AddScreenKeyboardInput, Enter does not finish editing, and
/// clicks elsewhere do not close the field.
/// </summary>
protected MUI_ScreenKeyboard screenKeyboardOwner;
protected bool allowInputInScreenKeyboard;
protected string screenKeyboardInput = "";
protected bool initialized;
protected bool selected;
/// <summary>
/// Update closes the field on a click-down only after more than 3 updates, so the click that opened
/// it does not also close it.
/// </summary>
protected int updatesSinceClick;
protected TouchScreenKeyboard touchKeyboard;
protected TextMesh textMeshCursor;
protected float cursorSize;
protected float cursorSetBlinkTime;
protected float cursorBlinkOnTime = 0.8f;
protected float cursorBlinkOffTime = 0.6f;
protected float lastScrollKeyTime;
protected float scrollSpeed = 0.15f;
protected string textVal = "";
/// <summary>
/// During editing, textBeforeCursor + textAfterCursor is the text and the cursor sits between them.
/// </summary>
protected string textBeforeCursor = "";
protected string textAfterCursor = "";
/// <summary>
/// Counts down in Update; with 1, Initialize runs on the first Update.
/// </summary>
protected int initializeDelay = 1;
protected float textMeshFieldWidth = 10f;
/// <summary>
/// Maps a char to its measured world width; filled lazily by GetCharWidth.
/// </summary>
protected Hashtable dictCharWidth = new Hashtable();
/// <summary>
/// Index into the displayed string of its first visible character, which is the horizontal scroll.
/// </summary>
protected int firstVisibleTextIndex;
/// <summary>
/// -1 means no pending click; otherwise the x offset of a click from the TextMesh origin, consumed
/// by the coroutine.
/// </summary>
protected float setClickCursorPos = -1f;
/// <summary>
/// A backtick typed within 0.2 s of this time is dropped.
/// </summary>
protected float showTime;

/// <summary>
/// Static, so starting edit in one field closes the field that was editing before.
/// </summary>
protected static MUI_InputText currentInputOwner;

public string text {
	get {
		return textVal;
	}
	set {
		SetText(value, value.Length);
	}
}

public void SetIsInputOfScreenKeyboard(MUI_ScreenKeyboard owner) {
	screenKeyboardOwner = owner;
}

public void SetAllowInputInScreenKeyboard() {
	allowInputInScreenKeyboard = true;
}

public void AddScreenKeyboardInput(char c) {
	if (screenKeyboardOwner == null) {
		Debug.LogError("AddScreenKeyboardInput - only for InputOfScreenKeyboard");
	}
	// Buffered characters are drained by the coroutine on its next frame.
	screenKeyboardInput = screenKeyboardInput + c;
}

public void SetKeyboardInputActive(bool active) {
	if (active) {
		if (!selected) {
			Click();
		}
	} else {
		CloseKeyboard();
	}
}

void Awake() {
	tmr = textMesh.GetComponent<Renderer>();
	MUI_setup_TextArea textArea = textMesh.gameObject.GetComponent<MUI_setup_TextArea>();
	if (textArea) {
		textArea.enabled = false;
	} else {
		Debug.LogError("MUI_setup_TextArea required for text size");
	}
}

void Start() {
	if (textMesh.alignment != TextAlignment.Left) {
		Debug.LogError("textMesh - Alignment - supportowany tylko Left, inne nie mają sensu");
	}
	// Before Initialize this call only stores textVal.
	SetText(textVal, textVal.Length);
}

void OnEnable() {
	showTime = Time.time;
}

void Update() {
	if (initializeDelay > 0) {
		initializeDelay--;
		if (initializeDelay <= 0) {
			Initialize();
		}
	}
	if (selected && MUI_Input.WasNowClickDown() && updatesSinceClick > 3 && screenKeyboardOwner == null) {
		CloseKeyboard();
	}
	if (textMeshCursor != null) {
		// Within 2 * scrollSpeed (0.3 s) of an arrow-key step the cursor is kept visible;
		// otherwise it toggles when its deadline passes, staying on 0.8 s and off 0.6 s.
		bool scrolling = Time.time - lastScrollKeyTime < 2f * scrollSpeed;
		if (Time.time - cursorSetBlinkTime > 0f || scrolling) {
			textMeshCursor.gameObject.SetActive(!textMeshCursor.gameObject.activeSelf || scrolling);
			cursorSetBlinkTime = Time.time + (textMeshCursor.gameObject.activeSelf ? cursorBlinkOnTime : cursorBlinkOffTime);
		}
	}
	updatesSinceClick++;
}

void Initialize() {
	if (initialized) {
		return;
	}
	initialized = true;
	MUI_setup_TextArea textArea = textMesh.gameObject.GetComponent<MUI_setup_TextArea>();
	if (textArea) {
		textMeshFieldWidth = textArea.W;
		// Widths are measured in world space, so W is scaled by every ancestor's x scale; W 4
		// under scales 0.5 and 2 stays 4.
		for (Transform t = textArea.transform.parent; t; t = t.parent) {
			textMeshFieldWidth *= t.localScale.x;
		}
	} else {
		textMeshFieldWidth = 10f;
		Debug.LogError("MUI_setup_TextArea required for text size");
	}
	SetText(textVal, textVal.Length);
}

void OnDisable() {
	CloseKeyboard();
}

void OnDestroy() {
	CloseKeyboard();
}

void Down() {
	updatesSinceClick = 0;
}

/// <summary>
/// Only direct children are searched.
/// </summary>
protected MUI_Show_ScreenKeyboard GetShowKbdComponent(GameObject go) {
	foreach (Transform child in go.transform) {
		MUI_Show_ScreenKeyboard showKbd = child.GetComponent<MUI_Show_ScreenKeyboard>();
		if (showKbd != null) {
			return showKbd;
		}
	}
	return null;
}

void Click() {
	updatesSinceClick = 0;
	if (selected) {
		// A click on an already-active field only records where it landed; the coroutine moves the
		// cursor there.
		setClickCursorPos = MUI_Input.hitPointMUI.x - textMesh.gameObject.transform.position.x;
		return;
	}
	// A MUI_Show_ScreenKeyboard on a child of this object or of its parent takes over; without
	// one, editing starts here anyway.
	if (onlySoftwareKeyboard && TouchScreenKeyboard.isSupported) {
		MUI_Show_ScreenKeyboard showKbd = GetShowKbdComponent(gameObject);
		if (showKbd == null && gameObject.transform.parent != null) {
			showKbd = GetShowKbdComponent(gameObject.transform.parent.gameObject);
		}
		if (showKbd != null) {
			showKbd.Click();
			return;
		}
	}
	StartCoroutine(ReadKbdInputCoroutine(textVal.Length));
}

/// <summary>
/// Does nothing unless editing; afterwards the text is redrawn from its start with no cursor.
/// </summary>
protected void CloseKeyboard() {
	if (selected) {
		if (touchKeyboard != null) {
			touchKeyboard.active = false;
			touchKeyboard = null;
		}
		selected = false;
		DestroyCursor();
		firstVisibleTextIndex = 0;
		SetText(textVal, textVal.Length);
		if (currentInputOwner == this) {
			currentInputOwner = null;
		}
	}
}

protected string GetPastedClipboardText() {
	return "";
}

public string GetText() {
	return textVal;
}

public void UpdateText() {
	SetText(textBeforeCursor + textAfterCursor, textBeforeCursor.Length);
}

public void SetText(string t, int cursorPos) {
	textVal = t;
	if (!initialized) {
		return;
	}
	string shown = "";
	// Each character shows as '*', so widths are measured from '*'.
	if (passwordInput) {
		for (int i = 0; i < textVal.Length; i++) {
			shown += "*";
		}
	} else {
		shown = textVal;
	}
	int clampedPos = Mathf.Clamp(cursorPos, 0, textVal.Length);
	textBeforeCursor = textVal.Substring(0, clampedPos);
	textAfterCursor = textVal.Substring(clampedPos, textVal.Length - clampedPos);
	if (firstVisibleTextIndex < 0) {
		firstVisibleTextIndex = 0;
	} else if (firstVisibleTextIndex > shown.Length) {
		firstVisibleTextIndex = shown.Length;
	}
	// If the cursor is at or left of the view, scroll back until half the field is revealed. With
	// width 10, all chars 1 wide, first index 8 and cursor 5, it stops at 3. A cursor at 0 jumps
	// the view to the start.
	if (cursorPos <= firstVisibleTextIndex) {
		if (cursorPos > 0 && firstVisibleTextIndex > 0) {
			float scrolled = 0f;
			while (firstVisibleTextIndex > 0 && scrolled < textMeshFieldWidth / 2f) {
				firstVisibleTextIndex--;
				scrolled += GetCharWidth(shown[firstVisibleTextIndex], false);
			}
		} else {
			firstVisibleTextIndex = cursorPos;
		}
	}
	cursorPos -= firstVisibleTextIndex;
	shown = shown.Substring(firstVisibleTextIndex);
	if (textMeshCursor != null) {
		if (cursorPos < 0) {
			cursorPos = 0;
		}
		if (cursorPos > shown.Length) {
			cursorPos = shown.Length;
		}
		float cursorX = 0f;
		for (int i = 0; i < cursorPos; i++) {
			cursorX += GetCharWidth(shown[i], false);
		}
		// Drops leading characters until the cursor fits in the field; this only happens while a
		// cursor exists.
		while (cursorX > textMeshFieldWidth && shown.Length > 0) {
			cursorX -= GetCharWidth(shown[0], false);
			shown = shown.Substring(1);
			firstVisibleTextIndex++;
		}
		Vector3 pos = textMesh.gameObject.transform.position;
		// Subtracting half the "|" width centres the cursor on the character boundary.
		pos.x += cursorX - cursorSize / 2f;
		textMeshCursor.transform.position = pos;
	}
	float width = GetTextWidth(shown, false);
	// Trailing characters that do not fit are cut from what is shown.
	while (width > textMeshFieldWidth && shown.Length > 0) {
		width -= GetCharWidth(shown[shown.Length - 1], false);
		shown = shown.Remove(shown.Length - 1);
	}
	textMesh.text = shown;
}

/// <summary>
/// Measures by writing into textMesh and reading the renderer bounds, so textMesh.text is
/// overwritten unless restoreOldText is set. SetText passes false because it assigns the text last.
/// </summary>
protected float GetCharWidth(char c, bool restoreOldText) {
	if (dictCharWidth.ContainsKey(c)) {
		return (float)dictCharWidth[c];
	}
	string oldText = "";
	if (restoreOldText) {
		oldText = textMesh.text;
	}
	float width;
	// A space is measured as the width of "a a" minus two "a" widths. For example, 0.9 - 2 * 0.3
	// gives 0.3.
	if (c == ' ') {
		textMesh.text = "a";
		float aWidth = tmr.bounds.size.x;
		textMesh.text = "a a";
		width = tmr.bounds.size.x - 2f * aWidth;
	} else {
		textMesh.text = "" + c;
		width = tmr.bounds.size.x;
	}
	dictCharWidth.Add(c, width);
	if (restoreOldText) {
		textMesh.text = oldText;
	}
	return width;
}

protected float GetTextWidth(string txt, bool restoreOldText) {
	float width = 0f;
	for (int i = 0; i < txt.Length; i++) {
		width += GetCharWidth(txt[i], restoreOldText && i == txt.Length - 1);
	}
	return width;
}

/// <summary>
/// Creates the cursor as a clone of textMesh with the same parent and scale. It starts inactive,
/// and the blink in Update shows it.
/// </summary>
protected void CreateCursor() {
	if (textMeshCursor != null) {
		return;
	}
	textMeshCursor = Instantiate<GameObject>(textMesh.gameObject, textMesh.gameObject.transform.position, textMesh.gameObject.transform.rotation).GetComponent<TextMesh>();
	textMeshCursor.gameObject.name = "Cursor";
	textMeshCursor.gameObject.transform.parent = textMesh.gameObject.transform.parent;
	textMeshCursor.gameObject.transform.localScale = textMesh.gameObject.transform.localScale;
	textMeshCursor.text = "|";
	cursorSize = textMeshCursor.GetComponent<Renderer>().bounds.size.x;
	textMeshCursor.gameObject.SetActive(false);
}

protected void DestroyCursor() {
	if (textMeshCursor != null) {
		Destroy(textMeshCursor.gameObject);
		textMeshCursor = null;
	}
}

IEnumerator ReadKbdInputCoroutine(int initCursorPos) {
	if (currentInputOwner != null) {
		currentInputOwner.CloseKeyboard();
	}
	string originalText = textVal;
	selected = true;
	currentInputOwner = this;
	CreateCursor();
	if (initCursorPos < 0) {
		initCursorPos = 0;
	}
	if (initCursorPos > textVal.Length) {
		initCursorPos = textVal.Length;
	}
	firstVisibleTextIndex = 0;
	// SetText places the cursor at the end; the two halves are then reset to initCursorPos.
	SetText(textVal, textVal.Length);
	textBeforeCursor = originalText.Substring(0, initCursorPos);
	textAfterCursor = originalText.Substring(initCursorPos, originalText.Length - initCursorPos);

	if (screenKeyboardOwner == null || allowInputInScreenKeyboard) {
		if (TouchScreenKeyboard.isSupported) {
			string placeholder = "";
			if (touchScreenKbdPlaceholderText.Length > 0 && CloudSave_GameInterface.instance != null) {
				placeholder = CloudSave_GameInterface.instance.TranslateText(touchScreenKbdPlaceholderText);
			}
			TouchScreenKeyboard.hideInput = hideTouchScreenKbdInput;
			touchKeyboard = TouchScreenKeyboard.Open(textBeforeCursor, emailInput ? TouchScreenKeyboardType.EmailAddress : TouchScreenKeyboardType.Default, false, false, passwordInput, false, placeholder);
			// After the wait the text is assigned again, unless the field was closed meanwhile.
			yield return new WaitForSeconds(0.3f);
			// Another field may have closed this one during the wait.
			if (touchKeyboard != null) {
				touchKeyboard.text = textBeforeCursor;
			}
		}
	}

	// When the native keyboard shows its own input line, just wait for it to close and take its
	// text only if it reports Done.
	if (touchKeyboard != null && !hideTouchScreenKbdInput) {
		while (selected && touchKeyboard.active) {
			yield return null;
		}
		if (touchKeyboard != null && touchKeyboard.status == TouchScreenKeyboard.Status.Done) {
			SetText(touchKeyboard.text, touchKeyboard.text.Length);
			if (screenKeyboardOwner != null) {
				screenKeyboardOwner.OnInputEnter();
			}
		}
		CloseKeyboard();
		yield break;
	}

	bool finished = false;
	while (selected && !finished && (touchKeyboard == null || touchKeyboard.active)) {
		string prevBefore = textBeforeCursor;
		string prevAfter = textAfterCursor;
		if (touchKeyboard != null) {
			// The touch keyboard's text replaces everything before the cursor.
			textBeforeCursor = touchKeyboard.text;
		} else {
			string input = "";
			if (screenKeyboardOwner != null) {
				input += screenKeyboardInput;
				screenKeyboardInput = "";
			}
			if (screenKeyboardOwner == null || allowInputInScreenKeyboard) {
				input += Input.inputString;
			}
			input += GetPastedClipboardText();
			for (int i = 0; i < input.Length; i++) {
				char c = input[i];
				if (c == '`' && Time.time - showTime < 0.2f) {
					continue;
				}
				if (c == '\b') {
					if (textBeforeCursor.Length != 0) {
						textBeforeCursor = textBeforeCursor.Substring(0, textBeforeCursor.Length - 1);
					}
				} else {
					// Newline ends editing unless a screen keyboard owns this field, in which case
					// it is added as text.
					if (screenKeyboardOwner == null && (c == '\n' || c == '\r')) {
						finished = true;
						break;
					}
					textBeforeCursor = textBeforeCursor + c;
				}
			}
			// Holding an arrow repeats a step every scrollSpeed (0.15 s).
			if (Input.GetKeyDown(KeyCode.LeftArrow) || (Input.GetKey(KeyCode.LeftArrow) && Time.time - lastScrollKeyTime > scrollSpeed)) {
				lastScrollKeyTime = Time.time;
				if (textBeforeCursor.Length > 0) {
					textAfterCursor = textBeforeCursor.Substring(textBeforeCursor.Length - 1) + textAfterCursor;
					textBeforeCursor = textBeforeCursor.Remove(textBeforeCursor.Length - 1);
				}
			} else if (Input.GetKeyDown(KeyCode.RightArrow) || (Input.GetKey(KeyCode.RightArrow) && Time.time - lastScrollKeyTime > scrollSpeed)) {
				lastScrollKeyTime = Time.time;
				if (textAfterCursor.Length > 0) {
					textBeforeCursor = textBeforeCursor + textAfterCursor.Substring(0, 1);
					textAfterCursor = textAfterCursor.Substring(1);
				}
			} else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Home)) {
				textAfterCursor = textBeforeCursor + textAfterCursor;
				textBeforeCursor = "";
			} else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.End)) {
				textBeforeCursor = textBeforeCursor + textAfterCursor;
				textAfterCursor = "";
			} else if (Input.GetKeyDown(KeyCode.Delete)) {
				if (textAfterCursor.Length > 0) {
					textAfterCursor = textAfterCursor.Substring(1);
				}
			} else if (Input.GetKeyDown(KeyCode.Return)) {
				if (screenKeyboardOwner != null) {
					screenKeyboardOwner.OnInputEnter();
				}
			} else if (Input.GetKeyDown(KeyCode.Tab)) {
				// Activating the next field starts its coroutine, which closes this one; finished
				// also stops this loop.
				MUI_InputText next = FindNextInputText();
				if (next != null) {
					yield return new WaitForSeconds(0.1f);
					finished = true;
					next.SetKeyboardInputActive(true);
				}
			}
		}

		// Walks the visible characters and stops at the first whose midpoint is at or past the
		// click. With 1-wide chars, a click at 1.4 gives index 1, so the cursor goes after the
		// first visible character.
		if (setClickCursorPos >= 0f) {
			float x = 0f;
			int index = 0;
			string shownText = textMesh.text;
			for (; index < textMesh.text.Length && x < setClickCursorPos; index++) {
				float charWidth = GetCharWidth(textMesh.text[index], false);
				if (x + charWidth / 2f >= setClickCursorPos) {
					break;
				}
				x += charWidth;
			}
			setClickCursorPos = -1f;
			// GetCharWidth may have overwritten textMesh.text, so the displayed string is put
			// back.
			textMesh.text = shownText;
			int newCursorPos = firstVisibleTextIndex + index;
			if (newCursorPos > textBeforeCursor.Length) {
				int count = Mathf.Min(newCursorPos - textBeforeCursor.Length, textAfterCursor.Length);
				textBeforeCursor = textBeforeCursor + textAfterCursor.Substring(0, count);
				textAfterCursor = textAfterCursor.Substring(count);
				if (touchKeyboard != null) {
					touchKeyboard.text = textBeforeCursor;
				}
			} else if (newCursorPos < textBeforeCursor.Length) {
				textAfterCursor = textBeforeCursor.Substring(newCursorPos) + textAfterCursor;
				textBeforeCursor = textBeforeCursor.Remove(newCursorPos);
				if (touchKeyboard != null) {
					touchKeyboard.text = textBeforeCursor;
				}
			}
		}

		// Redraws only when the text or cursor changed.
		if (textBeforeCursor != prevBefore || textAfterCursor != prevAfter) {
			SetText(textBeforeCursor + textAfterCursor, textBeforeCursor.Length);
		}
		yield return null;
	}
	if (touchKeyboard != null && touchKeyboard.status == TouchScreenKeyboard.Status.Canceled) {
		// A cancelled touch keyboard restores the text from before editing.
		SetText(originalText, originalText.Length);
	}
	CloseKeyboard();
}

/// <summary>
/// Returns the first active MUI_InputText after this one under the parent, otherwise the first
/// active one before it, or null.
/// </summary>
protected MUI_InputText FindNextInputText() {
	if (!gameObject.transform.parent) {
		return null;
	}
	Component[] inputs = gameObject.transform.parent.gameObject.GetComponentsInChildren(typeof(MUI_InputText));
	MUI_InputText first = null;
	bool foundThis = false;
	MUI_InputText next = null;
	foreach (Component comp in inputs) {
		MUI_InputText input = (MUI_InputText)comp;
		if (!input.gameObject.activeInHierarchy) {
			continue;
		}
		if (input == this) {
			foundThis = true;
		} else {
			if (foundThis) {
				next = input;
				break;
			}
			if (first == null) {
				first = input;
			}
		}
	}
	if (next == null && first != null) {
		next = first;
	}
	return next;
}

}

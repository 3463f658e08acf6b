/*
 * Builds a test scene of GameObjects, then turns each text command into one or more frames of
 * Engine input and reports what resulted. The constructor resets Engine, creates every object
 * inactive, wires up the MUI components, and only then activates the objects, so each Awake sees
 * finished fields. Run sets Engine's input levers for one command, steps Engine.Frame, clears the
 * held keys and calls State. The static output buffer is shared: MessageLog appends to it during
 * frames, and State appends the state lines and then empties it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the host's part: builds the scene, as a scene load would, and turns each input line into
/// the device's input of one frame (wait and hold: of the frames of their time).
/// Screen 800x600; the camera shows 100 pixels a world unit, pixel (400,300) at its centre.
/// </summary>
public class Host {

const int MUILayer = 8;
const int WorldLayer = 9;
/// <summary>
/// World units per character: at 100 pixels per unit this is 25 pixels, matching the text scale set
/// in Field.
/// </summary>
const float CharWidth = 0.25f;

/// <summary>
/// Filled by MessageLog while frames run, so a command's messages come before its state lines.
/// </summary>
public static StringBuilder output = new StringBuilder();
public List<GameObject> objects = new List<GameObject>();
public MUI_InputText name;
public MUI_InputText password;
public MUI_InputText phone;
public MUI_Slider slider;
public MUI_ScreenKeyboard keyboard;

public Host() {
	Engine.Reset();
	// The game starts anew: MUI_Input's statics hold nothing of an earlier scene.
	MUI_Input.drag = MUI_Input.moveSlider = false;
	MUI_Input.MUIObject = null;
	MUI_Input.layerMask = MUI_Input.blockZoom = 0;
	Screen.width = 800;
	Screen.height = 600;
	Engine.layers[MUILayer] = "MUI";
	Engine.layers[WorldLayer] = "World";
	CloudSave_GameInterface.instance = new CloudSave_GameInterface();

	// An orthographic size of 3 spans 6 units over 600 pixels, so ScreenPointToRay gives 2*3/600 =
	// 0.01 units per pixel, and pixel (400,300) maps to the camera's x and y.
	GameObject cameraObject = Make("camera", null, 400, 300, 0f, 0f);
	cameraObject.transform.position = new Vector3(0f, 0f, -10f);
	cameraObject.AddComponent<Camera>().orthographicSize = 3f;
	// The object is still inactive, so Awake has not run yet and reads this value only when the
	// final loop activates the object.
	cameraObject.AddComponent<MUI_Input>().initLayers = new string[] { "World" };
	GameObject form = Make("form", null, 400, 300, 0f, 0f);
	name = Field("name", form, 400, 500);
	name.touchScreenKbdPlaceholderText = "Your name";
	password = Field("password", form, 400, 400);
	password.passwordInput = true;
	password.hideTouchScreenKbdInput = true;
	phone = Field("phone", form, 400, 300);
	phone.onlySoftwareKeyboard = true;
	MUI_Show_ScreenKeyboard showKbd = Make("showkbd", phone.gameObject, 400, 300, 0f, 0f).AddComponent<MUI_Show_ScreenKeyboard>();
	slider = Make("slider", null, 400, 200, 4f, 0.5f).AddComponent<MUI_Slider>();
	GameObject button = Make("button", null, 150, 100, 1f, 0.5f);
	button.AddComponent<MUI_Button>();
	button.AddComponent<MessageLog>();
	Make("panel", null, 650, 100, 1f, 0.5f).AddComponent<MessageLog>();
	Make("radar", null, 700, 300, 1f, 0.5f).AddComponent<MUI_Continous>();
	GameObject scroll = Make("scroll", null, 400, 300, 0f, 0f);
	scroll.AddComponent<MUI_Scroll>();
	Make("item", scroll, 400, 100, 1f, 0.5f).AddComponent<MessageLog>();
	GameObject keyboardObject = Make("keyboard", null, 400, 300, 0f, 0f);
	keyboard = keyboardObject.AddComponent<MUI_ScreenKeyboard>();
	// Set before any activation because MUI_ScreenKeyboard.Awake passes itself to this field.
	keyboard.input = Field("input", keyboardObject, 400, 30);
	showKbd.inputText = phone;
	showKbd.screenKeyboard = keyboard;
	GameObject cube = Make("cube", null, 100, 300, 1f, 1f);
	cube.layer = WorldLayer;
	// Make placed the cube at (100-400)/100 = -3; this line keeps that x and moves it to z 1.
	cube.transform.position = new Vector3(-3f, 0f, 1f);
	cube.GetComponent<Collider>().size = new Vector3(1f, 1f, 1f);
	foreach (GameObject go in objects) {
		// The screen keyboard and its child field stay inactive until MUI_ScreenKeyboard.Open
		// activates them. Each SetActive triggers Engine.Refresh, so Awake runs in behaviour
		// creation order.
		go.SetActive(go != keyboardObject);
	}
}

/// <summary>
/// An inactive object on layer MUI, centred on a pixel, with a collider when it has a size.
/// </summary>
GameObject Make(string objectName, GameObject parent, float x, float y, float width, float height) {
	GameObject go = new GameObject(objectName);
	go.SetActive(false);
	go.layer = MUILayer;
	if (parent != null) {
		go.transform.parent = parent.transform;
	}
	// Turns pixels into world units around the screen centre; for example, the button at (150,100)
	// sits at (-2.5,-2).
	go.transform.position = new Vector3((x - 400f) / 100f, (y - 300f) / 100f, 0f);
	// A width of 0 makes an object that rays cannot hit; sizes are in world units.
	if (width > 0f) {
		go.AddComponent<Collider>().size = new Vector3(width, height, 0f);
	}
	objects.Add(go);
	return go;
}

/// <summary>
/// A field 4 x 0.5 with its text object at its left edge, scaled so one character is 25 pixels.
/// </summary>
MUI_InputText Field(string fieldName, GameObject parent, float x, float y) {
	GameObject field = Make(fieldName, parent, x, y, 4f, 0.5f);
	// Placed 200 pixels, or 2 units, left of centre, which is the left edge of the 4-unit field.
	// Setting the parent keeps that world position.
	GameObject text = Make(fieldName + " text", field, x - 200f, y, 0f, 0f);
	text.transform.localScale = new Vector3(CharWidth, CharWidth, 1f);
	text.AddComponent<Renderer>();
	text.AddComponent<MUI_setup_TextArea>().W = 4f;
	MUI_InputText input = field.AddComponent<MUI_InputText>();
	input.textMesh = text.AddComponent<TextMesh>();
	return input;
}

/// <summary>
/// Runs one input line and returns what the frames printed and the state after them.
/// </summary>
public string Run(string line) {
	string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// The rest of the line after the command word, with the two-character sequences \b and \n
	// turned into backspace and newline.
	string text = line.Trim().Substring(words[0].Length).Trim().Replace("\\b", "\b").Replace("\\n", "\n");
	int frames = 1;
	switch (words[0]) {
	case "down":
	case "move":
	case "up":
		Engine.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f);
		// Both down and move hold the button, so Input reports a press only on the frame where the
		// button changes from released.
		Engine.mouseButton = words[0] != "up";
		break;
	case "wheel":
		Engine.wheel = Number(words[1]);
		break;
	case "touch":
		// The count includes the command word, so "touch 10 20 began" (4 words) gives 1 touch and
		// 7 words give 2.
		Engine.touches = new Touch[words.Length / 3];
		for (int i = 0; i < Engine.touches.Length; i++) {
			Engine.touches[i].position = new Vector2(Number(words[3 * i + 1]), Number(words[3 * i + 2]));
			Engine.touches[i].phase = Enum.Parse<TouchPhase>(words[3 * i + 3], true);
		}
		break;
	case "type":
		Engine.typed = text;
		break;
	case "key":
	case "hold":
		Engine.keys.Add(Enum.Parse<KeyCode>(words[1], true));
		// A key lasts one frame; hold repeats it, and 0.5 seconds gives 0.5/(1/32) = 16 frames.
		frames = words[0] == "hold" ? Frames(words[2]) : 1;
		break;
	case "wait":
		frames = Frames(words[1]);
		break;
	case "screen":
		Screen.width = (int)Number(words[1]);
		Screen.height = (int)Number(words[2]);
		break;
	case "show":
		objects.Find(o => o.name == words[1]).SetActive(words[2] == "on");
		break;
	case "phone":
		TouchScreenKeyboard.isSupported = words[1] == "on";
		break;
	case "kbd":
		if (Engine.keyboard == null) {
			// Returns without running a frame, so nothing else changes.
			return "no phone keyboard was opened\n";
		}
		if (text == "done" || text == "cancel") {
			Engine.FinishKeyboard(text == "done" ? TouchScreenKeyboard.Status.Done : TouchScreenKeyboard.Status.Canceled);
		} else {
			Engine.keyboard.text = text;
		}
		break;
	case "screenkey":
		foreach (char c in text) {
			keyboard.input.AddScreenKeyboardInput(c);
		}
		break;
	default:
		return "unknown line: " + line + "\n";
	}
	for (int i = 0; i < frames; i++) {
		Engine.Frame();
	}
	// Releasing the keys lets the next key command register as a new press against
	// Engine.lastKeys.
	Engine.keys.Clear();
	return State();
}

/// <summary>
/// The state line, the phone keyboard while it is open, and a line per active field with the
/// cursor's place in the shown text.
/// </summary>
string State() {
	GameObject hit = MUI_Input.hitObject;
	output.Append("pressed=" + (MUI_Input.MUIObject ? MUI_Input.MUIObject.name : "-"));
	output.Append(" drag=" + MUI_Input.drag + " vDrag=" + Number(MUI_Input.vDrag.x) + "," + Number(MUI_Input.vDrag.y));
	output.Append(" zoom=" + MUI_Input.zoom + " zoomVal=" + Number(MUI_Input.zoomVal));
	output.Append(" hit=" + (hit ? hit.name + "@" + Number(MUI_Input.hitPoint.x) + "," + Number(MUI_Input.hitPoint.y) + "," + Number(MUI_Input.hitPoint.z) : "-"));
	output.AppendLine(" slider=" + Number(slider.value) + " screen=" + MUI_Screen.width + "x" + MUI_Screen.height);
	if (Engine.keyboard != null && Engine.keyboard.active) {
		output.AppendLine("phone keyboard: \"" + Engine.keyboard.text + "\" placeholder \"" + Engine.keyboardPlaceholder + "\"" + (Engine.keyboardSecure ? " secure" : ""));
	}
	foreach (MUI_InputText field in new MUI_InputText[] { name, password, phone, keyboard.input }) {
		if (field.gameObject.activeInHierarchy) {
			output.Append(field.gameObject.name + ": \"" + Escape(field.text) + "\" shows \"" + Escape(field.textMesh.text) + "\"");
			foreach (Transform child in field.transform) {
				if (child.gameObject.name == "Cursor") {
					float offset = child.position.x - field.textMesh.transform.position.x;
					// Converts the cursor's world offset from the text start into characters; an
					// offset of 0.6 gives 2.4+0.5 = 2.9, which rounds to 3.
					output.Append(" cursor " + Math.Round(offset / CharWidth + 0.5f) + (child.gameObject.activeSelf ? " on" : " off"));
				}
			}
			output.AppendLine();
		}
	}
	string result = output.ToString();
	// Emptied here so the next command prints only its own frames.
	output.Clear();
	return result;
}

static string Escape(string text) {
	return text.Replace("\n", "\\n");
}

static float Number(string word) {
	return float.Parse(word, CultureInfo.InvariantCulture);
}

static string Number(float value) {
	// At most three decimals in invariant culture, so 1.23456 prints as 1.235 and 0.5 as 0.5.
	return value.ToString("0.###", CultureInfo.InvariantCulture);
}

static int Frames(string seconds) {
	// Seconds rounded to whole frames; 0.1 / (1/32) = 3.2 gives 3.
	return (int)Math.Round(Number(seconds) / Engine.step);
}

}

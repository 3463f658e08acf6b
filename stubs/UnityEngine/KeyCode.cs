// Stand-in for the Unity engine (not the engine itself): the keys that MUI names.
namespace UnityEngine {

public enum KeyCode {
	Escape,
	Return,
	Tab,
	Delete,
	Home,
	End,
	UpArrow,
	DownArrow,
	LeftArrow,
	RightArrow
}

}

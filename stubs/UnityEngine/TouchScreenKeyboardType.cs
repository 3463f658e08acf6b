// Stand-in for the Unity engine (not the engine itself): the kind of a phone keyboard.
namespace UnityEngine {

public enum TouchScreenKeyboardType {
	Default,
	EmailAddress
}

}

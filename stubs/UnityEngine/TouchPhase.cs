// Stand-in for the Unity engine (not the engine itself): the phase of a touch.
namespace UnityEngine {

public enum TouchPhase {
	Began,
	Moved,
	Stationary,
	Ended
}

}

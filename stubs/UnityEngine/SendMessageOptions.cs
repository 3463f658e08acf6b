// Stand-in for the Unity engine (not the engine itself): options of SendMessage.
namespace UnityEngine {

public enum SendMessageOptions {
	RequireReceiver,
	DontRequireReceiver
}

}

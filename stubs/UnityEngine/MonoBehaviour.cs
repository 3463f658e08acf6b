// Stand-in for the Unity engine (not the engine itself): base of scripts.
using System.Collections;

namespace UnityEngine {

public class MonoBehaviour : Behaviour {

/// <summary>
/// Runs the routine to its first yield at once; Engine.Frame resumes it.
/// </summary>
public void StartCoroutine(IEnumerator routine) {
	Engine.Resume(this, routine);
}

}

}

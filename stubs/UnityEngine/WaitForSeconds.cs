// Stand-in for the Unity engine (not the engine itself): a coroutine's yield that resumes it after some seconds.
namespace UnityEngine {

public class WaitForSeconds {

internal float seconds;

public WaitForSeconds(float seconds) {
	this.seconds = seconds;
}

}

}

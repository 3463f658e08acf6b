// Stand-in for the Unity engine (not the engine itself): a component that can be enabled; the engine tracks its lifecycle.
namespace UnityEngine {

public class Behaviour : Component {

protected bool enabledValue = true;
internal bool awoken;
internal bool notifiedEnabled;
internal bool started;

public bool enabled {
	get { return enabledValue; }
	set {
		enabledValue = value;
		Engine.Refresh();
	}
}

}

}

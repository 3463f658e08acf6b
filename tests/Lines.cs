using Xunit;

// MUI_Input and the engine stand-in keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Lines {

/// <summary>
/// Runs the example's input lines and returns what the last one printed.
/// </summary>
public static string Play(this Host host, params string[] lines) {
	string last = "";
	foreach (string line in lines) {
		last = host.Run(line);
	}
	return last;
}

}

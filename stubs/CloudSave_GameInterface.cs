// Stand-in for the game's interface (not the game's own): there are no languages here, so a text
// is returned unchanged.
public class CloudSave_GameInterface {

/// <summary>
/// Null until the game makes one.
/// </summary>
public static CloudSave_GameInterface instance;

public string TranslateText(string text) {
	return text;
}

}

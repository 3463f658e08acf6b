/*
 * These tests check text fields edited through typing, arrow and editing keys, clicks, Tab and the
 * text API. Each printed line gives the field's text, what it shows, and while it is being edited,
 * the cursor position and whether the cursor is drawn.
 */
using Xunit;

public class InputTextTests {

[Fact]
public void KeysEditAtTheCursor() {
	Host host = new Host();
	// Clicking at 400,500 opens the empty name field with the cursor drawn at 0.
	Assert.Contains("name: \"\" shows \"\" cursor 0 on", host.Play("down 400 500", "up 400 500"));
	// "\b" works as backspace and removes the last character.
	Assert.Contains("name: \"hello worl\" shows \"hello worl\" cursor 10", host.Play("type hello world", "type \\b"));
	Assert.Contains("cursor 9", host.Run("key LeftArrow"));
	Assert.Contains("cursor 10", host.Run("key RightArrow"));
	// Holding LeftArrow for a second repeats the key, taking the cursor from 10 to 3.
	Assert.Contains("cursor 3", host.Run("hold LeftArrow 1"));
	// UpArrow jumps to the start of the text and DownArrow to the end.
	Assert.Contains("cursor 0", host.Run("key UpArrow"));
	Assert.Contains("cursor 10", host.Run("key DownArrow"));
	Assert.Contains("cursor 0", host.Run("key Home"));
	// Delete removes the character after the cursor.
	Assert.Contains("name: \"ello worl\"", host.Run("key Delete"));
	Assert.Contains("cursor 9", host.Run("key End"));
	// "\n" ends editing: the X after it is not inserted, and the line ends with no cursor part.
	Assert.Contains("name: \"ello worl\" shows \"ello worl\"\n", host.Play("type \\nX", "wait 0.1"));
}

[Fact]
public void ClickMovesTheCursorBlinksAndElsewhereCloses() {
	Host host = new Host();
	// The cursor is held visible for the first 0.3 s, as after an arrow key.
	host.Play("wait 1", "down 400 500", "up 400 500", "type hello");
	Assert.Contains("cursor 4 on", host.Play("down 290 500", "up 290 500"));
	// The cursor is hidden 0.8 s later and drawn again 0.6 s after that.
	Assert.Contains("cursor 4 off", host.Run("wait 0.8"));
	Assert.Contains("cursor 4 on", host.Run("wait 0.6"));
	// Pressing elsewhere closes the field, so the cursor part is gone.
	Assert.Contains("name: \"hello\" shows \"hello\"\n", host.Run("down 650 100"));
}

[Fact]
public void LongTextScrollsAndIsClipped() {
	Host host = new Host();
	string typed = host.Play("down 400 500", "up 400 500", "type abcdefghij0123456789");
	// Only 16 of the 20 characters fit; the view keeps the cursor at its right edge.
	Assert.Contains("shows \"efghij0123456789\" cursor 16", typed);
	// Home scrolls the view back to the first 16 characters.
	Assert.Contains("shows \"abcdefghij012345\" cursor 0", host.Run("key Home"));
}

[Fact]
public void PasswordShowsOneStarACharacter() {
	Host host = new Host();
	Assert.Contains("password: \"secret\" shows \"******\"", host.Play("down 400 400", "up 400 400", "type secret"));
}

[Fact]
public void TabMovesToTheNextActiveFieldAndWraps() {
	Host host = new Host();
	Assert.Contains("password: \"\" shows \"\" cursor", host.Play("down 400 500", "up 400 500", "key Tab", "wait 0.2"));
	// Tab from the field at 400,300 wraps round to name.
	Assert.Contains("name: \"\" shows \"\" cursor", host.Play("down 400 300", "up 400 300", "key Tab", "wait 0.2"));
	// With password hidden, Tab from name skips it to reach phone.
	Assert.Contains("phone: \"\" shows \"\" cursor", host.Play("show password off", "key Tab", "wait 0.2"));
}

[Fact]
public void TextApiSetsShowsAndActivates() {
	Host host = new Host();
	host.name.text = "early";
	// Text set before the field is activated shows on the next run.
	Assert.Contains("name: \"early\" shows \"early\"", host.Run("wait 0.1"));
	host.name.SetKeyboardInputActive(true);
	host.name.SetText("hello", 2);
	// SetText puts the cursor at 2, so X goes in after "he".
	Assert.Contains("name: \"heXllo\" shows \"heXllo\" cursor 3", host.Run("type X"));
	host.name.SetKeyboardInputActive(false);
	// Once deactivated, the field ignores typing.
	Assert.Contains("name: \"heXllo\" shows \"heXllo\"\n", host.Run("type Y"));
}

}

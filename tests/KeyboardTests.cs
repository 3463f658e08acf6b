/*
 * With "phone on", opening a field either reports a system keyboard with its text, placeholder and
 * secure flag, or opens an in-game screen keyboard printed as "input:".
 */
using UnityEngine;
using Xunit;

public class KeyboardTests {

[Fact]
public void PhoneKeyboardAppliesDoneAndCancelKeeps() {
	Host host = new Host();
	Assert.Contains("phone keyboard: \"\" placeholder \"Your name\"", host.Play("phone on", "down 400 500", "up 400 500"));
	// Done applies the keyboard text; each keyboard command follows a 0.4 s wait.
	Assert.Contains("name: \"Bob\"", host.Play("wait 0.4", "kbd Bob", "kbd done"));
	// Cancel keeps the text already applied.
	Assert.Contains("name: \"Bob\"", host.Play("down 400 500", "up 400 500", "wait 0.4", "kbd Alice", "kbd cancel"));
}

[Fact]
public void HiddenPhoneKeyboardIsFollowedLiveAndCancelRestores() {
	Host host = new Host();
	host.password.text = "old";
	Assert.Contains("placeholder \"\" secure", host.Play("phone on", "down 400 400", "up 400 400"));
	// For the password the field follows the keyboard text live.
	Assert.Contains("password: \"new\" shows \"***\"", host.Play("wait 0.4", "kbd new"));
	// Cancel restores the text from before the keyboard opened.
	Assert.Contains("password: \"old\"", host.Run("kbd cancel"));
}

[Fact]
public void ScreenKeyboardEditsAndHandsTextToTheField() {
	Host host = new Host();
	host.phone.text = "07";
	Assert.Contains("input: \"07\" shows \"07\" cursor 2", host.Play("phone on", "down 400 300", "up 400 300"));
	// "\b" removes the 2, while "\n" is kept as a character.
	Assert.Contains("input: \"0713\\n\"", host.Run("screenkey 12\\b3\\n"));
	// Touching the panel does not change the screen keyboard's text.
	Assert.Contains("input: \"0713\\n\"", host.Play("down 650 100", "up 650 100"));
	host.keyboard.input.SetAllowInputInScreenKeyboard();
	// After SetAllowInputInScreenKeyboard, typed keys reach the screen keyboard.
	Assert.Contains("input: \"0713\\nx\"", host.Run("type x"));
	string entered = host.Run("key Return");
	// Return hands the text to the phone field and closes the screen keyboard.
	Assert.Contains("phone: \"0713\\nx\"", entered);
	Assert.DoesNotContain("input:", entered);
}

}

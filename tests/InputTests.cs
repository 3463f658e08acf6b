/*
 * Each test builds a Host, feeds it text commands (mouse down, up and move, touch phases, wheel,
 * screen size, show toggles) and checks the trace it prints: object events such as "panel: Down"
 * and MUI_Input state such as pressed, drag, slider, zoom and the world hit. Some tests change
 * MUI_Input's static settings (blockZoom, layers, camera) partway through.
 */
using UnityEngine;
using Xunit;

public class InputTests {

[Fact]
public void ScreenKeepsLandscapeWidthInPortrait() {
	Host host = new Host();
	// After the portrait 600x800 screen the report still reads 800x600, so width stays the larger
	// side.
	Assert.Contains("screen=800x600", host.Play("screen 800 600", "screen 600 800"));
}

[Fact]
public void TapSendsDownUpAndClickOnlyWhenReleasedOverTheObject() {
	Host host = new Host();
	string press = host.Run("down 650 100");
	Assert.Contains("panel: Down", press);
	Assert.Contains("pressed=panel", press);
	// StartsWith pins the order: Up, then Click, then pressed cleared.
	Assert.StartsWith("panel: Up\npanel: Click\npressed=-", host.Run("up 650 100"));
	host.Run("down 650 100");
	// Releasing at 300,550, off the panel, still sends Up but no Click.
	string away = host.Run("up 300 550");
	Assert.Contains("panel: Up", away);
	Assert.DoesNotContain("Click", away);
}

[Fact]
public void TapSkipsButtonIgnoresRadarAndSecondFingerReleases() {
	Host host = new Host();
	// Pressing at 150,100 leaves nothing pressed.
	Assert.StartsWith("pressed=-", host.Run("down 150 100"));
	Assert.StartsWith("pressed=-", host.Run("up 150 100"));
	// The press and release at 700,300 press nothing either.
	Assert.StartsWith("pressed=-", host.Play("down 700 300", "up 700 300"));
	Assert.StartsWith("panel: Down", host.Run("touch 650 100 began"));
	// A second finger beginning at 50,550 while the first rests releases the panel with Up and no
	// Click.
	Assert.StartsWith("panel: Up\npressed=-", host.Run("touch 650 100 stationary 50 550 began"));
}

[Fact]
public void SliderFollowsPointerClamped() {
	Host host = new Host();
	Assert.Contains("slider=0.375", host.Play("down 300 200", "move 350 200"));
	// Past either end the slider value is clamped to 1 or 0.
	Assert.Contains("slider=1", host.Run("move 650 100"));
	Assert.Contains("slider=0", host.Run("move 150 100"));
}

[Fact]
public void MouseDragNeedsTresholdWhileScrollIsActive() {
	Host host = new Host();
	// With the scroll shown, a 20 px move does not start a drag.
	Assert.Contains("drag=False", host.Play("down 650 100", "move 670 100"));
	// A 40 px move does; its first frame reports a zero drag delta.
	Assert.Contains("drag=True vDrag=0,0", host.Run("move 690 100"));
	// The next move reports the pointer delta, 10,10.
	Assert.Contains("drag=True vDrag=10,10", host.Run("move 700 110"));
	Assert.Contains("drag=False", host.Play("up 700 110", "show scroll off", "down 650 100"));
	// With the scroll hidden, a 1 px move already starts a drag.
	Assert.Contains("drag=True", host.Run("move 651 100"));
}

[Fact]
public void FingerDragReleasesScrollChildAndSecondFingerEndsIt() {
	Host host = new Host();
	Assert.StartsWith("item: Down", host.Run("touch 400 100 began"));
	Assert.Contains("drag=False", host.Run("touch 420 100 moved"));
	// Moving 40 px releases the scroll item with Up and no Click, and the drag begins.
	Assert.StartsWith("item: Up\npressed=- drag=True", host.Run("touch 440 100 moved"));
	Assert.Contains("vDrag=5,0", host.Run("touch 445 100 moved"));
	Assert.Contains("drag=False", host.Run("touch 445 100 stationary 50 550 began"));
	// The item receives nothing more once released.
	Assert.DoesNotContain("item", host.Run("touch 445 100 ended"));
}

[Fact]
public void ZoomFromWheelAndPinchUnlessBlocked() {
	Host host = new Host();
	Assert.Contains("zoom=True zoomVal=0.5", host.Run("wheel 0.2"));
	// A wheel step of 0.02 gives no zoom, while 0.2 does.
	Assert.Contains("zoom=False", host.Run("wheel 0.02"));
	Assert.Contains("zoom=True zoomVal=3.333", host.Play("touch 300 550 began 500 550 began", "touch 280 550 moved 520 550 moved"));
	MUI_Input.blockZoom = 1;
	Assert.Contains("zoom=False", host.Run("wheel 0.2"));
	// Only the first wheel event after blockZoom is set gets no zoom; the next one zooms again.
	Assert.Contains("zoom=True", host.Run("wheel 0.2"));
}

[Fact]
public void WorldPickFollowsLayersAndCamera() {
	Host host = new Host();
	Assert.Contains("hit=cube@-3,0,0.5", host.Run("down 100 300"));
	host.Run("up 100 300");
	// Removing the World layer makes the same point miss.
	MUI_Input.RemoveLayer("World");
	Assert.Contains("hit=-", host.Play("down 100 300", "up 100 300"));
	MUI_Input.AddLayer("World");
	// With the default camera, 400,580 hits nothing.
	Assert.Contains("hit=-", host.Run("down 400 580"));
	host.Run("up 400 580");
	GameObject other = new GameObject("other camera");
	other.transform.position = new Vector3(-3f, -2.8f, -10f);
	Camera camera = other.AddComponent<Camera>();
	camera.orthographicSize = 3f;
	MUI_Input.SetCamera(camera);
	// This camera, centred near the cube with orthographic size 3, maps the same screen point onto
	// it.
	Assert.Contains("hit=cube", host.Run("down 400 580"));
	host.Run("up 400 580");
	MUI_Input.ClearLayerMask();
	// After ClearLayerMask the pick misses again.
	Assert.Contains("hit=-", host.Run("down 400 580"));
}

}

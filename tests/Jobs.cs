/*
 * Drives TouchControl and tankHead through the example Scene and checks the static fields each
 * Step leaves behind, or the head direction at the end of the text it returns. Most tests begin
 * with Started, whose first frame lets UI_ move every button into place; until then all button
 * rects sit at the screen's origin. Touch coordinates are pixels on the stub's 800 by 480 screen,
 * so each button's rect follows from its fractions and size in Scene.
 */
using Xunit;

/// <summary>
/// One test a job of TouchControl and tankHead through the example's scene, then the rules they rest on.
/// The scripts' state is static, so all tests stay in this one class and never run side by side.
/// </summary>
public class Jobs {

	static Scene Started (int? controller)
	{
		var scene = new Scene(controller);
		scene.Step("wait 0.02");
		return scene;
	}

	[Theory]
	[InlineData(null, 0f, 0)]
	[InlineData(1, 0f, 0)]
	[InlineData(2, -1f, 0)]
	[InlineData(3, 0f, 1)]
	public void ControllerSettingPicksTheLayout (int? controller, float steerangle, int handbrake_value)
	{
		// 60 50 lies inside both the left button (32 to 128 by 19.2 to 115.2) and the joystick (40
		// to 200 by 24 to 184), so the layout decides which of them the touch drives.
		Started(controller).Step("began 60 50");
		Assert.Equal((steerangle, handbrake_value), (TouchControl.steerangle, TouchControl.handbrake_value));
	}

	[Fact]
	public void CarMovesOnceThreeSecondsHavePassed ()
	{
		// Built without Started so the clock starts at zero: 2.9 s is 145 frames of 0.02 s, and
		// the next 0.2 s adds 10 more, passing 3 s.
		var scene = new Scene(1);
		scene.Step("wait 2.9");
		Assert.Equal(0, TouchControl.moveCar);
		scene.Step("wait 0.2");
		Assert.Equal(1, TouchControl.moveCar);
	}

	[Fact]
	public void AccelerateBrakeAndReverseButtons ()
	{
		var scene = Started(1);
		// Acc covers 680 to 776 by 144 to 240; brake covers 560 to 656 by 72 to 168, so 500 100
		// misses it and 600 100 hits it; gear covers 680 to 776 by 24 to 120, which holds 720 60.
		scene.Step("began 700 200");
		Assert.Equal(1, TouchControl.moveCar);
		scene.Step("began 500 100");
		Assert.Equal(0, TouchControl.handbrake_value);
		scene.Step("began 600 100");
		Assert.Equal((0, true, 1), (TouchControl.moveCar, TouchControl.handbrake, TouchControl.handbrake_value));
		scene.Step("began 720 60");
		Assert.Equal(-1, TouchControl.moveCar);
	}

	[Fact]
	public void LeftAndRightButtonsSteer ()
	{
		var scene = Started(2);
		scene.Step("began 60 50");
		Assert.Equal(-1, TouchControl.steerangle);
		scene.Step("began 180 50");
		Assert.Equal(1, TouchControl.steerangle);
	}

	[Fact]
	public void JoystickSteersByTheFingersOffset ()
	{
		var scene = Started(1);
		scene.Step("stationary 150 60");
		scene.Step("stationary 150 60");
		// 0.375 = (150 - 40 - 160 / 2) / (160 / 2) on the joystick's rect; the wait then runs 2
		// frames with no touch, which brings steering back to 0.
		Assert.Equal(0.375f, TouchControl.steerangle);
		scene.Step("wait 0.04");
		Assert.Equal(0, TouchControl.steerangle);
	}

	[Fact]
	public void TiltSteersByTwiceTheAccelerometer ()
	{
		Started(3).Step("tilt 0.25");
		// 0.5 is twice the 0.25 given as the accelerometer's x.
		Assert.Equal(0.5f, TouchControl.steerangle);
	}

	[Fact]
	public void LiftedFingerClearsTheControls ()
	{
		var scene = Started(2);
		scene.Step("began 600 100; began 720 60; began 180 50");
		scene.Step("ended 180 50");
		Assert.Equal((0, false, 0, false, 0f), (TouchControl.moveCar, TouchControl.handbrake, TouchControl.handbrake_value, TouchControl.controle_active, TouchControl.steerangle));
		scene = Started(3);
		scene.Step("tilt 0.25");
		scene.Step("began 700 150");
		scene.Step("canceled 700 150");
		Assert.Equal((0, false, 0.5f), (TouchControl.moveCar, TouchControl.controle_active, TouchControl.steerangle));
	}

	[Fact]
	public void DragOutsideTheControlsTurnsTheHiddenHead ()
	{
		var scene = Started(1);
		Assert.False(scene.head.gameObject.renderer.enabled);
		scene.Step("began 400 300");
		// 400 300 lies above every button's rect, so the drag reaches the head rather than a
		// control.
		Assert.EndsWith("head=(0.77, 0.00, 0.64)", scene.Step("moved 400 300 10 0"));
		Assert.EndsWith("head=(0.13, -0.98, 0.11)", scene.Step("moved 400 300 0 -50"));
	}

	[Fact]
	public void HeadHoldsStillWhileADrivingControlIsHeld ()
	{
		var scene = Started(1);
		scene.Step("began 700 200");
		Assert.EndsWith("head=(0.00, 0.00, 1.00)", scene.Step("stationary 700 200; moved 400 300 10 0"));
	}

	[Fact]
	public void HorizontalDragFlipsWhenTheHeadsUpPointsAwayFromTheTargets ()
	{
		var scene = Started(1);
		// A roll of 180 degrees turns the target's up to (0, -1, 0).
		scene.target.localRotation = UnityEngine.Quaternion.Euler(0, 0, 180);
		Assert.EndsWith("head=(-0.77, 0.00, 0.64)", scene.Step("moved 400 300 10 0"));
	}

	[Fact]
	public void ClampAngleWrapsOneTurnThenClamps ()
	{
		// 400 wraps to 40 and -370 to -10, both in range; -700 wraps only once, to -340, which the
		// clamp raises to -20.
		Assert.Equal(40, tankHead.ClampAngle(400, -20, 80));
		Assert.Equal(-10, tankHead.ClampAngle(-370, -20, 80));
		Assert.Equal(-20, tankHead.ClampAngle(-700, -20, 80));
	}
}

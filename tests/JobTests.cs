using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one scene for the whole process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Receives a ControllerGUIButton's messages.</summary>
public class Recorder : MonoBehaviour
{
	/// <summary>
	/// The messages in the order received, one entry per message, so a repeated phase shows up
	/// twice.
	/// </summary>
	public List<string> got = new List<string>();
	public void Down() => got.Add("down");
	public void Held() => got.Add("held");
	public void UpInside() => got.Add("up inside");
	public void UpOutside() => got.Add("up outside");
}

public class JobTests
{
	readonly Scene scene = new Scene();
	static void Frame(params Touch[] touches) => Scene.Frame(touches);
	static Touch On(Component gui, TouchPhase phase, int finger = 0, float dx = 0, float dy = 0) => Scene.On(gui, phase, finger, dx, dy);

	/// <summary>
	/// Passes when the two vectors are less than 0.001 apart in distance, which absorbs float error
	/// from the rotations.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3F, $"expected {expected}, got {actual}");

	static string Errors(Action act)
	{
		var console = Console.Error;
		var errors = new StringWriter();
		Console.SetError(errors);
		try { act(); }
		finally { Console.SetError(console); }
		return errors.ToString();
	}

	[Fact]
	public void ButtonSendsItsPhasesAndShowsImageOverWhileHeld()
	{
		var recorder = new GameObject("Recorder").AddComponent<Recorder>();
		var button = Scene.Button("R", 0.5F, 0.5F, recorder, "Down", "Held", "UpInside", "UpOutside");
		// The first frame runs Start, so the texture read next is the plain one the button keeps
		// between presses.
		Frame();
		var normal = button.guiTexture.texture;
		Frame(On(button, TouchPhase.Began));
		Assert.Same(button.imageOver, button.guiTexture.texture);
		Frame(On(button, TouchPhase.Stationary));
		Frame(On(button, TouchPhase.Ended));
		Assert.Same(normal, button.guiTexture.texture);
		Frame(On(button, TouchPhase.Began));
		// 200 px right lies far outside the button's half width of 0.1 * 1024 / 2 = 51.2 px, so
		// sliding off ends the press as up outside with no held.
		Frame(On(button, TouchPhase.Moved, 0, 200));
		Frame(On(button, TouchPhase.Began));
		Frame(On(button, TouchPhase.Ended, 0, 200));
		Assert.Same(normal, button.guiTexture.texture);
		Assert.Equal(new[] { "down", "held", "up inside", "down", "up outside", "down", "up outside" }, recorder.got);
	}

	[Fact]
	public void OnlyTheFingerThatTookTheButtonDrivesItAndEmptyNamesSendNothing()
	{
		var recorder = new GameObject("Recorder").AddComponent<Recorder>();
		// The held name is empty, so finger 0's held frames send nothing and log no error.
		var button = Scene.Button("R", 0.5F, 0.5F, recorder, "Down", "", "UpInside", "UpOutside");
		string errors = Errors(() =>
		{
			Frame(On(button, TouchPhase.Began, 0));
			// Finger 1 begins on the button while finger 0 owns it, so it gets no down; its Ended
			// gives no up.
			Frame(On(button, TouchPhase.Stationary, 0), On(button, TouchPhase.Began, 1));
			Frame(On(button, TouchPhase.Stationary, 0), On(button, TouchPhase.Ended, 1));
		});
		Assert.Equal(new[] { "down" }, recorder.got);
		Assert.Equal("", errors);
	}

	[Fact]
	public void ButtonAJumpsThreeUnitsOnlyFromTheGround()
	{
		Scene.Press(scene.buttonA, 0);
		Assert.Equal(3, scene.character.transform.position.y);
		Scene.Press(scene.buttonA, 0);
		Assert.Equal(3, scene.character.transform.position.y);
	}

	[Fact]
	public void ButtonBShowsTheTopViewThenCamera1Again()
	{
		Scene.Press(scene.buttonB, 0);
		Assert.False(scene.camera1.gameObject.active);
		Assert.Same(scene.camera2, Camera.main);
		Scene.Press(scene.buttonB, 0);
		Assert.True(scene.camera1.gameObject.active);
		Assert.False(scene.camera2.gameObject.active);
	}

	[Fact]
	public void ButtonCHeldStepsBackAlongTheCharactersForward()
	{
		// After a quarter turn the forward is +x, so stepping back moves toward -x.
		scene.character.transform.Rotate(0, 90, 0);
		Scene.Press(scene.buttonC, 5);
		Near(new Vector3(-0.05F, 0, 0), scene.character.transform.position);
	}

	[Fact]
	public void ButtonDMakesABallThatGrowsAboveTheHeadAndIsThrownForward()
	{
		scene.character.transform.Rotate(0, 90, 0);
		Frame(On(scene.buttonD, TouchPhase.Began));
		var ball = GameObject.Find("Sphere");
		// The ball starts 0.5 ahead along the forward and 1.9 up, at scale 0.1, and floats without
		// gravity while D is held.
		Near(new Vector3(0.5F, 1.9F, 0), ball.transform.position);
		Near(new Vector3(0.1F, 0.1F, 0.1F), ball.transform.localScale);
		Assert.False(ball.rigidbody.useGravity);
		Frame(On(scene.buttonD, TouchPhase.Stationary));
		Near(new Vector3(0.5F, 2.8F, 0), ball.transform.position);
		// At 0.2 s the target is 0.1 + 0.5 * PingPong(0.2, 0.5) = 0.2, and the ball moves 10% of the way.
		Assert.Equal(0.11F, ball.transform.localScale.x, 4);
		Frame(On(scene.buttonD, TouchPhase.Ended));
		Near(new Vector3(15, 0, 0), ball.rigidbody.velocity);
	}

	[Fact]
	public void MovingPlaysRunAtItsSpeedAndStandingPlaysIdle()
	{
		Frame(On(scene.buttonC, TouchPhase.Began));
		Frame(On(scene.buttonC, TouchPhase.Stationary));
		Frame(On(scene.buttonC, TouchPhase.Stationary));
		Assert.True(scene.animation.IsPlaying("run"));
		// 0.01 a frame of 0.1 s is a speed of 0.1: Lerp(0.25, 1, 0.1 / 6).
		Assert.Equal(0.2625F, scene.animation["run"].speed, 4);
		Frame(On(scene.buttonC, TouchPhase.Ended));
		Frame();
		Assert.True(scene.animation.IsPlaying("idle"));
	}

	[Fact]
	public void AttackAndDefenceHeldStandingKeepIdleAwayAndEndGameStopsTheAnimation()
	{
		// Attack's down plays LOSE and defence's plays WIN; a run set during a standing hold must
		// survive the held frame.
		foreach (var (button, clip) in new[] { (scene.attack, "LOSE"), (scene.defence, "WIN") })
		{
			Frame(On(button, TouchPhase.Began));
			Assert.True(scene.animation.IsPlaying(clip));
			scene.animation.CrossFade("run");
			Frame(On(button, TouchPhase.Stationary));
			Assert.True(scene.animation.IsPlaying("run"));
			Frame(On(button, TouchPhase.Ended));
			Frame();
			Assert.True(scene.animation.IsPlaying("idle"));
		}
		scene.animationController.SendMessage("OnEndGame");
		// After OnEndGame, moving with C leaves idle playing instead of switching to run.
		Scene.Press(scene.buttonC, 2);
		Assert.True(scene.animation.IsPlaying("idle"));
	}

	[Fact]
	public void JoystickHeldPastItsThresholdTurnsThePivot()
	{
		// The Began frame is at 0.1 s and the first Stationary at 0.2 s, so only 0.1 s has been
		// held and the pivot has not turned yet.
		Frame(On(scene.joystick, TouchPhase.Began, 0, 60));
		Frame(On(scene.joystick, TouchPhase.Stationary, 0, 60));
		Assert.Equal(0, scene.orbit.transform.rotation.eulerAngles.y);
		Frame(On(scene.joystick, TouchPhase.Stationary, 0, 60));
		Frame(On(scene.joystick, TouchPhase.Stationary, 0, 60));
		Assert.InRange(scene.orbit.transform.rotation.eulerAngles.y, 39, 80);
	}

	[Fact]
	public void ArrowsTurnThePivotButNotUnderTwoTouchesAndAPausedGameIgnoresTheJoystick()
	{
		// One frame of right arrow turns the pivot to 39.6 degrees; the two touches next are far
		// above every GUI element, so only their count matters.
		Engine.PlayFrame(Scene.DeltaTime, new Touch[0], KeyCode.RightArrow);
		Assert.Equal(39.6F, scene.orbit.transform.rotation.eulerAngles.y, 3);
		var twoTouches = new[] { new Touch(0, new Vector2(512, 700), TouchPhase.Began), new Touch(1, new Vector2(400, 700), TouchPhase.Began) };
		Engine.PlayFrame(Scene.DeltaTime, twoTouches, KeyCode.RightArrow);
		Assert.Equal(39.6F, scene.orbit.transform.rotation.eulerAngles.y, 3);
		GameGUI.gamePaused = true;
		Frame(On(scene.joystick, TouchPhase.Began, 0, 60));
		for (int i = 0; i < 4; i++) Frame(On(scene.joystick, TouchPhase.Stationary, 0, 60));
		Assert.Equal(39.6F, scene.orbit.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void ResetCameraGivesBackTheKeptFieldOfViewAndTheGivenRotation()
	{
		// Set before the first frame, so GameGUI's Start keeps 45 as the original, and the later
		// 30 is what ResetCamera undoes.
		scene.camera1.fov = 45;
		Frame();
		scene.camera1.fov = 30;
		scene.orbit.transform.Rotate(20, 50, 0);
		scene.orbit.ResetCamera(new Vector3(0, 0, 0));
		Assert.Equal(45, scene.camera1.fov);
		Quaternion rotation = scene.orbit.transform.rotation;
		// Only the vector part is checked, so the result does not hang on the sign of w.
		Near(new Vector3(0, 0, 0), new Vector3(rotation.x, rotation.y, rotation.z));
		scene.orbit.ResetCamera(new Vector3(20, 50, 10));
		Near(new Vector3(20, 50, 10), scene.orbit.transform.rotation.eulerAngles);
	}

	[Fact]
	public void FollowKeepsItsStartOffsetAndTheJoystickTurnsIt()
	{
		scene.character.transform.position = new Vector3(1, 0, 2);
		Frame(On(scene.joystick, TouchPhase.Began, 0, 0, 60));
		// The start offset is camera (0, 2, -5) minus character (0, 0, 0); moving the character to
		// (1, 0, 2) puts the camera at (1, 2, -3).
		Near(new Vector3(1, 2, -3), scene.camera1.transform.position);
		Assert.InRange(scene.camera1.transform.rotation.eulerAngles.x, 0.01F, 1);
	}

	[Fact]
	public void FollowLimitsItsAnglesForcesRollToZeroAndCanFaceForward()
	{
		// Angles above 180 count as negative: 90 clamps to 60, 200 (-160) clamps to -60 = 300, and
		// 30 and 300 (-60) stay.
		Assert.Equal(new[] { 60F, 300F, 30F, 300F }, Array.ConvertAll(new[] { 90F, 200F, 30F, 300F }, a => scene.follow.limitAngle(a, 60)));
		scene.camera1.transform.Rotate(0, 90, 30);
		Frame();
		// The yaw of 90 is limited to 60, and the roll of 30 goes to 0.
		Near(new Vector3(0, 60, 0), scene.camera1.transform.rotation.eulerAngles);
		scene.follow.faceForward = true;
		scene.character.transform.Rotate(0, 120, 0);
		Frame();
		// With faceForward the camera takes the character's yaw of 120, past the 60 limit.
		Near(new Vector3(0, 120, 0), scene.camera1.transform.rotation.eulerAngles);
	}

	[Fact]
	public void TopViewKeepsItsOffsetAndCanFaceForward()
	{
		scene.camera2.gameObject.active = true;
		scene.topFollow.faceForward = true;
		scene.character.transform.position = new Vector3(1, 0, 2);
		// A turn of -90 reads back as 270.
		scene.character.transform.Rotate(0, -90, 0);
		Frame();
		Near(new Vector3(1, 10, 2), scene.camera2.transform.position);
		Near(new Vector3(0, 270, 0), scene.camera2.transform.rotation.eulerAngles);
	}

	[Fact]
	public void ButtonsDesignedFor3To2ShrinkInHeightOnA4To3Screen()
	{
		Frame();
		// 0.15 * (4/3) / 1.5 ≈ 0.133, since the 4:3 screen is not the 3:2 design.
		Near(new Vector3(0.1F, 0.15F * (4 / 3F) / 1.5F, 1), scene.buttonA.transform.localScale);
		Assert.False(((SetupScale)scene.buttonA.GetComponent(typeof(SetupScale))).isAspectRatioSameWithEditor());
	}

	[Fact]
	public void SetupScaleFillsByWideningLeavesScreensAsWideAndNeedsADesignRatio()
	{
		// Sets the static screen size, makes a GUI object and plays one frame, so its SetupScale's
		// Start runs; the scene's other objects get that frame too.
		SetupScale Scaled(AspectRatioExtended design, ScaleModeExtended mode, int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
			var gui = new GameObject("GUI");
			gui.transform.localScale = new Vector3(0.1F, 0.15F, 1);
			var setup = gui.AddComponent<SetupScale>();
			setup.aspectRatioTypeInEditorMode = design;
			setup.scalingMode = mode;
			Frame();
			return setup;
		}
		// Filling a 4:3 screen with a 3:2 design widens x to 0.1 * 1.5 / (4/3) = 0.1125 and keeps
		// the height.
		Near(new Vector3(0.1F * 1.5F / (4 / 3F), 0.15F, 1), Scaled(AspectRatioExtended.iPhone, ScaleModeExtended.ScaleToFill, 1024, 768).transform.localScale);
		// 960x640 is 3:2, the iPhone shape, so nothing changes.
		var same = Scaled(AspectRatioExtended.iPhone, ScaleModeExtended.ScaleToFit, 960, 640);
		Assert.True(same.isAspectRatioSameWithEditor());
		Near(new Vector3(0.1F, 0.15F, 1), same.transform.localScale);
		Near(new Vector3(0.1F, 0.15F, 1), Scaled(AspectRatioExtended.iPad, ScaleModeExtended.ScaleToFit, 960, 640).transform.localScale);
		SetupScale unset = null;
		// With no design ratio set, an error is logged and the scale is left as it was.
		Assert.Contains("Current Aspect Ratio should be set", Errors(() => unset = Scaled(AspectRatioExtended.NAN, ScaleModeExtended.ScaleToFit, 1024, 768)));
		Near(new Vector3(0.1F, 0.15F, 1), unset.transform.localScale);
	}

	[Fact]
	public void JoystickGivesTheAngleAndForceOfTheFingerThatBeganOnIt()
	{
		// 300 px right is outside the 128 px radius, so the joystick stays free.
		Frame(On(scene.joystick, TouchPhase.Began, 0, 300));
		Assert.Equal(-1, scene.joystick.lastFingerId);
		// 64 px right gives Atan2(64, 0) = π/2 and force 64 / 128 = 0.5.
		Frame(On(scene.joystick, TouchPhase.Began, 1, 64));
		Assert.Equal(Math.PI / 2, scene.joystick.outputAngleRad, 4);
		Assert.Equal(0.5F, scene.joystick.outputForce, 4);
		// 300 px below the centre gives Atan2(0, -300) = π, and the force is clamped to 1 because
		// the finger keeps the joystick outside the circle.
		Frame(On(scene.joystick, TouchPhase.Moved, 1, 0, -300));
		Assert.Equal(Math.PI, scene.joystick.outputAngleRad, 4);
		Assert.Equal(1, scene.joystick.outputForce);
		Frame(On(scene.joystick, TouchPhase.Ended, 1, 0, -300));
		Assert.Equal(-1, scene.joystick.lastFingerId);
		Assert.Equal(0, scene.joystick.outputForce);
	}
}

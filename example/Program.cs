// The host's part: lays out the scene as Unity's inspector would, then plays frames of touches and
// keys through the Unity stand-in and prints what each step changed.
using System;
using UnityEngine;

/// <summary>The game's scene on a 4:3 screen, with its GUI designed for 3:2.</summary>
public class Scene
{
	/// <summary>
	/// Seconds per frame for every Frame call, so Began followed by four held frames spans 0.4 s of
	/// game time.
	/// </summary>
	public const float DeltaTime = 0.1F;
	public GameObject character;
	public Animation animation;
	public AnimationControllerExt animationController;
	public Camera camera1, camera2;
	public FollowTransformExt follow;
	public FollowTransformPenelope topFollow;
	public CameraRelativeControlExt orbit;
	public ControllerGameSimple game;
	public JoystickCircle joystick;
	public ControllerGUIButton buttonA, buttonB, buttonC, buttonD, attack, defence;

	/// <summary>
	/// Components are added to the engine in this order, and PlayFrame runs their Updates in that
	/// order, so the joystick computes its angle and force before later components' Updates run in
	/// the same frame.
	/// </summary>
	public Scene()
	{
		// Engine is static, so each Scene, including the one each test builds, starts with no
		// objects and the clock at zero; otherwise objects of an earlier scene would keep getting
		// frames.
		Engine.Reset();
		Screen.width = 1024;
		Screen.height = 768;
		// Static like the screen size, so a pause set by an earlier test would otherwise carry
		// over.
		GameGUI.gamePaused = false;
		var joystickObject = new GameObject("Joystick");
		joystickObject.transform.position = new Vector3(0.15F, 0.25F, 0);
		// On 1024x768 this is 256 by 256 px, a square, so the joystick's radius, which it takes
		// from the width alone, is 128 px both ways.
		joystickObject.transform.localScale = new Vector3(0.25F, 1 / 3F, 1);
		// The joystick reads this GUITexture in its Start, and the hit test works from the
		// transform's position and scale.
		joystickObject.AddComponent<GUITexture>().texture = new Texture();
		joystick = joystickObject.AddComponent<JoystickCircle>();

		character = new GameObject("Penelope");
		character.AddComponent<CharacterController>();
		animation = character.AddComponent<Animation>();
		animationController = character.AddComponent<AnimationControllerExt>();
		animationController.animationTarget = animation;

		camera1 = new GameObject("Camera 1").AddComponent<Camera>();
		camera1.transform.position = new Vector3(0, 2, -5);
		camera1.gameObject.AddComponent<GameGUI>();
		follow = camera1.gameObject.AddComponent<FollowTransformExt>();
		follow.targetTransform = character.transform;
		follow.joystickToControl = joystick;
		camera2 = new GameObject("Camera 2, top view").AddComponent<Camera>();
		camera2.transform.position = new Vector3(0, 10, 0);
		// Inactive, so Camera.main, the first active camera in the order added, is camera 1, and
		// camera 2's scripts get no frames until button B swaps the two.
		camera2.gameObject.active = false;
		topFollow = camera2.gameObject.AddComponent<FollowTransformPenelope>();
		topFollow.targetTransform = character.transform;

		orbit = new GameObject("Camera pivot").AddComponent<CameraRelativeControlExt>();
		// The pivot turns its own transform, which the arrow keys and a joystick held past its
		// threshold rotate.
		orbit.cameraPivot = orbit.transform;
		orbit.joystickSingle = joystick;
		game = new GameObject("Game").AddComponent<ControllerGameSimple>();
		game.transformPenelope = character.transform;
		game.camera1FollowWithZoom = camera1;
		game.camera2TopView = camera2;

		// The four names after the target are sent on touch down, on each held frame, on lift
		// inside and on lift outside; an empty name sends nothing and logs no error, so C acts
		// only while held, and D, attack and defence end the same way wherever the finger lifts.
		buttonA = Button("A", 0.9F, 0.15F, game, "ButtonATouchedDown", "", "", "");
		buttonB = Button("B", 0.9F, 0.35F, game, "ButtonBTouchedDown", "", "", "");
		buttonC = Button("C", 0.75F, 0.15F, game, "", "ButtonCTouchedDownAndContinue", "", "");
		buttonD = Button("D", 0.75F, 0.35F, game, "ButtonDTouchedDown", "ButtonDTouchedDownAndContinue", "ButtonDRelease", "ButtonDRelease");
		attack = Button("Attack", 0.6F, 0.15F, animationController, "playAnimationAttackStart", "", "playAnimationAttackEnd", "playAnimationAttackEnd");
		defence = Button("Defence", 0.6F, 0.35F, animationController, "playAnimationDefenceStart", "", "playAnimationDefenceEnd", "playAnimationDefenceEnd");
	}

	/// <summary>
	/// Places a button at screen fractions (x, y), 0.1 by 0.15 of the screen, laid out for the
	/// iPhone shape; after the first frame on 1024x768 its height becomes 0.15 * (4/3) / 1.5 ≈
	/// 0.133.
	/// </summary>
	public static ControllerGUIButton Button(string name, float x, float y, MonoBehaviour target, string down, string held, string upInside, string upOutside)
	{
		var buttonObject = new GameObject(name);
		buttonObject.transform.position = new Vector3(x, y, 0);
		buttonObject.transform.localScale = new Vector3(0.1F, 0.15F, 1);
		buttonObject.AddComponent<GUITexture>().texture = new Texture();
		buttonObject.AddComponent<SetupScale>().aspectRatioTypeInEditorMode = AspectRatioExtended.iPhone;
		var button = buttonObject.AddComponent<ControllerGUIButton>();
		// Shown while a finger holds the button; the plain texture comes back when the finger
		// lifts.
		button.imageOver = new Texture();
		button.scriptControllerGUI = target;
		button.functionTouchDown = down;
		button.functionTouchedDownAndContinue = held;
		button.functionTouchUpInside = upInside;
		button.functionTouchUpOutside = upOutside;
		return button;
	}

	/// <summary>A finger on the object's GUI texture, (dx, dy) pixels from its centre.</summary>
	public static Touch On(Component gui, TouchPhase phase, int finger = 0, float dx = 0, float dy = 0) =>
		new Touch(finger, new Vector2(gui.transform.position.x * Screen.width + dx, gui.transform.position.y * Screen.height + dy), phase);

	/// <summary>
	/// Plays one frame with these touches and no keys held; with no arguments it is an empty frame.
	/// </summary>
	public static void Frame(params Touch[] touches) => Engine.PlayFrame(DeltaTime, touches);

	/// <summary>Touches down on the object, holds it for the given frames and lifts the finger.</summary>
	public static void Press(Component gui, int heldFrames)
	{
		Frame(On(gui, TouchPhase.Began));
		for (int i = 0; i < heldFrames; i++) Frame(On(gui, TouchPhase.Stationary));
		Frame(On(gui, TouchPhase.Ended));
	}

	/// <summary>
	/// A clip counts as playing when it is the current one on its own layer, so clips on different
	/// layers can show together.
	/// </summary>
	public string Playing() => string.Join(" ", Array.FindAll(new[] { "run", "idle", "WIN", "LOSE" }, animation.IsPlaying));
}

static class Program
{
	static void Main()
	{
		var scene = new Scene();
		// The first frame runs every Awake and Start: GameGUI keeps camera 1's default fov of 60
		// and SetupScale resizes the buttons, so the printed values come after both.
		Scene.Frame();
		Console.WriteLine($"start: screen {Screen.width}x{Screen.height}, button A scale {scene.buttonA.transform.localScale}, fov {GameGUI.originalFOV}, playing {scene.Playing()}");

		// 60 px right of the centre gives angle Atan2(60, 0) = π/2 ≈ 1.571 rad and force 60 / 128
		// ≈ 0.469.
		Scene.Frame(Scene.On(scene.joystick, TouchPhase.Began, 0, 60));
		// The hold now spans 0.4 s, past the 0.2 s threshold, so by the print the pivot has
		// turned.
		for (int i = 0; i < 4; i++) Scene.Frame(Scene.On(scene.joystick, TouchPhase.Stationary, 0, 60));
		Console.WriteLine($"joystick held 60 px right for 0.4 s (threshold {scene.joystick.movementTheshold} s): angle {scene.joystick.outputAngleRad:0.###} rad, force {scene.joystick.outputForce:0.###}, pivot {scene.orbit.transform.rotation.eulerAngles}, camera 1 {scene.camera1.transform.rotation.eulerAngles}");
		// The joystick skips Ended touches, finds no finger held and drops the force to 0 within
		// this same frame.
		Scene.Frame(Scene.On(scene.joystick, TouchPhase.Ended, 0, 60));
		Scene.Frame();
		Console.WriteLine($"joystick let go: force {scene.joystick.outputForce}, pivot {scene.orbit.transform.rotation.eulerAngles}");

		Scene.Frame(Scene.On(scene.buttonC, TouchPhase.Began));
		// Holding C steps the character back along its forward, 0.05 over a Press with five held
		// frames in the tests, and plays run.
		for (int i = 0; i < 10; i++) Scene.Frame(Scene.On(scene.buttonC, TouchPhase.Stationary));
		Console.WriteLine($"C held 10 frames: character {scene.character.transform.position}, playing {scene.Playing()} at speed {scene.animation["run"].speed:0.####}, camera 1 at {scene.camera1.transform.position}");
		Scene.Frame(Scene.On(scene.buttonC, TouchPhase.Ended));
		Scene.Frame();
		Console.WriteLine($"C let go: playing {scene.Playing()}");

		// A jumps 3 units only from the ground, so the second tap, made with the character still
		// at y 3, leaves it there.
		Scene.Press(scene.buttonA, 0);
		Console.WriteLine($"A tapped: character {scene.character.transform.position}");
		Scene.Press(scene.buttonA, 0);
		Console.WriteLine($"A tapped in the air: character {scene.character.transform.position}");

		Scene.Press(scene.buttonB, 0);
		// Camera 1 is now inactive, so Camera.main finds camera 2, the top view.
		Console.WriteLine($"B tapped: active camera {Camera.main.gameObject.name}, at {Camera.main.transform.position}");
		Scene.Press(scene.buttonB, 0);
		Console.WriteLine($"B tapped again: active camera {Camera.main.gameObject.name}");

		Scene.Frame(Scene.On(scene.buttonD, TouchPhase.Began));
		// D's down creates the ball named Sphere, so the lookup must come after that frame; Find
		// returns only active objects.
		var ball = GameObject.Find("Sphere");
		Console.WriteLine($"D pressed: ball at {ball.transform.position}, scale {ball.transform.localScale}, gravity {ball.rigidbody.useGravity}, button D scale {scene.buttonD.transform.localScale}");
		for (int i = 0; i < 5; i++) Scene.Frame(Scene.On(scene.buttonD, TouchPhase.Stationary));
		Console.WriteLine($"D held 5 frames: ball at {ball.transform.position}, scale {ball.transform.localScale}");
		Scene.Frame(Scene.On(scene.buttonD, TouchPhase.Ended));
		// Lifting D throws the ball; the tests expect a velocity of 15 along the character's
		// forward.
		Console.WriteLine($"D let go: ball velocity {ball.rigidbody.velocity}");

		Scene.Frame(Scene.On(scene.attack, TouchPhase.Began));
		Scene.Frame(Scene.On(scene.attack, TouchPhase.Stationary));
		Console.WriteLine($"attack held standing: playing {scene.Playing()}");
		Scene.Frame(Scene.On(scene.attack, TouchPhase.Ended));
		Scene.Frame();
		Console.WriteLine($"attack let go: playing {scene.Playing()}");

		var before = scene.orbit.transform.rotation.eulerAngles;
		// Scene.Frame holds no keys, so a key frame goes straight to the engine; the pivot's
		// angles are read back in 0..360, so a left turn shows just under 360.
		Engine.PlayFrame(Scene.DeltaTime, new Touch[0], KeyCode.LeftArrow);
		Console.WriteLine($"left arrow for one frame: pivot {before} -> {scene.orbit.transform.rotation.eulerAngles}");

		Camera.main.fov = 40;
		// Gives Camera.main, camera 1 again after the second B tap, the fov GameGUI kept at Start,
		// 60 here, and gives the pivot the given Euler angles.
		scene.orbit.ResetCamera(before);
		Console.WriteLine($"ResetCamera{before} after a zoom to 40: fov {Camera.main.fov}, pivot {scene.orbit.transform.rotation.eulerAngles}");

		// Calls OnEndGame on each of the character's scripts; after it, holding C leaves idle
		// playing.
		scene.animationController.SendMessage("OnEndGame");
		Scene.Press(scene.buttonC, 3);
		Scene.Frame();
		Console.WriteLine($"OnEndGame, then C held 3 frames: character {scene.character.transform.position}, playing {scene.Playing()}");
	}
}

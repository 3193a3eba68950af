using UnityScript;
using System.Runtime.CompilerServices;

/// <summary>
/// A touch joystick on a circular GUITexture. The finger that begins inside the circle owns it until
/// it lifts, and its offset from the centre gives an angle (0 is up, growing clockwise) and a force
/// (1 at the rim and beyond).
/// </summary>
[System.Serializable]
public class JoystickCircle : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Seconds that the finger must be held before the camera turns.
	/// </summary>
	public float movementTheshold;
	/// <summary>
	/// -1 means no finger owns the joystick.
	/// </summary>
	public int lastFingerId;
	public bool isResetPreviously;
	public float moveTapTime;
	public float outputAngleRad;
	public float outputForce;
	private UnityEngine.GUITexture guiTextureCurrent;
	public JoystickCircle()
	{
		this.movementTheshold = 0.2F;
		this.lastFingerId = -1;
		this.isResetPreviously = true;
	}
	public virtual void Start()
	{
		this.guiTextureCurrent = this.guiTexture;
	}
	public virtual void Update()
	{
		bool isHeld = false;
		for(int i = 0; i < UnityEngine.Input.touchCount; i ++)
		{
			UnityEngine.Touch touch = UnityEngine.Input.GetTouch(i);
			if((touch.phase == UnityEngine.TouchPhase.Began && this.lastFingerId == -1) && this.guiTextureCurrent.HitTest(touch.position))
			{
				this.lastFingerId = touch.fingerId;
				this.moveTapTime = UnityEngine.Time.time;
				this.isResetPreviously = false;
			}
			if((touch.fingerId != this.lastFingerId) || touch.phase == UnityEngine.TouchPhase.Ended || touch.phase == UnityEngine.TouchPhase.Canceled)
			{
				continue;
			}
			isHeld = true;
			// The finger keeps the joystick when it slides out of the circle; the force stops at 1.
			float dx = touch.position.x - (this.transform.position.x * UnityEngine.Screen.width);
			float dy = touch.position.y - (this.transform.position.y * UnityEngine.Screen.height);
			float radius = (this.transform.localScale.x * UnityEngine.Screen.width) / 2;
			this.outputAngleRad = UnityEngine.Mathf.Atan2(dx, dy);
			this.outputForce = UnityEngine.Mathf.Clamp(new UnityEngine.Vector3(dx, dy, 0).magnitude / radius, 0, 1);
		}
		if(!isHeld && this.lastFingerId != -1)
		{ // the finger lifted, was cancelled or is gone
			this.lastFingerId = -1;
			this.outputForce = 0;
			this.isResetPreviously = true;
		}
	}
	public virtual void Main()
	{}
}

/*
 * Turns a camera pivot from a touch joystick and from the arrow keys. The joystick only turns the
 * camera after its finger has been held past the joystick's movement threshold, and only while
 * GameGUI is not paused. The pivot yaws about world up and pitches about its own x axis, at rates
 * set by rotationSpeed. ResetCamera restores the stored field of view and sets the pivot's Euler
 * angles.
 */
using UnityScript;
using System.Runtime.CompilerServices;

[System.Serializable]
public class CameraRelativeControlExt : UnityEngine.MonoBehaviour
{
	public JoystickCircle joystickSingle;
	public UnityEngine.Transform cameraPivot;
	public UnityEngine.Vector2 rotationSpeed;
	/// <summary>
	/// Once the hold passes the threshold, moving stays true, so later frames skip the delay check
	/// until the joystick loses its finger.
	/// </summary>
	public bool moving;
	public CameraRelativeControlExt()
	{
		this.rotationSpeed = new UnityEngine.Vector2(180, 220);
	}
	public virtual void Start()
	{}
	public virtual void Update()
	{
		int count = UnityEngine.Input.touchCount;
		// With two or more touches the frame returns at once, skipping the arrow keys too and
		// leaving moving unchanged.
		if((count > 1))
		{
			return;
		}
		if((!this.joystickSingle.isResetPreviously && this.joystickSingle.lastFingerId != -1) && !GameGUI.gamePaused)
		{
			if(this.moving || ((UnityEngine.Time.time - this.joystickSingle.moveTapTime) > this.joystickSingle.movementTheshold))
			{
				this.moving = true;
				// The deflection force is not used, only the angle. At angle 0 the vector is
				// (0,1), which gives no yaw, and at dt 0.02 the pitch is 220*0.044*-5 = -48.4
				// degrees. At angle pi/2 the yaw is 180*0.044 = 7.92 degrees.
				UnityEngine.Vector2 vector = new UnityEngine.Vector2(UnityEngine.Mathf.Sin(this.joystickSingle.outputAngleRad), UnityEngine.Mathf.Cos(this.joystickSingle.outputAngleRad));
				vector.x = (vector.x * this.rotationSpeed.x);
				vector.y = (vector.y * this.rotationSpeed.y);
				vector = (vector * (UnityEngine.Time.deltaTime * 2.2F));
				this.cameraPivot.Rotate(0, vector.x, 0, UnityEngine.Space.World);
				this.cameraPivot.Rotate((vector.y * -5), 0, 0);
			}
			else
			{
				this.moving = false;
			}
		}
		else
		{
			this.moving = false;
		}
		// The arrow keys apply the same rates as the joystick at angles of plus or minus pi/2
		// (yaw) and 0 or pi (pitch), including the -5 pitch factor.
		if(UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow)) this.cameraPivot.Rotate(0, (0 - (this.rotationSpeed.x * (UnityEngine.Time.deltaTime * 2.2F))), 0, UnityEngine.Space.World);
			else if(UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow)) this.cameraPivot.Rotate(0, (this.rotationSpeed.x * (UnityEngine.Time.deltaTime * 2.2F)), 0, UnityEngine.Space.World);
		if(UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow)) this.cameraPivot.Rotate((this.rotationSpeed.y * (UnityEngine.Time.deltaTime * 2.2F)) * -5, 0, 0);
			else if(UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow)) this.cameraPivot.Rotate((0 - (this.rotationSpeed.y * (UnityEngine.Time.deltaTime * 2.2F))) * -5, 0, 0);
	}
	public virtual void ResetCamera(UnityEngine.Vector3 cameraPivotRot)
	{
		// The field of view comes back from GameGUI.originalFOV before the angles are applied.
		UnityEngine.Camera.main.fov = GameGUI.originalFOV;
		this.cameraPivot.Rotate(0, 0, 0, UnityEngine.Space.World);
		var rot = this.cameraPivot.eulerAngles;
		// The Euler angles of cameraPivotRot are set on the pivot one axis at a time.
		rot.x = cameraPivotRot.x;
		this.cameraPivot.eulerAngles = rot;
		var eulery = this.cameraPivot.eulerAngles;
		eulery.y = cameraPivotRot.y;
		this.cameraPivot.eulerAngles = eulery;
		var eulerz = this.cameraPivot.eulerAngles;
		eulerz.z = cameraPivotRot.z;
		this.cameraPivot.eulerAngles = eulerz;
	}
	public virtual void Main()
	{}
}

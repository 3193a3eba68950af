/*
 * Keeps an object at a fixed world offset from a target and turns it with a joystick. The joystick
 * angle splits into pitch and yaw, which are scaled by sensitivity, force and frame time. Pitch
 * and yaw are then clamped by limitAngle, and roll is zeroed. With faceForward set, the object
 * instead takes the target's forward direction.
 */
using UnityScript;
using System.Runtime.CompilerServices;

[System.Serializable]
public class FollowTransformExt : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform targetTransform;
	public bool faceForward;
	private UnityEngine.Transform thisTransform;
	private UnityEngine.Vector3 offsetLocation;
	public JoystickCircle joystickToControl;
	public UnityEngine.Vector3 joystickSensitivity;
	public UnityEngine.Vector3 joystickAngleLimits;
	private UnityEngine.Vector3 cameraRotation;
	public FollowTransformExt()
	{
		this.joystickSensitivity = UnityEngine.Vector3.one;
		this.joystickAngleLimits = new UnityEngine.Vector3(360, 60, 0);
	}
	public virtual void Start()
	{
		this.thisTransform = this.transform;
		// The offset added to the target each frame is the object's own starting world position,
		// not its distance from the target.
		this.offsetLocation = this.thisTransform.position;
	}
	public virtual void Update()
	{
		this.thisTransform.position = (this.targetTransform.position + this.offsetLocation);
		// Pitch is cos(angle)*sensitivity.x*force*dt and yaw is
		// -sin(angle)*sensitivity.y*force*dt, so a force of 0 gives no rotation.
		this.thisTransform.Rotate(((UnityEngine.Mathf.Cos(this.joystickToControl.outputAngleRad) * this.joystickSensitivity.x) * this.joystickToControl.outputForce) * UnityEngine.Time.deltaTime, (((-1 * UnityEngine.Mathf.Sin(this.joystickToControl.outputAngleRad)) * this.joystickSensitivity.y) * this.joystickToControl.outputForce) * UnityEngine.Time.deltaTime, 0, UnityEngine.Space.Self);
		var limitedX = this.limitAngle(this.thisTransform.rotation.eulerAngles.x, this.joystickAngleLimits.x);
		var limitedXQuat = this.thisTransform.rotation;
		var limitedXEuler = limitedXQuat.eulerAngles;
		limitedXEuler.x = limitedX;
		limitedXQuat.eulerAngles = limitedXEuler;
		this.thisTransform.rotation = limitedXQuat;
		var limitedY = this.limitAngle(this.thisTransform.rotation.eulerAngles.y, this.joystickAngleLimits.y);
		var limitedYQuat = this.thisTransform.rotation;
		var limitedYEuler = limitedYQuat.eulerAngles;
		limitedYEuler.y = limitedY;
		limitedYQuat.eulerAngles = limitedYEuler;
		this.thisTransform.rotation = limitedYQuat;
		var limitedZQuat = this.thisTransform.rotation;
		var limitedZEuler = limitedZQuat.eulerAngles;
		// Roll is forced to 0 after both clamps.
		limitedZEuler.z = 0;
		limitedZQuat.eulerAngles = limitedZEuler;
		this.thisTransform.rotation = limitedZQuat;
		// This replaces all of the joystick rotation for the frame.
		if(this.faceForward) this.thisTransform.forward = this.targetTransform.forward;
	}
	/// <summary>
	/// Treats a 0 to 360 Euler value as a signed angle and clamps it to plus or minus angleMinMax.
	/// With a limit of 60: 100 returns 60, 250 returns 300, and 30, 330 and exactly 180 pass
	/// through unchanged. With a limit of 360 nothing is clamped, so the default pitch limit has no
	/// effect.
	/// </summary>
	public virtual float limitAngle(float angleEulerValue, float angleMinMax)
	{
		var value = 0.0F;
		if(!(angleEulerValue <= angleMinMax) && !(angleEulerValue >= 180))
		{
			value = angleMinMax;
		}
		else if(!(angleEulerValue >= (360 - angleMinMax)) && !(angleEulerValue <= 180))
		{
			value = (360 - angleMinMax);
		}
		else{
			value = angleEulerValue;
		}
		return value;
	}
	public virtual void Main()
	{}
}

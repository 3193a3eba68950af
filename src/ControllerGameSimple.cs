/*
 * Holds the handlers that the GUI buttons reach by SendMessage, acting on a character through its
 * CharacterController. A hops the character up when it is grounded. B switches between the two
 * cameras, and held C nudges the character backward. D creates a floating sphere above the
 * character, makes it pulse in size while held, and launches it forward on release. The D handlers
 * share generatedSphere, so touch-down must come before the held and release handlers.
 */
using UnityScript;
using System.Runtime.CompilerServices;

[System.Serializable]
public class ControllerGameSimple : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform transformPenelope;
	public UnityEngine.Camera camera1FollowWithZoom;
	public UnityEngine.Camera camera2TopView;
	private UnityEngine.CharacterController characterControllerPenelope;
	private bool isCamera1;
	private UnityEngine.GameObject gameObjectCamera1FollowWithZoom;
	private UnityEngine.GameObject gameObjectCamera2TopView;
	private UnityEngine.GameObject generatedSphere;
	/// <summary>
	/// The sphere starts at scale 0.1. While D is held, it eases toward 0.1 plus 0.5 times a
	/// ping-pong value.
	/// </summary>
	private float scaleConstantStart;
	private float scaleConstantEnd;
	private float scalingSmoothness;
	public ControllerGameSimple()
	{
		this.isCamera1 = true;
		this.scaleConstantStart = 0.1F;
		this.scaleConstantEnd = 0.5F;
		this.scalingSmoothness = 0.1F;
	}
	public virtual void Start()
	{
		this.characterControllerPenelope = (UnityEngine.CharacterController)(this.transformPenelope.GetComponent(typeof(UnityEngine.CharacterController)));
		this.gameObjectCamera1FollowWithZoom = this.camera1FollowWithZoom.gameObject;
		this.gameObjectCamera2TopView = this.camera2TopView.gameObject;
	}
	public virtual void Update()
	{}
	public virtual void ButtonATouchedDown()
	{
		if(this.characterControllerPenelope.isGrounded)
		{
			// Move applies the whole 3-unit upward shift in one call, as an instant hop. It runs
			// only if the controller was grounded after its last Move.
			this.characterControllerPenelope.Move(new UnityEngine.Vector3(0, 3, 0));
		}
	}
	public virtual void ButtonBTouchedDown()
	{
		// The flag names the camera that is showing, and each press shows the other one, so the
		// first press shows the top view.
		if(!this.isCamera1)
		{
			this.gameObjectCamera2TopView.active = false;
			this.gameObjectCamera1FollowWithZoom.active = true;
		}
		else
		{
			this.gameObjectCamera1FollowWithZoom.active = false;
			this.gameObjectCamera2TopView.active = true;
		}
		this.isCamera1 = !this.isCamera1;
	}
	public virtual void ButtonCTouchedDownAndContinue()
	{
		// Each call shifts the character 0.01 units opposite its facing. The rate follows how
		// often the held message arrives, not elapsed time.
		this.characterControllerPenelope.Move((this.transformPenelope.forward * -0.01F));
	}
	public virtual void ButtonDTouchedDown()
	{
		// Each press creates a new sphere, and generatedSphere then refers only to the newest one.
		// With gravity off, the sphere stays where it is placed until it is pushed.
		this.generatedSphere = UnityEngine.GameObject.CreatePrimitive(UnityEngine.PrimitiveType.Sphere);
		this.generatedSphere.AddComponent(typeof(UnityEngine.Rigidbody));
		this.generatedSphere.rigidbody.useGravity = false;
		// Rotating the offset by the character's rotation puts the sphere 1.9 up and 0.5 ahead in
		// the character's own frame.
		this.generatedSphere.transform.position = (this.transformPenelope.position + (this.transformPenelope.rotation * new UnityEngine.Vector3(0, 1.9F, 0.5F)));
		this.generatedSphere.transform.localScale = new UnityEngine.Vector3(this.scaleConstantStart, this.scaleConstantStart, this.scaleConstantStart);
	}
	public virtual void ButtonDTouchedDownAndContinue()
	{
		// This needs ButtonDTouchedDown to have run first, and it holds the sphere higher, at 2.8.
		this.generatedSphere.transform.position = (this.transformPenelope.position + (this.transformPenelope.rotation * new UnityEngine.Vector3(0, 2.8F, 0.5F)));
		// PingPong(time, 0.5) runs 0 to 0.5 and back once per second, so the target scale ranges
		// from 0.1 to 0.35. At time 0.25 the target is 0.225, and each call covers 10% of the
		// remaining gap.
		this.generatedSphere.transform.localScale = UnityEngine.Vector3.Lerp(this.generatedSphere.transform.localScale, (new UnityEngine.Vector3(this.scaleConstantStart, this.scaleConstantStart, this.scaleConstantStart) + (new UnityEngine.Vector3(this.scaleConstantEnd, this.scaleConstantEnd, this.scaleConstantEnd) * UnityEngine.Mathf.PingPong(UnityEngine.Time.time, this.scaleConstantEnd))), this.scalingSmoothness);
	}
	public virtual void ButtonDRelease()
	{
		// The impulse is 15 along the character's forward direction. At the default mass of 1 this
		// gives 15 units per second, and with gravity off the sphere flies straight.
		this.generatedSphere.rigidbody.AddForce((this.transformPenelope.rotation * new UnityEngine.Vector3(0, 0, 15)), UnityEngine.ForceMode.Impulse);
	}
	public virtual void Main()
	{}
}

/*
 * Picks the character's animation each frame from its CharacterController velocity: a "run" clip
 * whose playback speed grows with horizontal speed, or "idle" when the character stands still. The
 * attack and defence start methods cross-fade to the one-shot "LOSE" and "WIN" clips and set a
 * held flag; the end methods clear that flag. While a flag is held and the character is still,
 * Update leaves the clips untouched. OnEndGame disables the component, which stops these per-frame
 * choices.
 */
using UnityScript;
using System.Runtime.CompilerServices;

[System.Serializable]
public class AnimationControllerExt : UnityEngine.MonoBehaviour
{
	public UnityEngine.Animation animationTarget;
	public float maxForwardSpeed;
	public float maxBackwardSpeed;
	public float maxSidestepSpeed;
	private UnityEngine.CharacterController character;
	private UnityEngine.Transform thisTransform;
	private bool jumping;
	private int minUpwardSpeed;
	private byte buttonAStatus;
	private byte buttonBStatus;
	/// <summary>
	/// The status bytes start at 255, which is neither the held value 1 nor the released value 0,
	/// so idle plays until a start method is called.
	/// </summary>
	public AnimationControllerExt()
	{
		this.maxForwardSpeed = 6;
		this.maxBackwardSpeed = 3;
		this.maxSidestepSpeed = 4;
		this.minUpwardSpeed = 2;
		this.buttonAStatus = 255;
		this.buttonBStatus = 255;
	}
	public virtual void Start()
	{
		this.character = (UnityEngine.CharacterController)(this.GetComponent(typeof(UnityEngine.CharacterController)));
		this.thisTransform = this.transform;
		// Every clip loops by default, and the two end clips are set to play once on layer 2.
		// CrossFade stops only clips on its own layer by default, so the later run and idle fades
		// do not cut them off.
		this.animationTarget.wrapMode = UnityEngine.WrapMode.Loop;
		this.animationTarget["LOSE"].wrapMode = UnityEngine.WrapMode.Once;
		this.animationTarget["WIN"].wrapMode = UnityEngine.WrapMode.Once;
		this.animationTarget["LOSE"].layer = 2;
		this.animationTarget["WIN"].layer = 2;
	}
	public virtual void OnEndGame()
	{
		this.enabled = false;
	}
	public virtual void playAnimationAttackStart()
	{
		this.animationTarget.CrossFade("LOSE");
		this.buttonAStatus = 1;
	}
	public virtual void playAnimationAttackEnd()
	{
		this.buttonAStatus = 0;
	}
	public virtual void playAnimationDefenceStart()
	{
		this.animationTarget.CrossFade("WIN");
		this.buttonBStatus = 1;
	}
	public virtual void playAnimationDefenceEnd()
	{
		this.buttonBStatus = 0;
	}
	public virtual void Update()
	{
		UnityEngine.Vector3 velocity = this.character.velocity;
		UnityEngine.Vector3 horizontalVelocity = velocity;
		horizontalVelocity.y = 0;
		float speed = horizontalVelocity.magnitude;
		float upwardsSpeed = UnityEngine.Vector3.Dot(this.thisTransform.up, velocity);
		var speedFraction = 0.0F;
		if ((speed > 0))
		{
			// Speed 3 with maxForwardSpeed 6 gives a fraction of 0.5 and a run rate of Lerp(0.25,
			// 1, 0.5) = 0.625. Speed 12 gives 2, which Mathf.Lerp clamps to 1.
			speedFraction = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Abs((speed / this.maxForwardSpeed)), 0, this.maxForwardSpeed);
			this.animationTarget["run"].speed = UnityEngine.Mathf.Lerp(0.25F, 1.0F, speedFraction);
			this.animationTarget.CrossFade("run");
		}
		else
		{
			// While the character stands still and either button is held (status 1), Update
			// returns before the idle crossfade.
			if ((speed == 0) && (this.buttonAStatus == 1))
			{
				return;
			}
			if ((speed == 0) && (this.buttonBStatus == 1))
			{
				return;
			}
			this.animationTarget.CrossFade("idle");
		}
	}
	public virtual void Main()
	{
	}
}

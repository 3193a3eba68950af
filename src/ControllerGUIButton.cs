/*
 * Makes a GUITexture act as a touch button that reports its events by SendMessage. Each OnGUI call
 * polls every touch and hit-tests it against the texture. It claims the first finger that begins
 * on the texture and then follows only that finger. Touch-down, held, release-inside and
 * release-outside each send their configured method name to scriptControllerGUI. Sliding the
 * finger off the texture also counts as release-outside. While the button is pressed it shows
 * imageOver, and Reset brings back the texture it had at Start and frees the finger.
 */
using UnityScript;
using System.Runtime.CompilerServices;

[System.Serializable]
public class ControllerGUIButton : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// This is the receiver of every SendMessage call, and each function string names a method on
	/// it. A null or empty name skips that event.
	/// </summary>
	public UnityEngine.MonoBehaviour scriptControllerGUI;
	public string functionTouchDown;
	public string functionTouchedDownAndContinue;
	public string functionTouchUpInside;
	public string functionTouchUpOutside;
	private UnityEngine.Texture imageNormal;
	public UnityEngine.Texture imageOver;
	public bool isOverImage;
	/// <summary>
	/// A value of -1 means no finger owns the button. A second finger that lands on an already
	/// pressed button gets no touch-down.
	/// </summary>
	private int lastFingerId;
	private UnityEngine.GUITexture guiTextureCurrent;
	private UnityEngine.Touch touch;
	private UnityEngine.Vector2 touchPositionFinger;
	private bool isHitOnGui;
	private bool hasTouchOnGui;
	/// <summary>
	/// When true, Reset has already run since the last press. The no-touch branch uses it so that
	/// it resets only once and does not reset on every later poll.
	/// </summary>
	private bool isResetPreviously;
	public ControllerGUIButton()
	{
		this.lastFingerId = -1;
		this.isResetPreviously = true;
	}
	public virtual void Start()
	{
		// Start captures the initial texture as imageNormal, and Reset restores the image only
		// when that texture is non-null.
		this.guiTextureCurrent = this.guiTexture;
		this.imageNormal = this.guiTextureCurrent.texture;
	}
	public virtual void OnGUI()
	{
		this.TouchControl();
	}
	public virtual void Reset()
	{
		this.lastFingerId = -1;
		if(this.imageNormal != null)
		{
			this.guiTexture.texture = this.imageNormal;
			this.isOverImage = false;
		}
	}
	public virtual void TouchControl()
	{
		int count = UnityEngine.Input.touchCount;
		if(count > 0)
		{
			this.isResetPreviously = false;
			this.hasTouchOnGui = false;
			for(int i = 0; i < count; i ++)
			{
				this.touch = UnityEngine.Input.GetTouch(i);
				this.touchPositionFinger = this.touch.position;
				this.isHitOnGui = this.guiTextureCurrent.HitTest(this.touchPositionFinger);
				// A touch-down needs a Began touch inside the texture while no finger owns the
				// button.
				if((((this.isHitOnGui && this.touch.phase == UnityEngine.TouchPhase.Began) && this.lastFingerId == -1)))
				{ // touched down
					this.lastFingerId = this.touch.fingerId;
					this.hasTouchOnGui = true;
					if(!(string.IsNullOrEmpty(this.functionTouchDown))) (this.scriptControllerGUI).SendMessage(this.functionTouchDown);
					if(this.imageOver != null)
					{
						this.guiTexture.texture = this.imageOver;
						this.isOverImage = true;
					}
				}
				else if((this.isHitOnGui && (this.touch.phase == UnityEngine.TouchPhase.Began || this.touch.phase == UnityEngine.TouchPhase.Moved || this.touch.phase == UnityEngine.TouchPhase.Stationary)) && (this.lastFingerId == this.touch.fingerId))
				{
					// Setting hasTouchOnGui stops the reset after the loop. The continue message
					// goes out on every poll while the owning finger stays on the button.
					this.hasTouchOnGui = true;
					// touched down and continue
					if(!(string.IsNullOrEmpty(this.functionTouchedDownAndContinue))) (this.scriptControllerGUI).SendMessage(this.functionTouchedDownAndContinue);
					continue;
				}
				else if((!this.isHitOnGui && (this.touch.phase == UnityEngine.TouchPhase.Moved || this.touch.phase == UnityEngine.TouchPhase.Stationary)) && (this.lastFingerId == this.touch.fingerId))
				{ // finger moved outside of imageTouch rect
					// The finger is freed as soon as it slides off, so sliding back onto the
					// button does not press it again without a new touch.
					this.Reset();
					this.isResetPreviously = true;
					// release up outside
					if(!(string.IsNullOrEmpty(this.functionTouchUpOutside))) (this.scriptControllerGUI).SendMessage(this.functionTouchUpOutside);
					continue;
				}
				else if((this.isHitOnGui && (this.touch.phase == UnityEngine.TouchPhase.Ended || this.touch.phase == UnityEngine.TouchPhase.Canceled)) && (this.lastFingerId == this.touch.fingerId))
				{ // touch up inside of imageTouch rect
					this.Reset();
					this.isResetPreviously = true;
					if(!(string.IsNullOrEmpty(this.functionTouchUpInside))) (this.scriptControllerGUI).SendMessage(this.functionTouchUpInside);
					continue;
				}
				else if((!this.isHitOnGui && (this.touch.phase == UnityEngine.TouchPhase.Ended || this.touch.phase == UnityEngine.TouchPhase.Canceled)) && (this.lastFingerId == this.touch.fingerId))
				{ // touch up outside of imageTouch rect
					this.Reset();
					this.isResetPreviously = true;
					if(!(string.IsNullOrEmpty(this.functionTouchUpOutside))) (this.scriptControllerGUI).SendMessage(this.functionTouchUpOutside);
				}
			}
			// isResetPreviously is cleared at the start of every poll that has touches. So this
			// runs on each such poll where no finger holds the button, unless a release branch
			// already set the flag.
			if(!this.hasTouchOnGui && !this.isResetPreviously)
			{ // if no touch is on the button and it has not been reset yet
				this.Reset();
				this.isResetPreviously = true;
			}
		}
		else if(!this.isResetPreviously)
		{ // if there is no any touch in devices
			// With no touches at all, the flag stops this reset from repeating on later polls.
			this.Reset();
			this.isResetPreviously = true;
		}
	}
	public virtual void Main()
	{}
}

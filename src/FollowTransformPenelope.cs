/*
 * Each frame puts the object at the target's position plus its starting world position and, if
 * faceForward is set, turns it to the target's forward direction.
 */
using UnityScript;
using System.Runtime.CompilerServices;

[System.Serializable]
public class FollowTransformPenelope : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform targetTransform;
	public bool faceForward;
	private UnityEngine.Transform thisTransform;
	private UnityEngine.Vector3 offsetLocation;
	public FollowTransformPenelope()
	{}
	public virtual void Start()
	{
		this.thisTransform = this.transform;
		// This offset is the world position at Start, not a distance from the target.
		this.offsetLocation = this.thisTransform.position;
	}
	public virtual void Update()
	{
		this.thisTransform.position = (this.targetTransform.position + this.offsetLocation);
		if(this.faceForward) this.thisTransform.forward = this.targetTransform.forward;
	}
	public virtual void Main()
	{}
}

using UnityScript;
using System.Runtime.CompilerServices;

/// <summary>
/// Holds the game's pause flag and the main camera's field of view at start, which ResetCamera
/// gives back.
/// </summary>
[System.Serializable]
public class GameGUI : UnityEngine.MonoBehaviour
{
	public static bool gamePaused;
	public static float originalFOV;
	public GameGUI()
	{}
	public virtual void Start()
	{
		GameGUI.originalFOV = UnityEngine.Camera.main.fov;
	}
	public virtual void Main()
	{}
}

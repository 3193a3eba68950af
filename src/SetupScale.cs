/*
 * Adjusts the GameObject's local scale once, in Awake, so a texture laid out for one aspect ratio
 * keeps its proportions on a screen with another. Awake checks the editor-mode ratio and the
 * scaling mode, then calls scaleTheTextureWithScreen. That method classifies the screen, stores
 * the result in aspectRatioTypeInCurrentDevice, and stretches one axis of the transform when the
 * screen is narrower than the editor ratio.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class SetupScale : MonoBehaviour
{
	public AspectRatioExtended aspectRatioTypeInEditorMode;
	/// <summary>
	/// Set only by scaleTheTextureWithScreen and NAN before it runs, so isAspectRatioSameWithEditor
	/// is meaningful only after scaling.
	/// </summary>
	private AspectRatioExtended aspectRatioTypeInCurrentDevice;
	public ScaleModeExtended scalingMode;	

	public  SetupScale()
	{
		aspectRatioTypeInEditorMode = AspectRatioExtended.NAN;
		aspectRatioTypeInCurrentDevice = AspectRatioExtended.NAN;
		scalingMode = ScaleModeExtended.ScaleToFit;
	}
	
	public virtual void Awake()
	{
		// A NAN editor ratio logs an error and skips scaling; a NAN scaling mode skips it
		// silently.
		if (aspectRatioTypeInEditorMode != AspectRatioExtended.NAN)
		{
			if (scalingMode != ScaleModeExtended.NAN)
			{
				scaleTheTextureWithScreen();
			}
		}
		else
		{
			Debug.LogError("Current Aspect Ratio should be set to use scaling!");
		}
	}
	
	public virtual bool isAspectRatioSameWithEditor()
	{
		return aspectRatioTypeInEditorMode == aspectRatioTypeInCurrentDevice;
	}
	
	public virtual void scaleTheTextureWithScreen()
	{
		float currentAspectRatioValue = 0;
	    float scrAspect = (float)Screen.width / Screen.height;
		float transformAspect = transform.localScale.x / transform.localScale.y;
		/********************Aspect Ratio of the screens**************/
		if (aspectRatioTypeInEditorMode == AspectRatioExtended.iPhone)
		{
			currentAspectRatioValue = 1.5f;
		}
		else if (aspectRatioTypeInEditorMode == AspectRatioExtended.iPad)
		{
			currentAspectRatioValue = 4.0f/3.0f;
		}
		else
		{
			currentAspectRatioValue = -1;
		}
		
		// The screen ratio must match exactly; any other ratio, such as 16:9, leaves the device
		// type NAN and prevents scaling.
		if (scrAspect == 3.0f/2.0f || scrAspect == 1.5f)
		{
			aspectRatioTypeInCurrentDevice = AspectRatioExtended.iPhone;
		}
		else if (scrAspect == 4.0f/3.0f || scrAspect == 1.3333334f)
		{
			aspectRatioTypeInCurrentDevice = AspectRatioExtended.iPad;
		}
		else
		{
			aspectRatioTypeInCurrentDevice = AspectRatioExtended.NAN;
		}
		
		Debug.Log("Aspect Ratio Type Current Device : " + aspectRatioTypeInCurrentDevice);
		
		if (aspectRatioTypeInEditorMode != aspectRatioTypeInCurrentDevice)
		{
			if (aspectRatioTypeInEditorMode != AspectRatioExtended.NAN && aspectRatioTypeInCurrentDevice != AspectRatioExtended.NAN)
			{
				// Scales only when the editor ratio is wider than the screen; with these two
				// values, that is an iPhone layout (1.5) on an iPad screen (1.333).
				if (!(currentAspectRatioValue <= scrAspect))
				{
					switch (scalingMode)
					{
						case ScaleModeExtended.ScaleToFit :
							// Example: scale (1,1,1) gives transformAspect 1, so scaleY = 1 ×
							// 1.333 / 1.5 ≈ 0.889, shrinking the height.
							float scaleY = transform.localScale.x * scrAspect / (currentAspectRatioValue * transformAspect);
							transform.localScale = new Vector3(transform.localScale.x, scaleY, transform.localScale.z);
							break;
						case ScaleModeExtended.ScaleToFill :
							// Same example: scaleX = 1 × 1.5 / 1.333 ≈ 1.125, widening the texture
							// instead while keeping its height.
							float scaleX = transform.localScale.y * (currentAspectRatioValue * transformAspect) / scrAspect;
							transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
							break;
						default:
							
							break;
					}
					
				}
			}
		}
	
	}
	

		

	
	public virtual void Main()
	{
	}
}

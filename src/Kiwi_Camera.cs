/*
 * Renders both assigned cameras into one shared render texture and copies the result into a new
 * Texture2D; Awake publishes the instance.
 */
using UnityEngine;

public class Kiwi_Camera : MonoBehaviour
{
	public static Kiwi_Camera Instance;

	public Camera blurTarget1;
	public Camera blurTarget2;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Renders both cameras into one texture of the given size and reads it back.
	/// </summary>
	public Texture2D TakeScreenshot(int width, int height)
	{
		RenderTexture rt = new RenderTexture(width, height, 24);
		Camera[] cameras = new Camera[] { blurTarget1, blurTarget2 };
		foreach (Camera cam in cameras)
		{
			if (cam == null)
			{
				continue;
			}
			// Both cameras draw into the same texture, in array order; resetting targetTexture
			// afterwards returns each camera to its normal output.
			cam.targetTexture = rt;
			cam.Render();
			cam.targetTexture = null;
		}

		// ReadPixels copies from the active render texture, so rt must be active first.
		RenderTexture.active = rt;
		Texture2D shot = new Texture2D(width, height, TextureFormat.RGB24, false);
		shot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		shot.Apply();
		RenderTexture.active = null;
		Destroy(rt);
		return shot;
	}
}

/*
 * Takes a one-shot screenshot through a camera on this object, writing the current drive distance
 * to a label first. CaptureScreenshot enables the camera. After it renders, OnPostRender disables
 * it and copies its target texture into CurrentScreenshot.
 */
using UnityEngine;

public class ScreenshotManager : Singleton<ScreenshotManager> {

	[SerializeField]
	private tk2dTextMesh scoredLabel;

    Camera screenshotCamera;
    Texture2D currentScreenshot;

	private void Awake()
	{
        screenshotCamera = GetComponent<Camera>();
	}

	public void Stop()
	{
        screenshotCamera.enabled = false;
		SaveTexture();
	}

	public void CaptureScreenshot()
	{
		screenshotCamera.enabled = true;
        scoredLabel.text = DriveManager.Instance.CurrentDistance.ToString();
	}

	public void OnPostRender()
	{
		Stop();
	}

	private void SaveTexture()
	{
		// ReadPixels reads from the active render texture, so the target is made active briefly
		// and the previous one restored.
		RenderTexture previousActiveTexture = RenderTexture.active;
		RenderTexture targetTexture = GetComponent<Camera>().targetTexture;
		RenderTexture.active = targetTexture;
		Texture2D screenshot = new Texture2D(RenderTexture.active.width, RenderTexture.active.height);
		screenshot.ReadPixels(new Rect(0, 0, targetTexture.width, targetTexture.height), 0, 0, false);
		screenshot.Apply();
		RenderTexture.active = previousActiveTexture;
		// Only the latest screenshot is kept; the older texture is destroyed.
		if (currentScreenshot != null)
			Destroy(currentScreenshot);
		currentScreenshot = screenshot;
	}

	public Texture2D CurrentScreenshot
    {
        get { return currentScreenshot; }
    }
}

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

	/// <summary>
	/// Enabling the camera renders one frame, then OnPostRender turns it off and saves that frame.
	/// </summary>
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
		// ReadPixels reads from the active render texture, so the previous one is restored
		// afterwards.
		RenderTexture rt = RenderTexture.active;
		RenderTexture kk = GetComponent<Camera>().targetTexture;
		RenderTexture.active = kk;
		Texture2D nkk = new Texture2D(RenderTexture.active.width, RenderTexture.active.height);
		nkk.ReadPixels(new Rect(0, 0, kk.width, kk.height), 0, 0, false);
		nkk.Apply();
		RenderTexture.active = rt;
		if (currentScreenshot != null)
			Destroy(currentScreenshot);
		currentScreenshot = nkk;
	}

	public Texture2D CurrentScreenshot
    {
        get { return currentScreenshot; }
    }
}

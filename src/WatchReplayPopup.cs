/*
 * Shows the end-of-run popup and shares the run's score. Show places the share buttons according
 * to whether the app with package com.whatsapp is installed, records when the popup was shown, and
 * puts the current screenshot on the thumbnail. Each share handler writes that thumbnail to a PNG
 * in persistent storage, builds a localized message with the run's distance and two store links,
 * hands text and image to the native share call, and reports the share to analytics.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class WatchReplayPopup : BasePopup
{
    [SerializeField]
    private Vector3 onScreenPosition;
    [SerializeField]
    private Vector3 offScreenPosition;

    [SerializeField]
    private Renderer shareImage;
    [SerializeField]
    private Diffusion diffusion;
    [SerializeField]
    private GameObject shareButton;
    [SerializeField]
    private GameObject whatsappShareButton;
    [SerializeField]
    private Vector3 noWhatsappShareButtonPosition;
    /// <summary>
    /// Index 0 holds the general share button's position and index 1 the whatsappShareButton's, so
    /// the list needs at least two entries when the app is installed.
    /// </summary>
    [SerializeField]
    private List<Vector3> haveWhatsappShareButtonsPositions; 

    [SerializeField]
    private Renderer thumbnail; 

    private Texture2D shareImageTexture;

    private const string WHATSAPP_ADDRESS = "whatsapp://send?text=";

    public override void Show()
    {
        base.Show();
        UpdateWhatsappShareButton();
        PlayerStatus.SaveLastReplayPopupTime();
        // The thumbnail holds the screenshot texture itself; both share handlers later cast it to
        // Texture2D, so that screenshot must be a Texture2D.
        thumbnail.material.mainTexture = Singleton<ScreenshotManager>.Instance.CurrentScreenshot;
        LoadShareImage();
    }

    protected override void OnCompleteShow()
    {
        StringTable.ReplaceTextsInChildren(gameObject);
        // Invoke by name defers the HUD switch until after this method and the base completion
        // have run; renaming UpdateHud would silently break it.
        Invoke("UpdateHud", 0.01f);
        base.OnCompleteShow();
    }
    private void LoadShareImage()
    {
    }

    private void UpdateWhatsappShareButton()
    {
        // With the app present, both buttons take their places from the list; otherwise the second
        // button is hidden and the general one moves to its single-button spot.
        if (AppExists.CheckIfAppExists("com.whatsapp"))
        {
            whatsappShareButton.SetActive(true);
            shareButton.transform.localPosition = haveWhatsappShareButtonsPositions[0];
            whatsappShareButton.transform.localPosition = haveWhatsappShareButtonsPositions[1];
        }
        else
        {
            whatsappShareButton.SetActive(false);
            shareButton.transform.localPosition = noWhatsappShareButtonPosition;
        }
    }

    private void UpdateHud()
    {
        Singleton<HudManager>.Instance.UpdateHud(ScreensManager.ScreenIndex.OPTIONS_SCREEN);
    }

    public void OnClickWatchReplay()
    {
    }

    public void OnClickShare()
    {
        // Every share overwrites the same file name, so only the latest image is kept on disk.
        string imagePath = Application.persistentDataPath + "/" + "DefaultScoreShareImage" + ".png";

        File.WriteAllBytes(imagePath, ((Texture2D)thumbnail.material.mainTexture).EncodeToPNG()); 

        // The {0} placeholder in the localized text becomes the distance; for example, a distance
        // of 1250 puts 1250 where {0} stood.
        string text = StringTable.GetText("SHARE_SCORE_TEXT").Replace("{0}", Singleton<GameManager>.Instance.DriveManager.CurrentDistance.ToString());
        text = text + "\n" + StringTable.GetText("SHARE_ANDROID_LINK");
        text = text + "\n" + StringTable.GetText("SHARE_IOS_LINK");

        AndroidShare.ShareImage(StringTable.GetText("SHARE_TO"), text, imagePath); 

        // The false argument marks a general share; OnClickWhatsappShare passes true.
        Singleton<UnityAnalyticsIntegration>.Instance.SharedScore(false);
    }

    public void OnClickWhatsappShare()
    {
        // Builds the same file, message and links as OnClickShare; only the share target and the
        // analytics flag differ.
        string imagePath = Application.persistentDataPath + "/" + "DefaultScoreShareImage" + ".png";

        File.WriteAllBytes(imagePath, ((Texture2D)thumbnail.material.mainTexture).EncodeToPNG()); 

        string text = StringTable.GetText("SHARE_SCORE_TEXT").Replace("{0}", Singleton<GameManager>.Instance.DriveManager.CurrentDistance.ToString());
        text = text + "\n" + StringTable.GetText("SHARE_ANDROID_LINK");
        text = text + "\n" + StringTable.GetText("SHARE_IOS_LINK");

        AndroidShare.ShareImageToWhatsapp(StringTable.GetText("SHARE_TO"), text, imagePath);

        Singleton<UnityAnalyticsIntegration>.Instance.SharedScore(true);
    }

    private Texture2D GetTexture2D()
    {
        // The active render texture is saved here and restored before returning, so reading the
        // share image leaves other rendering as it was.
        RenderTexture currentRenderTexture = RenderTexture.active; 

        RenderTexture actualRenderTexture = (RenderTexture)shareImage.material.mainTexture; 

        // Set the supplied RenderTexture as the active one
        RenderTexture.active = actualRenderTexture;

        // ReadPixels copies from whichever render texture is active, which is why the share
        // image's texture is made active first and the new texture takes its size.
        Texture2D texture = new Texture2D(RenderTexture.active.width, RenderTexture.active.height);
        // Set the readPixel area on the Texture2D
        texture.ReadPixels(new Rect(0, 0, actualRenderTexture.width, actualRenderTexture.height), 0, 0, false);
        // Apply uploads the pixels just read so the texture can be used for rendering.
        texture.Apply();

        RenderTexture.active = currentRenderTexture;

        return texture;
    }
}

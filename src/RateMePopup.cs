/*
 * Asks the player to rate the game with a row of stars. Each showing starts with
 * initialNumberOfSelectedStars stars lit, and the show count is increased only after the show
 * completes. Yes turns the prompt off for good, and opens the store link only when enough stars
 * are selected. No just closes it, so it can appear again. Never also turns it off.
 */
using UnityEngine;
using System.Collections.Generic;

public class RateMePopup : BasePopup {
    [SerializeField]
    private UnityEngine.Vector2 popupCenter;
    [SerializeField]
    private float upperOffscreenPosition;
    [SerializeField]
    private float transitionDuration;
    [SerializeField]
    private float zPosition;
    [SerializeField]
    private int minNumberOfStarsToRate = 3;
    [SerializeField]
    private int initialNumberOfSelectedStars = 3;
    [SerializeField]
    private int numberOfTimesBeforeShowNeverButton = 3;
    [SerializeField]
    private string iosRateMeUrl = "itms-apps://itunes.apple.com/app/id000000000";
    [SerializeField]
    private string oldIosRateMeUrl = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Sample+Maker&id=000000000";
    [SerializeField]
    private string androidRateMeUrl = "market://details?id=com.example.game";
    [SerializeField]
    private List<GameObject> enabledStars;
    [SerializeField]
    private List<GameObject> disabledStars;
    [SerializeField]
    private GameObject inputBlocker;

    [SerializeField]
    private GameObject neverGroup;
    [SerializeField]
    private GameObject yesNoGroup;


    int currentNumberOfStars;

    public override void Show() {
        StringTable.ReplaceTextsInChildren(gameObject);
        // After the prompt has been shown numberOfTimesBeforeShowNeverButton times (default 3),
        // the yes/no buttons are replaced by a never button; checked before this showing counts.
        EnableNeverButton();
        base.Show();

        // MarkStars resets the selection each time the popup is shown, so a new showing starts at
        // 3 stars by default.
        MarkStars(initialNumberOfSelectedStars);

        PlayerStatus.SetGotNewCar(false);
    }

    void EnableNeverButton() {
        int times = PlayerStatus.RateMePopupDisplayedTimes();
        if(times < numberOfTimesBeforeShowNeverButton) {
            neverGroup.SetActive(false);
            yesNoGroup.SetActive(true);
        } else {
            neverGroup.SetActive(true);
            yesNoGroup.SetActive(false);
        }
    }

    void OnClickNo() {
        Singleton<PopupManager>.Instance.RemovePopup();
    }

    void OnClickYes() {
        PlayerStatus.SetIfShouldShowRateMePopup(false);
        // With the default minimum of 3, choosing 2 stars closes the prompt for good without
        // opening the link.
        if(currentNumberOfStars >= minNumberOfStarsToRate) {
            Application.OpenURL(androidRateMeUrl);
        }
        Singleton<PopupManager>.Instance.RemovePopup();
    }

    void OnClickNever() {
        PlayerStatus.SetIfShouldShowRateMePopup(false);
        Singleton<PopupManager>.Instance.RemovePopup();
    }

    protected override void OnCompleteShow() {
        base.OnCompleteShow();
        // Counted after the show completes, so a popup that never finishes showing does not count
        // toward the never button.
        PlayerStatus.IncreaseNumberOfRateMePopupShownTimes();
    }

    public void MarkStars(int numberOfStars) {
        currentNumberOfStars = numberOfStars;
        // disabledStars needs at least as many entries as enabledStars. For example, with 5 stars
        // and numberOfStars = 2, indices 0 and 1 show enabled, and indices 2 to 4 show disabled.
        for(int i = 0; i < enabledStars.Count; i++) {
            disabledStars[i].SetActive(i >= numberOfStars);
            enabledStars[i].SetActive(i < numberOfStars);
        }
    }
}

/*
 * Pauses the game. Once the show finishes it sets Time.timeScale to 0, and any left mouse press or
 * the back button swaps it for the counting popup.
 */
using UnityEngine;
using DG.Tweening;

public class PausePopup : BasePopup {

    public override void Show() {
        base.Show();

        StringTable.ReplaceTextsInChildren(gameObject);
    }

    protected override void OnCompleteShow() {
        base.OnCompleteShow();
        // Set after the base call, once the show transition has completed, so the transition
        // itself runs at normal time scale.
        Time.timeScale = 0;
    }

    public void OnClickResume() {
        Singleton<PopupManager>.Instance.RemovePopup();
        Singleton<PopupManager>.Instance.ShowPopup(PopupId.COUNTING_POPUP);
    }

    void RemoveMessagePopup() {
        Singleton<PopupManager>.Instance.RemovePopup();
    }

    void Update() {
        // Update is called every frame even with Time.timeScale at 0, so a press anywhere can
        // still resume.
        if(Input.GetMouseButtonDown(0)) {
            OnClickResume();
        }
    }

    public override void OnClickBackButton() {
        base.OnClickBackButton();
        OnClickResume();
    }
}

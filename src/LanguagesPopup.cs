/*
 * Lets the player switch the game between Portuguese and English. After a language is chosen, this
 * popup is removed, a new options popup is shown, and ScreensManager is told that the language
 * changed.
 */
using UnityEngine;
using DG.Tweening;

public class LanguagesPopup : BasePopup {

    protected override void OnCompleteShow() {
        Singleton<HudManager>.Instance.UpdateHud(ScreensManager.ScreenIndex.OPTIONS_SCREEN);
        base.OnCompleteShow();
    }

    //button name "pt_br"
    void OnClickLanguageButton(tk2dUIItem button) {
        // Any button whose object name is not pt_br selects English.
        if(button.gameObject.name == "pt_br") {
            StringTable.SetLanguage(SystemLanguage.Portuguese, true);
        } else {
            StringTable.SetLanguage(SystemLanguage.English, true);
        }
        Singleton<PopupManager>.Instance.RemovePopup();
        Singleton<PopupManager>.Instance.ShowPopup(PopupId.OPTIONS_POPUP);
        Singleton<ScreensManager>.Instance.OnChangeLanguage();
    }
}

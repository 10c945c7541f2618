/*
 * Keeps a stack of open popups, each instantiated from a prefab list indexed by PopupId. The
 * popups are layered along z, with one shared screen blocker just behind the top one. ShowPopup
 * blocks the current top popup, places the new one zOffsetBetweenPopups lower on z, shows it and
 * pushes it. RemovePopup pops, hides and destroys the top popup, then unblocks the one beneath and
 * moves the blocker behind it. currentPopup and currentPopupId track the top of the stack, and the
 * object persists across scene loads through DontDestroyOnLoad.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PopupManager : Singleton<PopupManager> {

    [SerializeField]
    private GameObject screenBlocker;

    [SerializeField]
    private List<BasePopup> popupsPrefabs;

    private Stack<BasePopup> popupStack;
    private BasePopup currentPopup;
    private PopupId currentPopupId;

    [SerializeField]
    private float zOffsetBetweenPopups = 1;

    public void Awake() {
        screenBlocker.SetActive(false);
        popupStack = new Stack<BasePopup>();
        currentPopupId = PopupId.NO_POPUP;

        DontDestroyOnLoad(this.gameObject);
    }

    public void ShowPopup(PopupId newPopupId) {

        // Reopening the popup that is already on top is ignored, except for MESSAGE_POPUP, which
        // may be stacked repeatedly.
        if(currentPopupId == newPopupId && newPopupId != PopupId.MESSAGE_POPUP) {
            return;
        }

        if(currentPopup != null) {
            currentPopup.Block();
        }

        // The list must be ordered so the entry at an id's integer value is that popup's prefab;
        // an id past the end throws ArgumentOutOfRangeException.
        BasePopup newPopup = Instantiate(popupsPrefabs[(int)newPopupId], Vector3.zero, Quaternion.identity);

        if(currentPopup) {
            // Example: with the top popup at z = 0 and zOffsetBetweenPopups = 1, the new popup
            // goes to z = -1.
            newPopup.transform.position = currentPopup.transform.position - Vector3.forward * zOffsetBetweenPopups;
        } else {
            newPopup.transform.position = this.transform.position;
            // When nothing is underneath, pause and counting popups sit one unit lower on z than
            // the manager itself.
            if(newPopupId == PopupId.PAUSE_POPUP || newPopupId == PopupId.COUNTING_POPUP) {
                newPopup.transform.position -= Vector3.forward;
            }
        }

        currentPopupId = newPopupId;
		currentPopup = newPopup;
		currentPopup.Show();
        popupStack.Push(currentPopup);

        screenBlocker.SetActive(true);
        Vector3 newPosition = screenBlocker.transform.position;
        // The blocker goes one unit higher on z than the new top popup; a popup at z = -1 puts the
        // blocker at z = 0, between it and the popups beneath.
        newPosition.z = currentPopup.transform.position.z + 1;
        screenBlocker.transform.position = newPosition;
    }

    public void ShowMessagePopup(string title, string message, string buttonOneText, Action callback) {
        // ShowPopup never skips MESSAGE_POPUP, so currentPopup is the new instance here; the cast
        // assumes that prefab has a MessagePopup component.
        ShowPopup(PopupId.MESSAGE_POPUP);
        (currentPopup as MessagePopup).Setup(title, message, buttonOneText, callback);
    }

    public void ShowMessagePopup(string title, string message, string buttonOneText, Action callbackButtonOne, string buttonTwoText, Action callbackButtonTwo) {
        ShowPopup(PopupId.MESSAGE_POPUP);
        (currentPopup as MessagePopup).Setup(title, message, buttonOneText, callbackButtonOne, buttonTwoText, callbackButtonTwo);
    }


    public void ShowGiftPopup(GameObject callbackTarget, string callback) {
        // If a gift popup is already on top, ShowPopup returns early and Setup is applied to the
        // existing one.
        ShowPopup(PopupId.GIFT_POPUP);
        (currentPopup as GiftPopup).Setup(callbackTarget, callback);
    }

    public void RemovePopup() {
        // With an empty stack nothing changes, including the blocker.
        if(popupStack.Count == 0) {
            return;
        }
        currentPopup = popupStack.Pop();
        currentPopup.Hide();
        Destroy(currentPopup.gameObject);

        if(popupStack.Count > 0) {
            currentPopup = popupStack.Peek();
            currentPopup.Unblock();
            screenBlocker.transform.position = new Vector3(screenBlocker.transform.position.x, screenBlocker.transform.position.y, currentPopup.transform.position.z + 1);
            // Only a RateMePopup maps back to its id; any other popup left on top gets NO_POPUP,
            // so ShowPopup's same-popup check does not match it.
            currentPopupId = PopupIdPerType(currentPopup);
        } else {
            currentPopup = null;
            currentPopupId = PopupId.NO_POPUP;
        }

        // The blocker stays, behind the new top popup, while popups remain below.
        screenBlocker.SetActive(popupStack.Count > 0);
    }

    public void Reset() {
        screenBlocker.SetActive(false);
        // Each RemovePopup call pops one popup, so the loop ends with an empty stack, currentPopup
        // null, NO_POPUP and the blocker inactive.
        while(popupStack.Count > 0) {
            RemovePopup();
        }
    }

    public void BlockScreen(bool block, float zPosition) {
        screenBlocker.SetActive(block);
        // This replaces the whole position, so x and y become 0 while z is set to zPosition.
        screenBlocker.transform.position = Vector3.forward * zPosition;
    }


    PopupId PopupIdPerType(BasePopup popup) {
        if(popup is RateMePopup) {
            return PopupId.RATE_ME_POPUP;
        }
        return PopupId.NO_POPUP;
    }

    public PopupId CurrentPopupId {
        get { return currentPopupId; }
    }

    public BasePopup CurrentPopup {
        get { return currentPopup; }
    }
}

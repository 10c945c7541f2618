/*
 * Drives one selectable door in the gift popup. On Awake it starts an endless iTween loop that
 * fades garageDoor between white and 0.7 grey, because each tween's oncomplete calls
 * DoorColorAnimation again. A click sends the door itself to target through the callback message.
 * OpenDoor then sets the prize label, stores the selected flag and callback, plays the opening
 * sound and fires the animator's Open trigger. OnOpenDoor later plays the coin sound for the
 * selected door and runs the stored callback.
 */
using UnityEngine;
using System;

public class GiftPopupDoor : MonoBehaviour {
    [SerializeField]
    private DoorId doorId;
    [SerializeField]
    private tk2dTextMesh prizeLabel;
    [SerializeField]
    private GameObject target;
    [SerializeField]
    private string callback;

    [SerializeField]
    private GameObject garageDoor;

    Animator animator;
    System.Action onOpenCallback;
    [SerializeField]
    private float delayedOpenTime = 1f;

    bool selected = false;
    [SerializeField]
    private Color selectedPrizeTextColor = Color.yellow;

    bool isDark = false;
    float timeToAnimateColor = 0.75f;

    void Awake() {
        animator = GetComponent<Animator>();
        DoorColorAnimation();
    }

    void DoorColorAnimation() {
        Debug.Log("Animated");

        // isDark starts false, so the first tween goes to 0.7 grey and flips the flag to true;
        // after timeToAnimateColor (0.75 s) the next call tweens back to white and flips it to
        // false, repeating without end.
        if (isDark) {
            Debug.Log("Animated isDark");
            iTween.ColorTo(garageDoor.gameObject, iTween.Hash("r", 1f, "g", 1f, "b", 1f, "time", timeToAnimateColor,
                                                "oncomplete", "DoorColorAnimation", "oncompletetarget", gameObject));
        } else {
            Debug.Log("Animated is not Dark");
            iTween.ColorTo(garageDoor.gameObject, iTween.Hash("r", 0.7f, "g", 0.7f, "b", 0.7f, "time", timeToAnimateColor,
                                                "oncomplete", "DoorColorAnimation", "oncompletetarget", gameObject));
        }

        isDark = !isDark;
    }

    public void OpenDoor(string prizeValue, System.Action onOpenCallback = null, bool selected = false) {
        // With a null or empty prize value the label keeps its previous text and colour; the
        // selected colour is applied only together with a new value.
        if(!string.IsNullOrEmpty(prizeValue)) {
            prizeLabel.text = prizeValue;
            if(selected) {
                prizeLabel.color = selectedPrizeTextColor;
            }
        }
        this.selected = selected;
        this.onOpenCallback = onOpenCallback;
        OpenDoorOnly();
    }

    void OpenDoorOnly() {
        AudioController.Play("GarageDoorOpening");
        prizeLabel.gameObject.SetActive(true);
        animator.SetTrigger("Open");
    }

    public void CloseDoor() {
        prizeLabel.gameObject.SetActive(false);
        animator.SetTrigger("Close");
    }

    public void OnMouseUpAsButton() {
        // Passes this door to the named method on target so the receiver can tell which door was
        // picked, for example through DoorId.
        target.SendMessage(callback, this);
    }

    public void DisableInput() {
        // Unity mouse events such as OnMouseUpAsButton need an enabled collider, so this stops
        // further clicks on the door.
        GetComponent<Collider>().enabled = false;
    }

    void OnOpenDoor() {
        // selected and onOpenCallback are the values stored by the last OpenDoor call; a null
        // callback is skipped.
        if(selected) {
            AudioController.Play("GetCoinPerHittingCrosser");
        }
        if(onOpenCallback != null) {
            onOpenCallback();
        }
    }

    void ShowContinueButton() {
        // Requires the parent object to have a GiftPopup component, otherwise this throws a
        // NullReferenceException.
        transform.parent.GetComponent<GiftPopup>().ShowContinueButton();
    }

    public DoorId DoorId {
        get { return doorId; }
    }
}

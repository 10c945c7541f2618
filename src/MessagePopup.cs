/*
 * A generic popup with a title, a message and one or two buttons. Each button has its own
 * callback, and a null callback is ignored. Setup fills the labels and stores the callbacks, then
 * SetupButtons arranges the buttons. With one button, button one is centred at world x = 0 and
 * button two is hidden. With two buttons, button one returns to the local position it had at
 * Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MessagePopup : BasePopup {
    [SerializeField]
    private tk2dTextMesh title;
    [SerializeField]
    private tk2dTextMesh message;
    [SerializeField]
    private List<tk2dTextMesh> buttonOneTexts;
    [SerializeField]
    private List<tk2dTextMesh> buttonTwoTexts;
    [SerializeField]
    private GameObject buttonOne;
    [SerializeField]
    private GameObject buttonTwo;

    Action callbackButtonOne;
    Action callbackButtonTwo;
    Vector3 buttonOnePosition;

    void Awake() {
        // Stored once so the two-button layout can undo the one-button move to x = 0.
        buttonOnePosition = buttonOne.transform.localPosition;
    }

    public void Setup(string title, string message, string buttonOneText, Action callback) {
        this.title.text = title;
        this.message.text = message;
        SetTexts(buttonOneTexts, buttonOneText);
        callbackButtonOne = callback;
        SetupButtons(1);
    }

    /// <summary>
    /// Runs the one-button setup first, which moves button one to x = 0 and hides button two;
    /// SetupButtons(2) then shows button two again and moves button one back to its place.
    /// </summary>
    public void Setup(string title, string message, string buttonOneText, Action callbackButtonOne, string buttonTwoText, Action callbackButtonTwo) {
        Setup(title, message, buttonOneText, callbackButtonOne);
        SetTexts(buttonTwoTexts, buttonTwoText);
        this.callbackButtonTwo = callbackButtonTwo;
        SetupButtons(2);
    }

    void SetupButtons(int numberOfButtons) {
        if(numberOfButtons == 1) {
            // This sets the world position rather than the local one, so the button is centred on
            // the world origin in x, whatever its parent's offset.
            buttonOne.transform.position = new Vector3(0, buttonOne.transform.position.y, buttonOne.transform.position.z);
            buttonTwo.SetActive(false);
        } else if(numberOfButtons == 2) {
            buttonOne.transform.localPosition = buttonOnePosition;
            buttonTwo.SetActive(true);
        }
    }

    public void OnClickButtonOne() {
        if(callbackButtonOne != null) {
            callbackButtonOne();
        }
    }

    public void OnClickButtonTwo() {
        if(callbackButtonTwo != null) {
            callbackButtonTwo();
        }
    }

    /// <summary>
    /// Every label in the list gets the same text, so a button drawn with several text meshes shows
    /// one string.
    /// </summary>
    void SetTexts(List<tk2dTextMesh> labels, string text) {
        foreach(tk2dTextMesh label in labels) {
            label.text = text;
        }
    }
}

/*
 * Clicking this star sends its index to the named method on callbackTarget through SendMessage,
 * and does nothing when no target is set.
 */
using UnityEngine;

public class Star : MonoBehaviour {
    [SerializeField]
    private GameObject callbackTarget;
    [SerializeField]
    private string callback;
    [SerializeField]
    private int index;

    void OnMouseDown() {
        if(callbackTarget != null) {
            callbackTarget.SendMessage(callback, index);
        }
    }
}

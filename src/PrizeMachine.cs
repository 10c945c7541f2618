/*
 * Runs the prize machine's animator: Idle whenever it is enabled, Open when a draw starts, and
 * then the stored callback once OnAnimationEnded is invoked.
 */
using UnityEngine;

public class PrizeMachine : MonoBehaviour {
    [SerializeField]
    private Animator animator;
    private System.Action callback;

    void OnEnable() {
        animator.SetTrigger("Idle");
    }

    public void PlaySortAnimation(System.Action callback) {
        this.callback = callback;
        animator.SetTrigger("Open");
    }

    void OnAnimationEnded(string eventName) {
        callback();
    }
}

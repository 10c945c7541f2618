/*
 * Gives every screen a do-nothing default for its lifecycle, input and back hooks, so subclasses
 * override only what they need; the base Enter and Exit never send their callback.
 */
using UnityEngine;

public class BaseScreen : MonoBehaviour 
{
    public virtual void Enter(GameObject callbackTarget, string callback) {}

    public virtual void Exit(GameObject callbackTarget, string callback) {}

    public virtual void DisableInput()
    {
    }

    public virtual void EnableInput()
    {
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnExit()
    {
    }

    public virtual void OnClickBack()
    {
    }

    public virtual void OnChangeLanguage()
    {
    }

    public virtual void OnClickBackButton()
    {
    }
}

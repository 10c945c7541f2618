/*
 * Base behaviour for popups. Show localizes child texts through StringTable, activates the object
 * and then, through the overridable OnCompleteShow, re-enables every serialized button. Hide
 * deactivates the object, disables the buttons and then calls OnCompleteHide. Subclasses extend
 * these empty hooks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BasePopup : MonoBehaviour 
{    
	[SerializeField]
	private List<Button> buttons;
	
	public virtual void Start () 
	{
	}

    public virtual void Setup()
    {
    }

	public virtual void Show()
	{
		StringTable.ReplaceTextsInChildren(gameObject);
		gameObject.SetActive(true);
		OnCompleteShow();
	}

	protected virtual void OnCompleteShow()
	{
		Unblock();
	}
	
	public virtual void Hide()
	{
		gameObject.SetActive(false);
		Block();
		OnCompleteHide();
	}

	public virtual void OnCompleteHide()
	{

	}

	public void Block()
	{
		foreach(Button b in buttons)
		{
			b.enabled = false;
		}
	}

	public void Unblock()
	{
		foreach(Button b in buttons)
		{
			b.enabled = true;
		}
	}
	
	public virtual void OnClickBackButton()
	{
	}
}

/*
 * Drives a button's look from its sprite list: index 0 is the normal state, index 1 the pressed
 * state, and an optional index 2 is an alternate state used only while blinking. Blinking runs
 * through chained Invoke calls by method name, which any press or release cancels.
 */
using System.Collections.Generic;
using UnityEngine;

public class TwoStatesButtonAnimator : MonoBehaviour 
{
	[SerializeField]
	private List <GameObject> sprites;
	
	[SerializeField]
	private float blinkInterval = 0.3f;

	void OnEnable () 
	{
		// Cancels only the toggle; a StartBlinking call still pending will still fire.
		CancelInvoke( "ToggleActiveSprite" );
	}

	// Use this for initialization
	void Start () 
	{
		// Starts in the normal state.
		OnMouseUp();
	}

    void OnMouseUpAsButton()
    {
        OnMouseUp();
    }

    /// <summary>
    /// At least two sprites are required; fewer throws on indexing.
    /// </summary>
    void OnMouseDown()
    {
        CancelInvoke("StartBlinking");
        CancelInvoke("ToggleActiveSprite");

        sprites[0].SetActive(false);
        sprites[1].SetActive(true);

        if (sprites.Count > 2)
        {
            sprites[2].SetActive(false);
        }
    }

    void OnMouseUp()
    {
        CancelInvoke("StartBlinking");
        CancelInvoke("ToggleActiveSprite");

        sprites[0].SetActive(true);
        sprites[1].SetActive(false);

        if (sprites.Count > 2)
        {
            sprites[2].SetActive(false);
        }
    }

    public void AnimateButtonBlink()
    {
        // The first change shows after one interval, and calling this again adds another pending
        // start.
        Invoke("StartBlinking", blinkInterval);
    }

    private void StartBlinking()
    {
        sprites[0].SetActive(false);
        sprites[1].SetActive(false);

        if (sprites.Count > 2)
        {
            sprites[2].SetActive(true);
        }

        // Starts an endless loop that only a cancel ends.
        Invoke("ToggleActiveSprite", blinkInterval);
    }

    private void ToggleActiveSprite()
    {
        // Flips index 0 and index 2 against each other. Index 2 starts shown, so after one
        // interval 0 shows, then 2, then 0 again, alternating.
        sprites[0].SetActive(!sprites[0].activeSelf);
        sprites[1].SetActive(false);

        if (sprites.Count > 2)
        {
            sprites[2].SetActive(!sprites[2].activeSelf);
        }

        Invoke("ToggleActiveSprite", blinkInterval);
    }
}

/*
 * Resume countdown popup. Showing it resets the timer, and Update then subtracts unscaled time so
 * the countdown runs even when timeScale is 0. The label shows whole seconds rounded up, so 2.6
 * left shows 3. At zero the popup removes itself and restores timeScale to 1.
 */
using UnityEngine;
using RacingGameKit;

public class CountingPopup : BasePopup 
{
	[SerializeField]
	private float timeToResume;

	[SerializeField]
	private tk2dTextMesh currentTimeLabel;

	private float currentTime;

	protected override void OnCompleteShow ()
	{
		currentTime = timeToResume;

		currentTimeLabel.text = Mathf.CeilToInt(currentTime).ToString();
		base.OnCompleteShow ();
	}

	void RemoveMe()
	{
		PopupManager.Instance.RemovePopup();
	}

	void Update()
	{
		currentTime -= Time.unscaledDeltaTime;

		currentTimeLabel.text = Mathf.CeilToInt(currentTime).ToString();

 		if(currentTime <= 0f)
		{
			RemoveMe();
			Time.timeScale = 1f;
		}
	}
}

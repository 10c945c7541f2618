/*
 * Runs the in-race screen. Enter shows it, switches the HUD and reports back by message, OnEnter
 * starts the race after a short delay, and OnExit stores a new best distance before refreshing the
 * HUD's best score. The back button and an application pause both open the pause popup.
 */
using UnityEngine;

public class GameplayScreen : BaseScreen 
{
    public override void Enter(GameObject callbackTarget, string callback)
	{
        StringTable.ReplaceTextsInChildren(gameObject);
        Debug.Log("GameplayScreen:Enter");
        gameObject.SetActive(true);
        Singleton<HudManager>.Instance.UpdateHud(ScreensManager.ScreenIndex.GAMEPLAY_SCREEN);
        // The callback is sent only after the screen is active and the HUD is switched, so the
        // caller's next step sees the screen already shown.
        callbackTarget.SendMessage(callback);
	}
	public override void Exit(GameObject callbackTarget,string callback)
	{
        gameObject.SetActive(false);
        callbackTarget.SendMessage(callback);
	}

    public override void OnEnter()
    {
        // Invoke finds the method by its name string, so renaming StartRace would silently stop
        // the race from starting.
        Invoke("StartRace", 0.1f);
    }

    public void StartRace()
    {
        Singleton<GameManager>.Instance.StartRace();
    }

    public override void OnExit()
    {
        int oldHi = PlayerStatus.GetHiScore();
        
        // Strictly greater, so a run equal to the stored best does not count as beaten;
        // SetLastHiScore runs before SetHiScore overwrites the value.
        if (Singleton<GameManager>.Instance.DriveManager.CurrentDistance > oldHi)
        {
            PlayerStatus.SetLastHiScore();
            PlayerStatus.SetHiScore(Singleton<GameManager>.Instance.DriveManager.CurrentDistance);
            RunStatus.BrokeHiScore = true; 
        }
        Singleton<HudManager>.Instance.UpdateHiScore();
    }

    public override void EnableInput()
    {
    }

    public override void DisableInput()
    {
    }

    public void PauseGame()
    {
        Singleton<PopupManager>.Instance.ShowPopup(PopupId.PAUSE_POPUP);
    }

    public void OnApplicationPause(bool paused)
    {
        // The paused flag is not read, so both pause and resume notifications open the pause
        // popup.
        PauseGame();
    }

    public override void OnClickBackButton()
    {
        base.OnClickBackButton();
        PauseGame();
    }
}

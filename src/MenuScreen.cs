/*
 * Main menu screen. It caches the coin count, applies the SFX volume preference on wake, and takes
 * part in the ScreensManager's enter/exit handshake.
 */
using UnityEngine;

public class MenuScreen : BaseScreen
{
	private int coinsNumber;

	public void Awake()
	{
        // Cache coins
        coinsNumber = PlayerStatus.GetCoins();

        // Set sfx volume from preferences
        AudioController.SetCategoryVolume( "SFX" , PlayerStatus.IsSFXEnabled() ? 1 : 0);
    }

	public override void Enter(GameObject callbackTarget, string callback)
	{
        // The callback is sent before this object is activated and before the HUD update, so the
        // manager's OnEnterFinish runs first.
        callbackTarget.SendMessage(callback);

        gameObject.SetActive(true);

        Singleton <HudManager>.Instance.UpdateHud(ScreensManager.ScreenIndex.MAIN_MENU_SCREEN);
	}

	public override void Exit(GameObject callbackTarget, string callback)
	{
		Debug.Log( "MenuScreen:Exit" ); 
            
                // Deactivation comes before the callback so the manager can switch to the next
                // screen.
                gameObject.SetActive(false);

				callbackTarget.SendMessage(callback);
                StringTable.ReplaceTextsInChildren( this.gameObject );
	}

	public override void OnEnter()
	{		
	}

	public override void OnExit()
	{
	}

	public override void EnableInput()
	{
	}

	public override void DisableInput()
	{
	}

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
        }
    }

    public void OnMouseUpAsButton()
    {
        // Tapping the menu starts play only while no popup is open.
        if(Singleton<PopupManager>.Instance.CurrentPopup == null)
        {
            Singleton<HudManager>.Instance.OnClickPlay();
        }
    }
}

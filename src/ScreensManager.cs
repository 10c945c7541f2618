/*
 * Switches between screens stored in a list indexed by ScreenIndex. Each switch is a handshake:
 * the old screen's Exit calls back OnExitFinish, which activates the new screen and calls its
 * Enter, which calls back OnEnterFinish to unlock further switches.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreensManager : Singleton <ScreensManager>
{
    /// <summary>
    /// Values are used as list indices, so their order must match the screens list in the
    /// inspector.
    /// </summary>
    public enum ScreenIndex
    {
        MAIN_MENU_SCREEN,
        GAMEPLAY_SCREEN,
        INTER_GAME_SCREEN,
        GARAGE_SCREEN,
        RANKING_SCREEN,
        OPTIONS_SCREEN,
        PAUSE_SCREEN,
        SORT_CAR_SCREEN,
        PRIZE_SCREEN			
	}
	
	[SerializeField]
	private List <BaseScreen> screens;
	
	private BaseScreen currentScreen;
	private BaseScreen nextScreen;
	
	private ScreenIndex previousScreenIndex;
	private ScreenIndex currentScreenIndex;
	
	/// <summary>
	/// Set for a whole transition; requests made meanwhile are dropped, not queued.
	/// </summary>
	private bool changingScreen;

    public void Start()
	{
		nextScreen = screens[ 0 ];
		ChangeScreen( ScreenIndex.MAIN_MENU_SCREEN );
	}
	
	public void ChangeScreen( ScreenIndex screenIndex )
	{
		if( changingScreen )
		{
			return;
		}
		
		changingScreen = true;
		
		// Only the first switch finds currentScreen null and skips the exit step.
		if( currentScreen != null && currentScreen != nextScreen )
		{
			currentScreen.DisableInput();

			nextScreen = screens[ ( int )screenIndex ];
			nextScreen.DisableInput();
			
			previousScreenIndex = currentScreenIndex;
			currentScreenIndex = screenIndex;
			
			// The callback is sent by name, so it must match the method name below.
			currentScreen.Exit( gameObject , "OnExitFinish" );
		}
		else
		{
			nextScreen = screens[ ( int )screenIndex ];
			nextScreen.DisableInput();
			
			OnExitFinish();
		}
	}
	
	public void OnExitFinish()
	{
		if( currentScreen != null )
		{
			currentScreen.OnExit();
		}
		
		if( currentScreen != null )
		{
			currentScreen.gameObject.SetActive( false );
		}
		
		currentScreen = nextScreen;
		
		currentScreen.gameObject.SetActive( true );
		currentScreen.Enter( gameObject , "OnEnterFinish" );
		
		// Cleared here, so the current != next test holds on the next switch.
		nextScreen = null;
	}
	
	public void OnEnterFinish()
	{
		currentScreen.OnEnter();
		
		// Cleared before enabling input, so input can trigger a new switch.
		changingScreen = false;
		
		currentScreen.EnableInput();
	}

    void Update()
    {
        // The back key goes to the top popup, else to the current screen.
        if( Input.GetKeyDown( KeyCode.Escape ) )
        {
            if( Singleton<PopupManager>.Instance.CurrentPopup != null )
                Singleton<PopupManager>.Instance.CurrentPopup.OnClickBackButton();
            else
                currentScreen.OnClickBackButton();
        }
    }

    public void OnChangeLanguage()
    {
        foreach(var screen in screens)
        {
            screen.OnChangeLanguage();
        }
    }
	
	public ScreenIndex CurrentScreenIndex
	{
		get
		{
			return currentScreenIndex;
		}
	}
	
	public ScreenIndex PreviousScreenIndex
	{
		get
		{
			return previousScreenIndex;
		}
	}
	
	public BaseScreen CurrentScreen
	{
		get
		{
			return currentScreen;
		}
	}
}

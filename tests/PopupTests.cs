/*
 * Drives the game's popups through the test host's text commands and checks the visible objects,
 * PopupManager's current popup, Time.timeScale and saved PlayerPrefs. The pause tests share
 * CountdownResumes, which must be called right after the pause popup is dismissed, because it
 * expects the counting popup to be showing "3". The rate-me, message and language tests open a
 * popup by command or by a PopupManager call, tap its buttons, and then check callbacks, host
 * output and saved settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
	/// <summary>
	/// Has no test attribute, so it runs only when called. The label starts at "3" and reads "2"
	/// after 1.1 s while time stays frozen; 2 s more (3.1 s in all) is past the countdown, so the
	/// time scale is back to 1 and no popup remains.
	/// </summary>
	void CountdownResumes()
	{
		Assert.Equal(PopupId.COUNTING_POPUP, PopupManager.Instance.CurrentPopupId);
		Assert.Equal("3", Text("CountLabel"));
		host.Run("wait 1.1");
		Assert.Equal("2", Text("CountLabel"));
		Assert.Equal(0f, Time.timeScale);
		host.Run("wait 2");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(PopupManager.Instance.CurrentPopup);
	}

	/// <summary>
	/// A button tap, the Escape key and the host's pause command must each lead to the same pause
	/// popup.
	/// </summary>
	[Theory]
	[InlineData("tap PauseButton")]
	[InlineData("key Escape 1")]
	[InlineData("pause")]
	public void PausingFreezesTimeUntilATapAndTheCountdown(string command)
	{
		StartRun();
		host.Run(command);
		Assert.Equal(PopupId.PAUSE_POPUP, PopupManager.Instance.CurrentPopupId);
		Assert.Equal(0f, Time.timeScale);
		// The z value taken before a one-second wait proves the car cannot move while the time
		// scale is 0.
		float z = Car.transform.position.z;
		host.Run("wait 1");
		Assert.Equal(z, Car.transform.position.z);
		// A tap anywhere on the pause popup starts the countdown instead of resuming at once.
		host.Run("tap");
		CountdownResumes();
		host.Run("wait 0.5");
		Assert.True(Car.transform.position.z > z);
	}

	[Fact]
	public void TheBackKeyOnThePausePopupResumes()
	{
		StartRun();
		host.Run("key Escape 1");
		// The second Escape lands on the pause popup itself and dismisses it the same way a tap
		// does.
		host.Run("key Escape 1");
		CountdownResumes();
	}
}

public class RateMeTests : GameTest
{
	[Fact]
	public void StarsYesNoAndNever()
	{
		host.Run("popup RATE_ME_POPUP");
		// Passing false skips inactive children, so this counts only the lit stars; the popup
		// opens with 3 lit.
		int Lit() { return Find("RateMePopup").GetComponentsInChildren<Transform>(false).Count(t => t.name == "StarOn"); }
		Assert.Equal(3, Lit());
		host.Run("tap Star5");
		Assert.Equal(5, Lit());
		host.Run("tap Star2");
		Assert.Equal(2, Lit());
		Assert.DoesNotContain("[url]", Output("tap YesButton"));
		Assert.Null(PopupManager.Instance.CurrentPopup);
		Assert.False(PlayerStatus.ShouldShowRateMePopup());

		host.Run("popup RATE_ME_POPUP");
		host.Run("tap Star4");
		Assert.Contains("[url] market://details?id=com.example.game", Output("tap YesButton"));

		host.Run("popup RATE_ME_POPUP");
		Assert.True(Find("YesNoGroup").activeSelf);
		host.Run("tap NoButton");
		Assert.Null(PopupManager.Instance.CurrentPopup);
		// The count is 3 after three showings; on the fourth showing the yes/no group is gone and
		// only Never is left.
		Assert.Equal(3, PlayerStatus.RateMePopupDisplayedTimes());
		host.Run("popup RATE_ME_POPUP");
		Assert.Null(GameObject.Find("YesNoGroup"));
		host.Run("tap NeverButton");
		Assert.Null(PopupManager.Instance.CurrentPopup);
	}
}

public class MessagePopupTests : GameTest
{
	[Fact]
	public void OneAndTwoButtonsRunTheirCallbacksAndStack()
	{
		string pressed = "";
		PopupManager.Instance.ShowMessagePopup("Title", "Text", "OK", () => pressed += "one");
		Assert.Null(GameObject.Find("ButtonTwo"));
		Assert.Equal("OK", Text("MessagePopup/ButtonOne/Text"));
		// The second popup stacks on the first, and with two buttons ButtonOne moves to x = -3.
		PopupManager.Instance.ShowMessagePopup("Title", "Text", "A", () => pressed += "A", "B", () => pressed += "B");
		Assert.Equal(2, Object.FindObjectsOfType<MessagePopup>().Length);
		Assert.Equal(-3f, Find("ButtonOne").transform.position.x);
		host.Run("tap ButtonTwo");
		host.Run("tap ButtonOne");
		// Taps act on the top popup and leave it open, so the order of presses gives "BA".
		Assert.Equal("BA", pressed);
		Assert.Equal("B", Text("MessagePopup/ButtonTwo/Text"));
		// Removing the top popup keeps the blocker up because the first popup is still open; its
		// button then appends "one".
		PopupManager.Instance.RemovePopup();
		Assert.True(Find("ScreenBlocker").activeSelf);
		host.Run("tap ButtonOne");
		Assert.Equal("BAone", pressed);

		PopupManager.Instance.RemovePopup();
		Assert.Null(GameObject.Find("ScreenBlocker"));
		// Once the last popup is gone the blocker is too; the host opens a two-button popup whose
		// second button logs and closes it.
		host.Run("popup MESSAGE_POPUP 2");
		Assert.Contains("[host] button two", Output("tap ButtonTwo"));
		Assert.Equal(PopupId.NO_POPUP, PopupManager.Instance.CurrentPopupId);
	}
}

public class LanguagesTests : GameTest
{
	[Fact]
	public void PortugueseAndEnglishSwitchTheTexts()
	{
		host.Run("popup LANGUAGES_POPUP");
		Assert.Equal("Language", Text("LanguagesPopup/TitleLabel"));
		// Choosing pt_br saves Portuguese and replaces the language popup with a single, already
		// translated options popup.
		host.Run("tap pt_br");
		Assert.Equal(SystemLanguage.Portuguese.ToString(), PlayerPrefs.GetString(GameConstants.LANGUAGE_SAVE_NAME));
		Assert.Equal(PopupId.OPTIONS_POPUP, PopupManager.Instance.CurrentPopupId);
		Assert.Single(Object.FindObjectsOfType<BasePopup>());
		Assert.Equal("Opções", Text("OptionsPopup/TitleLabel"));

		host.Run("tap OptionsPopup/CloseButton");
		Assert.Equal(PopupId.NO_POPUP, PopupManager.Instance.CurrentPopupId);
		tk2dTextMesh menuTitle = Find("MenuScreen/TitleLabel").GetComponent<tk2dTextMesh>();
		// The menu title still holds its raw key until the menu is tapped, and then shows the
		// Portuguese text.
		Assert.Equal("TAP_TO_PLAY", menuTitle.text);
		host.Run("tap MenuScreen");
		Assert.Equal("Toque para jogar", menuTitle.text);

		host.Run("popup LANGUAGES_POPUP");
		host.Run("tap en");
		Assert.Equal("Options", Text("OptionsPopup/TitleLabel"));
	}
}

using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh scene, empty saved progress and a fixed random seed.</summary>
public abstract class GameTest
{
	protected readonly Host host;

	protected GameTest(string scene = "game")
	{
		PlayerPrefs.DeleteAll();
		Random.InitState(7);
		RunStatus.Reset();
		Analytics.Events.Clear();
		AudioController.Played.Clear();
		AppExists.Installed.Clear();
		LocalNotifications.ScheduledList.Clear();
		Prepare();
		host = new Host(scene) { ThrowErrors = true };
	}

	/// <summary>Saved state a test sets before the game starts.</summary>
	protected virtual void Prepare() { }

	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static string Text(string name) { return Find(name).GetComponent<tk2dTextMesh>().text; }
	protected static GameObject Car { get { return DriveManager.Instance.Car; } }
	protected static bool Sent(string analyticsEvent) { return Analytics.Events.Any(e => e.Key == analyticsEvent); }

	/// <summary>What a host command prints.</summary>
	protected string Output(string command) { return Printed(() => host.Run(command)); }

	/// <summary>What an action prints.</summary>
	internal static string Printed(System.Action action)
	{
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		try { action(); }
		finally { System.Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>Starts a run from the menu and drives for the given seconds.</summary>
	protected void StartRun(float seconds = 3)
	{
		host.Tap("MenuScreen");
		host.Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}
}

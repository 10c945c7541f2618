using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using RacingGameKit.RGKCar;

/// <summary>
/// The host program: plays Unity's part. It builds a scene, runs frames of 0.02 s and turns typed
/// commands (one a line, see README) into what Unity would deliver to the scripts.
/// </summary>
public class Host
{
	public static void Main(string[] args)
	{
		Host host = new Host(args.Length > 0 ? args[0] : "game");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			host.Run(line);
		host.Run("quit");
	}

	public Host(string scene = "game")
	{
		EngineHost.Clear();
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		if (scene == "lanteno")
		{
			Examples.RunLanteNo(this);
			return;
		}
		EngineHost.LoadScene(scene == "minigame" ? (Action)Examples.BuildMinigame : GameScene.Build);
		// Unity shows the scene's first frame at once.
		EngineHost.Frame();
	}

	/// <summary>Tests set it: an error then fails the call instead of being printed.</summary>
	public bool ThrowErrors;

	/// <summary>Runs one typed command; a wrong line prints an error and play goes on.</summary>
	public void Run(string line)
	{
		string[] w = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "frames": Frames(int.Parse(w[1])); break;
				case "wait": Frames((int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / EngineHost.DefaultStep)); break;
				case "tap": Tap(w.Length > 1 ? w[1] : null); break;
				case "hold": Hold(w[1] == "left", int.Parse(w[2])); break;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), int.Parse(w[2])); break;
				case "hit": Hit(w[1], w.Length > 2 ? w[2] : null); break;
				case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
				case "popup": Popup((PopupId)Enum.Parse(typeof(PopupId), w[1], true), w.Length > 2 ? int.Parse(w[2]) : 1); break;
				case "pause": EngineHost.Broadcast("OnApplicationPause", true); break;
				case "resume": EngineHost.Broadcast("OnApplicationPause", false); break;
				case "quit": EngineHost.Broadcast("OnApplicationQuit"); break;
				case "show": Console.WriteLine(w.Length > 1 ? Show(Find(w[1])) : Show()); break;
				default: throw new ArgumentException("unknown command " + w[0]);
			}
		}
		catch (Exception e) when (!ThrowErrors)
		{
			Console.WriteLine("[error] " + line.Trim() + ": " + (e is IndexOutOfRangeException ? "missing argument" : e.Message));
		}
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count; i++) EngineHost.Frame();
	}

	/// <summary>Mouse down one frame and up the next; on a named object (which needs an enabled
	/// collider, as Unity's mouse events do) OnMouseDown, OnMouseUp, OnMouseUpAsButton and its
	/// tk2dUIItem click.</summary>
	public void Tap(string objectName = null)
	{
		GameObject target = objectName == null ? null : Find(objectName);
		Collider collider = target ? target.GetComponent<Collider>() : null;
		if (target && !(collider && collider.enabled))
			throw new ArgumentException(objectName + " takes no taps (no enabled collider)");
		Input.SetMouseButton(true);
		if (target) target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		EngineHost.Frame();
		Input.SetMouseButton(false);
		if (target && target.activeInHierarchy)
		{
			target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			tk2dUIItem item = target.GetComponent<tk2dUIItem>();
			if (item) item.Click();
		}
		EngineHost.Frame();
	}

	/// <summary>Holds the mouse on the left or right half of the screen for some frames, then
	/// releases it for one.</summary>
	public void Hold(bool left, int frames)
	{
		Input.mousePosition = new Vector3(left ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2, 0);
		Input.SetMouseButton(true);
		Frames(frames);
		Input.SetMouseButton(false);
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		EngineHost.Frame();
	}

	public void Key(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		Frames(frames);
		Input.SetKey(key, false);
		EngineHost.Frame();
	}

	/// <summary>The nearest active object with a collider whose name has word touches the
	/// player's car, or the object named other.</summary>
	public void Hit(string word, string other = null)
	{
		GameObject car = DriveManager.Instance.Car;
		Collider against = other != null ? Find(other).GetComponentInChildren<Collider>()
			: car ? car.transform.Find("Chassis").GetComponentInChildren<Collider>() : null;
		if (!against) throw new ArgumentException("no car to hit");
		Vector3 from = against.transform.position;
		Collider hit = UnityEngine.Object.FindObjectsOfType<Collider>()
			.Where(c => c.enabled && c.name.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0 && c.transform.root != against.transform.root)
			.OrderBy(c => Vector3.Distance(c.transform.position, from)).FirstOrDefault();
		if (!hit) throw new ArgumentException("nothing named " + word + " to hit");
		EngineHost.Touch(hit, against);
	}

	public void Popup(PopupId id, int buttons = 1)
	{
		if (id == PopupId.GIFT_POPUP)
			PopupManager.Instance.ShowGiftPopup(HostCallbacks.Target, "OnGiftClosed");
		else if (id == PopupId.MESSAGE_POPUP && buttons == 2)
			PopupManager.Instance.ShowMessagePopup("Message", "Two buttons", "One", () => HostCallbacks.Close("button one"), "Two", () => HostCallbacks.Close("button two"));
		else if (id == PopupId.MESSAGE_POPUP)
			PopupManager.Instance.ShowMessagePopup("Message", "One button", "OK", () => HostCallbacks.Close("button one"));
		else
			PopupManager.Instance.ShowPopup(id);
	}

	/// <summary>The newest active object (the top one, as popups stack) by its name, or by its name
	/// with Unity's "(Clone)" suffix; a path such as OptionsPopup/TitleLabel names a child.</summary>
	public static GameObject Find(string name)
	{
		string[] path = name.Split('/');
		GameObject g = EngineHost.AllObjects.LastOrDefault(o => o.activeInHierarchy && (o.name == path[0] || o.name == path[0] + "(Clone)"));
		for (int i = 1; g && i < path.Length; i++)
		{
			Transform child = g.transform.Find(path[i]);
			g = child && child.gameObject.activeInHierarchy ? child.gameObject : null;
		}
		if (!g) throw new ArgumentException("no active object " + name);
		return g;
	}

	public string Show()
	{
		DriveManager drive = DriveManager.Instance;
		RoadTileManager road = RoadTileManager.Instance;
		GameObject car = drive.Car;
		return "screen=" + ScreensManager.Instance.CurrentScreenIndex + " popup=" + PopupManager.Instance.CurrentPopupId
			+ " timeScale=" + F(Time.timeScale) + " coins=" + PlayerStatus.GetCoins() + " hiScore=" + PlayerStatus.GetHiScore()
			+ " distance=" + drive.CurrentDistance
			+ " car=" + (car ? F(car.transform.position.x) + "," + F(car.transform.position.y) + "," + F(car.transform.position.z) : "none")
			+ " speed=" + (car ? F(car.GetComponent<RGKCar_Engine>().SpeedAsKM) : "0")
			+ " tiles=" + road.onUseRoadtileList.Count + " water=" + road.onUseWatertileList.Count;
	}

	public static string Show(GameObject g)
	{
		Vector3 p = g.transform.position;
		string line = g.name + ": active=" + g.activeInHierarchy + " pos=" + F(p.x) + "," + F(p.y) + "," + F(p.z);
		tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
		tk2dSlicedSprite sprite = g.GetComponent<tk2dSlicedSprite>();
		if (text) line += " text=\"" + text.text + "\" color=" + text.color;
		if (sprite) line += " size=" + F(sprite.dimensions.x) + "," + F(sprite.dimensions.y) + " color=" + sprite.color;
		return line;
	}

	static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
}

/// <summary>The host's own receiver for the popups' callbacks: it prints what it is told.</summary>
public class HostCallbacks : MonoBehaviour
{
	public static GameObject Target
	{
		get
		{
			GameObject g = GameObject.Find("HostCallbacks");
			if (!g) g = new GameObject("HostCallbacks").AddComponent<HostCallbacks>().gameObject;
			return g;
		}
	}

	public static void Print(string what) { Console.WriteLine("[host] " + what); }

	/// <summary>A message popup's callback: prints, then closes the popup as a caller of ShowMessagePopup does.</summary>
	public static void Close(string what) { Print(what); PopupManager.Instance.RemovePopup(); }

	void OnGiftClosed() { Print("gift closed"); }
}

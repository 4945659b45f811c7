using System;
using System.Globalization;
using System.Linq;
using Prime31;
using TabTale.Plugins.PSDK;
using UnityEngine;

/// <summary>
/// Plays the engine's part for the example and the tests: starts the game, turns typed commands
/// into the touches, keys and answers the game would get, runs frames, and prints the screen.
/// </summary>
public static class Host
{
	const float SwipeLength = 20f;

	/// <summary>Builds the first scene with the global object, then loads the main menu.</summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel("Start");
		Engine.Step();
		Application.LoadLevel("Main Menu");
		Engine.Step();
	}

	/// <summary>Plays one command; every command but wait and show then runs one frame.</summary>
	public static void Do(string line)
	{
		string[] words = line.Trim().Split(' ');
		if (words[0].Length == 0) { return; }
		Engine.Say("> " + line.Trim());
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
				case "wait": Engine.Run(Number(rest)); return;
				case "show": Show(); return;
				case "tap": Tap(rest); break;
				case "press": Mouse(rest, "OnMouseDown"); break;
				case "release": Mouse(rest, "OnMouseUp"); break;
				case "swipe": Swipe(rest); return;
				case "touch": Touch(rest); break;
				case "tilt": Engine.Tilt(Number(rest)); break;
				case "back": Engine.PressKey(KeyCode.Escape); break;
				case "alert": if (!EtceteraAndroid.Answer(rest)) { Engine.Say("(no open alert has the button " + rest + ")"); } break;
				case "ad": Ad(rest); break;
				case "notify": Notify(rest); break;
				case "send": Send(rest); break;
				default: Engine.Say("(unknown command: " + words[0] + ")"); return;
			}
		}
		catch (Exception e)
		{
			Engine.Say("Exception: " + (e.InnerException ?? e));
		}
		Engine.Step();
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>The active object NAME where a player could touch it, or null, said why.</summary>
	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Engine.Say("(no active object named " + name + ")"); }
		else if (!OnScreen(go))
		{
			Engine.Say("(" + name + " is not on screen)");
			return null;
		}
		return go;
	}

	/// <summary>A touch reaches a plain object only through its enabled collider.</summary>
	static bool Touchable(GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && collider.enabled) { return true; }
		Engine.Say("(" + go.name + " takes no touch now)");
		return false;
	}

	static void Tap(string name)
	{
		GameObject go = Find(name);
		if (go == null) { return; }
		TappableControl control = go.GetComponent<TappableControl>();
		if (control != null)
		{
			if (!control.Tap()) { Engine.Say("(" + name + " did not take the tap)"); }
			return;
		}
		if (!Touchable(go)) { return; }
		go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
	}

	static void Mouse(string name, string message)
	{
		GameObject go = Find(name);
		if (go != null && Touchable(go)) { go.SendMessage(message, SendMessageOptions.DontRequireReceiver); }
	}

	/// <summary>A quick drag on the touch area: down, a tenth of a second, up well away.</summary>
	static void Swipe(string direction)
	{
		GameObject area = Find("InputScript");
		if (area == null || !Touchable(area)) { Engine.Step(); return; }
		Vector3 way = direction == "up" ? Vector3.up : direction == "down" ? Vector3.down : direction == "left" ? Vector3.left : Vector3.right;
		Camera camera = Camera.main;
		Vector3 start = area.transform.position;
		Engine.Mouse(camera.WorldToScreenPoint(start));
		area.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		Engine.Run(0.1f);
		Engine.Mouse(camera.WorldToScreenPoint(start + way * SwipeLength));
		area.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		Engine.Step();
	}

	/// <summary>One frame of a touch at the object's point on the GUI camera's screen.</summary>
	static void Touch(string text)
	{
		int cut = text.LastIndexOf(' ');
		GameObject go = Find(text.Substring(0, cut));
		Camera camera = GameObject.Find("GUI Camera").GetComponent<Camera>();
		if (go == null) { return; }
		Vector3 point = camera.WorldToScreenPoint(go.transform.position);
		TouchPhase phase = text.Substring(cut + 1) == "began" ? TouchPhase.Began : TouchPhase.Ended;
		Engine.Touch(new Touch { position = new Vector2(point.x, point.y), phase = phase });
	}

	static void Ad(string what)
	{
		bool closed = what == "close" ? PSDKMgr.CloseAd() : PSDKMgr.CloseRewardedAd(what == "reward yes");
		if (!closed) { Engine.Say("(no such ad is open)"); }
	}

	static void Notify(string text)
	{
		int cut = text.IndexOf('|');
		NotificationServer.Hold(text.Substring(0, cut), text.Substring(cut + 1));
	}

	/// <summary>The longest leading words that name an active object are its name; the next word
	/// is the message and a last one its argument (a number when it reads as one).</summary>
	static void Send(string text)
	{
		string[] words = text.Split(' ');
		for (int count = words.Length - 1; count > 0; count--)
		{
			GameObject go = GameObject.Find(string.Join(" ", words.Take(count)));
			if (go == null || words.Length - count > 2) { continue; }
			if (words.Length - count == 1) { go.SendMessage(words[count]); return; }
			string word = words[count + 1];
			int whole;
			float real;
			object argument = int.TryParse(word, out whole) ? whole : float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out real) ? (object)real : word;
			go.SendMessage(words[count], argument);
			return;
		}
		Engine.Say("(no active object for: send " + text + ")");
	}

	/// <summary>Not scaled to nothing and not inside a hidden panel.</summary>
	static bool Visible(Transform t)
	{
		UIPanel panel = t.GetComponent<UIPanel>();
		if (t.localScale.x == 0 || (panel != null && !panel.IsShown)) { return false; }
		return t.parent == null || Visible(t.parent);
	}

	/// <summary>Visible, and inside the view of an enabled camera that shows its layer.</summary>
	static bool OnScreen(GameObject go)
	{
		return Visible(go.transform) && UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Any(camera => camera.enabled
			&& (camera.cullingMask & 1 << go.layer) != 0 && InView(camera.WorldToScreenPoint(go.transform.position)));
	}

	static bool InView(Vector3 point)
	{
		return point.x >= 0 && point.x <= Engine.ScreenWidth && point.y >= 0 && point.y <= Engine.ScreenHeight;
	}

	/// <summary>Prints what the player would see, and the game's figures.</summary>
	public static void Show()
	{
		Engine.Say("scenes: " + string.Join(", ", Engine.LoadedScenes));
		GameObject guiCamera = GameObject.Find("GUI Camera");
		if (guiCamera != null)
		{
			Vector3 at = guiCamera.transform.position;
			GameObject screen = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
				.Where(t => t.parent == null && t.name.EndsWith("Screen") && Math.Abs(t.position.x - at.x) < 0.5f && Math.Abs(t.position.y - at.y) < 0.5f)
				.Select(t => t.gameObject).FirstOrDefault();
			Engine.Say("GUI camera on: " + (screen != null ? screen.name : at.ToString()));
		}
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>().Where(t => t.text.Length > 0 && OnScreen(t.gameObject)))
		{
			Engine.Say("text " + text.name + ": " + text.text.Replace("\n", " / "));
		}
		string[] panels = UnityEngine.Object.FindObjectsOfType(typeof(UIPanel)).Cast<UIPanel>().Where(p => p.IsShown).Select(p => p.name).ToArray();
		Engine.Say("panels shown: " + (panels.Length > 0 ? string.Join(", ", panels) : "none"));
		OpenedAlert alert = EtceteraAndroid.OpenAlert;
		if (alert != null) { Engine.Say("alert: " + alert.Title + " | " + alert.Message + " [" + string.Join("] [", alert.Buttons) + "]"); }
		if (PSDKMgr.OpenAd != null) { Engine.Say("ad open: " + PSDKMgr.OpenAd); }
		if (PSDKMgr.RewardedAdOpen) { Engine.Say("ad open: rewarded video"); }
		Engine.Say("game: state " + Game.gameState + ", event " + Game.gameType + ", athlete " + (Game.PlayerName)Game.currentPlayerIndex
			+ ", kids mode " + (Game.isKidsModeOn ? "on" : "off") + ", tutorial " + (Game.isTutorialOn == 1 ? "on" : "off")
			+ (Game.isTrampolineEndlessModeOn || Game.isBeamBalanceEndlessModeOn ? ", endless" : string.Empty)
			+ ", sound " + Game.soundStatus + ", music " + Game.musicStatus + ", time scale " + Time.timeScale);
		if (UnityEngine.Object.FindObjectOfType<LevelManager>() != null)
		{
			Engine.Say("round " + (LevelManager.currentRoundIndex + 1) + " of " + LevelManager.totalNumberOfRounds
				+ ": jumping " + LevelManager.jumpingScore + ", stunts " + LevelManager.stuntScore + ", landing " + LevelManager.landingScore
				+ ", round total " + LevelManager.currentRoundTotalScore + ", total " + LevelManager.totalScore
				+ ", medals " + string.Join("/", LevelManager.medalsAwarded)
				+ ", tries vault " + SpringBoardGUI.numberOfTriesLeft + " beam " + BeamBalanceGUI.numberOfTriesLeft
				+ ", trampoline jumps " + TrampolineGameController.numberOfJumpDone + " faults " + TrampolineGameController.numberOfFaults);
		}
		if (UnityEngine.Object.FindObjectOfType<BalanceMeter>() != null && GameObject.Find("Player") != null)
		{
			Engine.Say("beam: balance " + BalanceMeter.balance.ToString("0.00", CultureInfo.InvariantCulture) + ", jumps " + BeamBalanceGameController.numberOfJumpDone
				+ ", tricks in a row " + BeamBalanceGameController.numberOfTricksInARow + ", athlete at " + GameObject.Find("Player").transform.position);
		}
	}
}

// The start: a short host program that does the engine's part. It builds each scene's objects in
// code with the game's scripts attached (art and sounds are named placeholders), runs the frames at
// a fixed step and reads one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;

public static class Program {
	const float ridePace = 100;  // units a second that `ride` moves the bike
	/// <summary>
	/// Made by the first Start only and kept for the process, because HttpClient.DefaultProxy is
	/// process-wide; each later Start only gives it a new link.
	/// </summary>
	static AdServer ads;

	public static void Main (string[] args) {
		Start(args.Length > 0 ? args[0] : "https://example.com/offer");
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	// Points ads.example at the ad server's stand-in, with the link it gives for a click, and
	// loads "Main Menu".
	public static void Start (string adLink) {
		if (ads == null) {
			ads = new AdServer(adLink);
			// Every HttpClient made after this, such as the one WWW makes on its first request,
			// sends its requests to this local port.
			HttpClient.DefaultProxy = new WebProxy("127.0.0.1", ads.port);
		}
		ads.link = adLink;
		Engine.Register("Main Menu", MainMenuScene);
		Engine.Register("BikeSelection", BikeSelectionScene);
		Engine.Register("Level1", Level1Scene);
		Engine.Register("Hills", HillsScene);
		Engine.Register("GameOver", GameOverScene);
		Engine.Load("Main Menu");
		// 0.1 s at the 1/60 s step rounds to 6 frames, enough for each new script's Start and
		// first Update before the first command.
		Engine.Run(0.1f);
	}

	public static void Run (string line) {
		string[] words = line.Trim().Split(' ');
		// Everything after the first word, trimmed, so a name with spaces such as "Main Menu"
		// stays whole; an empty line gives words[0] "" and reaches the usage text.
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try {
			switch (words[0]) {
			case "scene":
				// LoadLevel only records the name, and the scene is built at the end of the next
				// frame, so these six frames both load it and give it five frames of its own.
				Application.LoadLevel(rest);
				Engine.Run(0.1f);
				break;
			case "tap":
				GameObject tapped = Named(rest);
				// A tap does both at once before one frame runs: it sets the mouse position and
				// button-up for scripts that ray-cast in Update, and it sends OnClick straight to
				// the object's scripts.
				Input.mousePosition = tapped.transform.position;
				Input.mouseButtonUp = true;
				tapped.SendMessage("OnClick");
				Engine.Frame();
				break;
			case "key":
				// An unknown key name makes Enum.Parse throw, which the catch below prints; the
				// key counts as held for this one frame only.
				Input.keyHeld = (KeyCode)Enum.Parse(typeof(KeyCode), rest);
				Engine.Frame();
				break;
			case "wait":
				Engine.Run(Number(rest));
				break;
			case "ride":
				// The object tagged "car" must be active, or the null result throws here and only
				// its message is printed.
				Transform bike = GameObject.FindGameObjectWithTag("car").transform;
				// Moves the bike along z by at most 100/60 ≈ 1.67 units a frame, the last step
				// taking what is left: ride 100 is about 60 frames, and ride 0 or less runs none.
				for (float left = Number(rest); left > 0; left -= ridePace * Time.deltaTime) {
					bike.Translate(0, 0, Math.Min(left, ridePace * Time.deltaTime));
					Engine.Frame();
				}
				break;
			case "pref":
				Pref(words);
				break;
			case "send":
				// Takes exactly the second and third words, so the object name cannot contain a
				// space here, and no frame runs afterwards.
				Named(words[1]).SendMessage(words[2]);
				break;
			case "show":
				Show(Named(rest));
				break;
			default:
				Console.WriteLine("commands: scene NAME, tap NAME, key Escape, wait SECONDS, ride UNITS, pref KEY [VALUE], send NAME METHOD, show NAME");
				break;
			}
		} catch (Exception e) {
			Console.WriteLine(e.Message);
		}
	}

	static float Number (string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject Named (string name) {
		GameObject o = Engine.Find(name);
		if (o == null)
			throw new ArgumentException("no object \"" + name + "\"");
		return o;
	}

	// An int, a float (with a decimal point) or a string, by its form.
	static void Pref (string[] words) {
		int whole;
		// With only a key, prints what is stored or "(not set)", with numbers in invariant form.
		if (words.Length == 2)
			Console.WriteLine(words[1] + " = " + Convert.ToString(PlayerPrefs.Stored(words[1]) ?? "(not set)", CultureInfo.InvariantCulture));
		else if (int.TryParse(words[2], out whole))
			PlayerPrefs.SetInt(words[1], whole);
		else if (words[2].Contains('.'))
			PlayerPrefs.SetFloat(words[1], Number(words[2]));
		else
			PlayerPrefs.SetString(words[1], string.Join(" ", words.Skip(2)));
	}

	static void Show (GameObject o) {
		string shown = o.name + (o.activeSelf ? " active" : " inactive") + " at " + o.transform.position;
		if (o.GetComponent<TextMesh>() != null)
			shown += ", text \"" + o.GetComponent<TextMesh>().text + "\"";
		if (o.GetComponent<Animation>() != null)
			shown += ", playing " + (o.GetComponent<Animation>().playing ?? "nothing");
		if (o.GetComponent<AudioSource>() != null)
			shown += ", volume " + o.GetComponent<AudioSource>().volume;
		foreach (MonoBehaviour s in o.GetComponents<MonoBehaviour>())
			foreach (FieldInfo f in s.GetType().GetFields().Where(f => f.FieldType == typeof(Material))) {
				Material m = (Material)f.GetValue(s);
				shown += ", " + f.Name + " " + m.color + (m.mainTexture == null ? "" : " " + m.mainTexture.width + "x" + m.mainTexture.height);
			}
		Console.WriteLine(shown);
	}

	static GameObject Thing (string name, float x = 0, float y = 0, float z = 0) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Hidden (string name) {
		GameObject o = Thing(name);
		// An inactive object gets no Start or Update, takes no part in ray casts or triggers, and
		// is not found by tag.
		o.SetActive(false);
		return o;
	}

	static GameObject Box (GameObject o, float width, float depth, bool trigger) {
		Collider c = o.AddComponent<Collider>();
		// The box is centred on the object: width along x, a fixed 20 along y, depth along z; taps
		// test only x and y, triggers all three.
		c.size = new Vector3(width, 20, depth);
		c.isTrigger = trigger;
		return o;
	}

	/// <summary>
	/// A solid 40-wide box, so a tap at the button's own position hits it; buttons sit 100 apart on
	/// x, so their boxes never meet.
	/// </summary>
	static GameObject Button (string name, float x, float y) { return Box(Thing(name, x, y), 40, 1, false); }

	static GameObject Animated (string name) { return Thing(name).AddComponent<Animation>().gameObject; }

	static GameObject Text (string name) { return Thing(name).AddComponent<TextMesh>().gameObject; }

	static GameObject[] Bikes () { return new[] { Hidden("bike0"), Hidden("bike1"), Hidden("bike2") }; }

	static GameObject Player () {
		GameObject bike = Box(Thing("bike", 102), 2, 2, false);
		bike.tag = "car";
		return bike;
	}

	// The road's trigger, with three slots a theme, 500 apart.
	static void Road<T> (params string[] themes) where T : MonoBehaviour {
		T road = Box(Thing("road", 102, 0, 250), 400, 2, true).AddComponent<T>();
		// Fields are looked up by name: theme "sea" fills sea_1, sea_11 and sea_111, at z 0, 500
		// and 1000, each object named as its field.
		foreach (string theme in themes)
			for (int i = 0; i < 3; i++) {
				string slot = theme + "_1" + new string('1', i);
				typeof(T).GetField(slot).SetValue(road, Thing(slot, 102, 0, 500 * i));
			}
	}

	// A traffic car: tagged "lexis", its collider the close-call zone.
	static GameObject Traffic (string name, float z) {
		GameObject car = Box(Thing(name, 113.8849f, 0, z), 30, 6, true);
		car.tag = "lexis";
		car.AddComponent<CloseCall>();
		return car;
	}

	static void MainMenuScene () {
		MainMenu menu = Thing("MainMenu", 0, -200).AddComponent<MainMenu>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.adio = new AudioClip("click");
		menu.playButton = Button("playButton", 0, 0);
		menu.bikeBtn = Button("bikeBtn", 100, 0);
		menu.moreappsButton = Button("moreappsButton", 200, 0);
		menu.exitDialog = Thing("exitDialog", 0, 84);
		menu.exitDialogYesButton = Button("exitDialogYesButton", 300, 84);
		menu.exitDialogNoButton = Button("exitDialogNoButton", 400, 84);
		menu.bikes = Bikes();
	}

	static void BikeSelectionScene () {
		BikesSelection selection = Thing("BikesSelection", 0, -200).AddComponent<BikesSelection>();
		selection.gameObject.AddComponent<AudioSource>();
		selection.adio = new AudioClip("click");
		selection.WhiteColor = Button("WhiteColor", 0, 0);
		selection.BlueColor = Button("BlueColor", 100, 0);
		selection.BlackColor = Button("BlackColor", 200, 0);
		selection.Backbtn = Button("Backbtn", 300, 0);
		selection.bikes = Bikes();
	}

	static void Level1Scene () {
		GameObject bike = Player();
		Road<pathgenerator>("sea", "hill", "snow", "desert");
		// The prefab is inactive, so it gets no frames itself; the copies TrafficController makes
		// from it carry these DriveScript values, including the same bike and indicator objects.
		GameObject prefab = Traffic("traffic", 0);
		prefab.SetActive(false);
		DriveScript drive = prefab.AddComponent<DriveScript>();
		drive.speed = 10;
		drive.bike = bike;
		drive.leftIndicator = Animated("trafficLeftIndicator");
		drive.rightIndicator = Animated("trafficRightIndicator");
		Thing("TrafficController").AddComponent<TrafficController>().traffic = prefab;
		TrafficAI car = Traffic("trafficCar", 400).AddComponent<TrafficAI>();
		car.speed = 10;
		car.leftIndicator = Animated("carLeftIndicator");
		car.rightIndicator = Animated("carRightIndicator");
		// Its x of 112 lies inside the 30-wide zones of traffic cars at x 113.8849, so those can
		// touch it.
		EnemyAI target = Box(Thing("target", 112, 3.353985f, 150), 4, 4, false).AddComponent<EnemyAI>();
		target.speed = 50;
		target.car = bike;
		target.completeChallege = Animated("completeChallenge");
		target.NextChallege = Animated("nextChallenge");
		target.Challenge = Animated("challenge");
		target.challange = Text("challengeText").GetComponent<TextMesh>();
		target.carColorMaterial = new Material();
	}

	static void HillsScene () {
		Player();
		Road<pathgenerator1>("hill");
	}

	static void GameOverScene () {
		GameOver over = Thing("GameOver", 0, -200).AddComponent<GameOver>();
		over.gameObject.AddComponent<AudioSource>();
		over.adio = new AudioClip("click");
		over.gameoverclip = new AudioClip("gameover");
		over.crash = Hidden("crash");
		over.timeUp = Hidden("timeUp");
		over.levelComplete = Hidden("levelComplete");
		over.loading = Hidden("loading");
		over.buttons = Thing("buttons");
		over.restartButton = Button("restartButton", 0, 0);
		over.mainMenuButton = Button("mainMenuButton", 100, 0);
		over.nextButton = Button("nextButton", 200, 0);
		over.earningTxt = Text("earningTxt");
		over.totalEarningTxt = Text("totalEarningTxt");
		over.coinTxt = Text("coinTxt");
		over.levelTxt = Text("levelTxt");
		over.dialog = Thing("dialog", 0, 50);
		over.dialogYesButton = Button("dialogYesButton", 300, 50);
		over.dialogNoButton = Button("dialogNoButton", 400, 50);
		// The banner sits four levels under its panels.
		Transform panel = null;
		foreach (string name in new[] { "adRoot", "adCamera", "adAnchor", "adPanel" }) {
			// Parents each new level to the one before, giving adRoot, adCamera, adAnchor,
			// adPanel; only the parent field is set, so no position changes.
			GameObject level = Thing(name);
			level.transform.parent = panel;
			panel = level.transform;
		}
		houseadnew banner = Thing("banner", 500, 0).AddComponent<houseadnew>();
		banner.transform.parent = panel;
		banner.tempmat = new Material();
	}
}

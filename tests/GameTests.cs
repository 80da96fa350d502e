/*
 * Drives the example host through its text commands and checks scene objects, stored preferences
 * and printed output with xUnit. The constructor clears preferences, sends Console output to a
 * writer and starts at "Main Menu". Run empties that writer first, so each call returns only what
 * its own commands printed. The helpers read positions, playing animations, texts and active flags
 * of objects found by name in the engine. Some tests set UnityEngine.Random.seed so that the
 * scripts' random choices repeat.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example in "Main Menu" with no stored preferences and types its commands.
public class GameTests {
	readonly StringWriter output = new StringWriter();

	public GameTests () {
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Program.Start("https://example.com/offer");
	}

	// What the commands print.
	string Run (params string[] commands) {
		// Emptied first, so the result covers only these commands.
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
			Program.Run(command);
		return output.ToString();
	}

	/// <summary>
	/// Find gives null for an absent name, so these helpers then throw and the test fails.
	/// </summary>
	static GameObject Find (string name) { return Engine.Find(name); }
	static Vector3 At (string name) { return Find(name).transform.position; }
	static string Playing (string name) { return Find(name).GetComponent<Animation>().playing; }
	static string Text (string name) { return Find(name).GetComponent<TextMesh>().text; }
	static bool[] Shown (params string[] names) { return names.Select(n => Find(n).activeSelf).ToArray(); }

	[Fact]
	public void MainMenuButtons () {
		// MainMenu has no collider, and OnClick sent to it prints nothing.
		Assert.Equal("", Run("tap MainMenu"));
		Assert.Equal("open https://firebase.google.com/docs/admob/android/quick-start\n", Run("send MainMenu SendFeedbackMail"));
		Assert.Contains("open https://play.google.com/store/apps/developer?id=Beltavia", Run("tap moreappsButton"));
		Assert.Contains("loaded BikeSelection", Run("tap bikeBtn"));
		// The bikeBtn tap left the menu, so the menu is loaded again first.
		string play = Run("scene Main Menu", "tap playButton");
		// The interstitial request is printed before the load; the group in between allows other
		// lines.
		Assert.Matches("interstitial requested\n(.*\n)*loaded Level1", play);
	}

	[Fact]
	public void ExitDialogSlidesInOnEscapeAndOutOnNoAndYesQuits () {
		// "wait 1.1" is 66 frames, after the key was held for a single frame.
		Run("key Escape", "wait 1.1");
		Assert.Equal(89f, At("exitDialog").y);
		Run("tap exitDialogNoButton", "wait 1.1");
		Assert.Equal(84f, At("exitDialog").y);
		Assert.Contains("quit", Run("tap exitDialogYesButton"));
	}

	[Fact]
	public void ChosenBikeShowsAloneIsStoredAndShowsOnTheMenu () {
		Run("scene BikeSelection");
		Assert.Equal(new[] { true, false, false }, Shown("bike0", "bike1", "bike2"));
		Run("tap BlueColor");
		Assert.Equal(new[] { false, true, false }, Shown("bike0", "bike1", "bike2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bike"));
		Assert.Contains("loaded Main Menu", Run("tap Backbtn", "wait 0.1"));
		Assert.Equal(new[] { false, true, false }, Shown("bike0", "bike1", "bike2"));
	}

	[Fact]
	public void CrashShowsItsBannerAndAddsTheEarnings () {
		// By the parsing rules of the pref command, "Crash" is stored as a string, "2.5" as a
		// float and the rest as ints.
		Run("pref GameOver Crash", "pref distance 2.5", "pref closecalls 3", "pref Earning 40", "pref TotalEarning 5", "pref totalmoney 7");
		Assert.Contains("play gameover", Run("scene GameOver"));
		Assert.Equal(new[] { true, false }, Shown("crash", "timeUp"));
		// The earning of 40 is shown as 110, and 5 + 110 = 115; totalmoney adds the stored 40
		// instead, 7 + 40 = 47.
		Assert.Equal(115, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal(47, PlayerPrefs.GetInt("totalmoney"));
		Assert.Equal(new[] { "110", " $ 115", "2.5 km", " 3" }, new[] { Text("earningTxt"), Text("totalEarningTxt"), Text("levelTxt"), Text("coinTxt") });
	}

	[Theory]
	[InlineData("TimeUp", true)]
	[InlineData("Quit", false)]
	public void OnlyTimeUpOrCrashShowsABanner (string reason, bool timeUp) {
		// "Quit" shows neither banner and plays no game-over sound.
		string shown = Run("pref GameOver " + reason, "scene GameOver");
		Assert.Equal(new[] { false, timeUp }, Shown("crash", "timeUp"));
		Assert.Equal(timeUp, shown.Contains("play gameover"));
	}

	[Fact]
	public void GameOverButtons () {
		// "pref level Hills" decides what restart loads; the wait gives the scene frames after
		// volume and RateUs are set.
		Run("pref level Hills", "scene GameOver", "pref volume 0", "pref RateUs 0", "wait 0.1");
		Assert.Equal(0f, Find("GameOver").GetComponent<AudioSource>().volume);
		Run("tap dialogYesButton", "wait 1.1");
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.Equal(-5f, At("dialog").y);
		Assert.Contains("loaded Hills", Run("tap restartButton"));
		Assert.Contains("loaded Main Menu", Run("scene GameOver", "tap mainMenuButton"));
	}

	[Theory]
	[InlineData("sea", "sea 1", "hill 1")]
	[InlineData("hill", "hill 1", "snow 1")]
	[InlineData("snow", "hill 0", "snow 1", "desert 1")]
	[InlineData("desert", "hill 0", "desert 1", "random 1")]
	[InlineData(null, "hill 0")]
	public void RoadTakesTheFirstStoredTheme (string theme, params string[] prefs) {
		// Builds "pref sea 1" and so on, then "scene Level1"; with null, only "hill 0" is set and
		// no theme is shown.
		Run(prefs.Select(p => "pref " + p).Concat(new[] { "scene Level1" }).ToArray());
		foreach (string each in new[] { "sea", "hill", "snow", "desert" })
			Assert.Equal(new[] { each == theme, each == theme, each == theme }, Shown(each + "_1", each + "_11", each + "_111"));
	}

	[Fact]
	public void RoadSlotMoreThan500BehindJumps1500 () {
		// The bike starts at z 0, so these rides leave it at z 700 and then z 800.
		Run("scene Level1", "ride 700");
		Assert.Equal(0f, At("sea_1").z);
		Run("ride 100");
		Assert.Equal(new[] { 1500f, 1500f, 500f }, new[] { At("sea_1").z, At("desert_1").z, At("sea_11").z });
	}

	[Fact]
	public void RandomRoadShowsOneThemeASlot () {
		// Setting the seed replaces the generator, so the scene's random theme choice repeats.
		UnityEngine.Random.seed = 1;
		Run("pref hill 0", "pref random 1", "scene Level1");
		// "ride 0" runs no frame, so the first check sees the scene just after loading.
		foreach (string ride in new[] { "ride 0", "ride 2500" }) {
			Run(ride);
			foreach (string slot in new[] { "_1", "_11", "_111" })
				Assert.Single(new[] { "sea", "hill", "snow", "desert" }, theme => Find(theme + slot).activeSelf);
		}
	}

	[Fact]
	public void HillRoadRecyclesItsSlots () {
		Run("scene Hills", "ride 800");
		Assert.Equal(new[] { 1500f, 500f, 1000f }, new[] { At("hill_1").z, At("hill_11").z, At("hill_111").z });
		Assert.Equal(new[] { true, true, true }, Shown("hill_1", "hill_11", "hill_111"));
	}

	[Fact]
	public void TrafficSpawns500AheadAndFirstMovesLeftAfter6Seconds () {
		Run("scene Level1");
		// Instantiate names each copy "traffic(Clone)", and Find returns the earliest one still in
		// the object list.
		Assert.Equal(113.8849f, At("traffic(Clone)").x);
		Assert.InRange(At("traffic(Clone)").z, 500f, 501f);
		// 5.8 s is 348 frames and the further 0.2 s brings it to 360, six seconds after the load.
		Run("wait 5.8");
		Assert.Null(Playing("trafficLeftIndicator"));
		Run("wait 0.2");
		Assert.Equal("default", Playing("trafficLeftIndicator"));
		Assert.True(At("traffic(Clone)").x < 113.8849f);
	}

	[Fact]
	public void TrafficSnapsOnlyItsXToItsOwnLane () {
		// The bike ahead stops the move short.
		Run("scene Level1", "ride 600", "wait 4.6");
		Assert.Equal(new[] { 91.31393f, 0f }, new[] { At("traffic(Clone)").x, At("traffic(Clone)").y });
		Assert.InRange(At("traffic(Clone)").z, 600f, 610f);
		// A second car moves left while the first ends its move right.
		UnityEngine.Random.seed = 8;
		// The message is sent with no frame between, then 13 s of frames follow.
		Run("scene Level1", "wait 14", "send TrafficController trafficeGenerat", "wait 13");
		Assert.InRange(At("traffic(Clone)").x, 113f, 114f);
	}

	[Fact]
	public void TrafficCarLeavesItsLaneAndStopsAtTheEdge () {
		UnityEngine.Random.seed = 1;
		Run("scene Level1", "wait 3");
		Assert.Equal("Blink", Playing("carLeftIndicator"));
		Assert.InRange(At("trafficCar").x, 105f, 110f);
		Run("wait 4.5");
		Assert.Null(Playing("carLeftIndicator"));
		Assert.InRange(At("trafficCar").x, 89.9f, 90f);
		Assert.Equal("left", Find("trafficCar").GetComponent<TrafficAI>().lane);
	}

	/// <summary>
	/// Maps each challenge text to the colour its material should get.
	/// </summary>
	static readonly Dictionary<string, Color> colours = new Dictionary<string, Color> {
		{ "Chase Yellow Car", Color.yellow }, { "Chase Blue Car", Color.blue }, { "Chase Cyan Car", Color.cyan },
		{ "Chase Gray Car", Color.gray }, { "Chase Green Car", Color.green } };

	[Fact]
	public void PassedTargetRespawns1500AheadFaster () {
		Run("scene Level1", "ride 400");
		EnemyAI target = Find("target").GetComponent<EnemyAI>();
		// The target's speed of 50 has grown by 10.
		Assert.Equal(60f, target.speed);
		Assert.InRange(At("target").z - 400, 1400f, 1500f);
		// A text that is not one of these five keys throws, failing the test.
		Assert.Equal(colours[Text("challengeText")], target.carColorMaterial.color);
		Assert.Equal("challangesAnimation", Playing("completeChallenge"));
		Run("wait 3.1");
		Assert.Equal(new[] { "challangesAnimation", "challangesAnimation 1" }, new[] { Playing("nextChallenge"), Playing("challenge") });
	}

	[Fact]
	public void TargetSwervesOnTouchingTraffic () {
		UnityEngine.Random.seed = 3;
		// "LEXIS" is printed when the target and a traffic car touch.
		Assert.Contains("LEXIS", Run("scene Level1", "wait 6.4"));
		Run("wait 1");
		Assert.Equal("left", Find("target").GetComponent<EnemyAI>().lane);
		Assert.InRange(At("target").x, 89f, 90f);
	}

	[Fact]
	public void CloseCallAdds5ToTopSpeed () {
		// "20.0" has a point, so it is stored as a float, which GetFloat reads; a stored int would
		// read as 0f here.
		Assert.Contains("CloseCall", Run("pref TopSpeed 20.0", "scene Level1", "ride 480"));
		// 20 + 5 = 25.
		Assert.Equal(25f, PlayerPrefs.GetFloat("TopSpeed"));
	}

	[Fact]
	public void BannerLoadsAndATapOpensItsLink () {
		// Loading GameOver starts the banner request, and each frame waits for its answer from the
		// local port.
		Assert.Contains("loadbanner", Run("scene GameOver"));
		Assert.Equal("housead", Find("banner").transform.parent.parent.parent.parent.name);
		Texture texture = Find("banner").GetComponent<houseadnew>().tempmat.mainTexture;
		// 320 by 50 comes from the PNG that the local server sends.
		Assert.Equal(new[] { 320, 50 }, new[] { texture.width, texture.height });
		// The tap prints the click, then opens the link given to Start.
		Assert.Equal("click\nopen https://example.com/offer\n", Run("tap banner"));
	}

	[Fact]
	public void BannerOpensNoLinkThatIsNotHttp () {
		// The server made by the constructor's Start is kept and only takes the new link; the
		// scenes are registered again and the menu is loaded.
		Program.Start("ftp://example.com/offer");
		// Only what follows the banner's loading line is checked: a click, and no open.
		Assert.Equal("click\n", Run("scene GameOver", "tap banner").Split("loadbanner\n")[1]);
	}
}

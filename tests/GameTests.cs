using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays the game as the example's commands do, and reads what the screen and the stand-ins show.
/// </summary>
public class GameTests {
	/// <summary>
	/// One temp folder serves every test; the constructor points persistentDataPath at it, so
	/// shared screenshots must land under this path.
	/// </summary>
	static readonly string dataPath = Directory.CreateTempSubdirectory().FullName;
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		Application.persistentDataPath = dataPath;
		// Prefs are reset per test so no earlier record or sound setting leaks into the next one.
		PlayerPrefs.SetInt("Highscore", 0);
		PlayerPrefs.SetInt("SoundEnabled", 1);
		// Each test gets its own writer, so Count only sees what this test printed.
		Console.SetOut(output);
		Engine.quit = false;
		GameController.animationOnBeginingScene = true;
		// Some tests call Start again after changing prefs, so Start runs twice in those tests.
		Program.Start();
	}

	void Run(params string[] commands) {
		foreach (string command in commands)
			Program.Command(command);
	}

	/// <summary>
	/// Inactive or absent objects give null, which is how the tests check that a panel is hidden;
	/// the newest match wins.
	/// </summary>
	static GameObject Find(string name) => Engine.scene.LastOrDefault(g => g.name == name && g.activeInHierarchy);
	static string TextOf(string name) => Find(name).GetComponent<Text>().text;
	static GameController Game => Find("GameController").GetComponent<GameController>();
	static PlayerMovement Player => Engine.scene.Find(g => g.name == "Player").GetComponent<PlayerMovement>();
	static GameObject[] Circles => GameObject.FindGameObjectsWithTag("Circle");
	/// <summary>
	/// A circle counts as touched only while its collider is a trigger and its scale is within 0.05
	/// of the player's.
	/// </summary>
	static GameObject TouchedCircle() => Circles.FirstOrDefault(c => c.GetComponent<PolygonCollider2D>().isTrigger && Math.Abs(c.transform.localScale.x - Player.transform.localScale.x) < 0.05f);
	int Count(string text) => Regex.Matches(output.ToString(), Regex.Escape(text)).Count;

	//Taps whenever the player touches a circle, and never else, until done.
	void Play(Func<bool> done) {
		for (int frame = 0; !done(); frame++) {
			// The 1000-frame cap keeps a stuck round from hanging the test, and a round that ends
			// mid-play fails here.
			Assert.True(frame < 1000 && !Player.endGame);
			Run(TouchedCircle() != null ? "tap Screen" : "wait");
		}
	}

	//Taps once the player touches no circle, missing, then waits for the losing panel.
	void Lose() {
		// A tap while no circle is touched is a miss.
		Play(() => TouchedCircle() == null);
		Run("tap Screen", "wait 50");
		Assert.NotNull(Find("LosingPanel"));
	}

	[Fact]
	public void TitleShowsBestAndBannerAndQuitsOnBack() {
		PlayerPrefs.SetInt("Highscore", 7);
		Program.Start();
		Assert.Equal("BEST: 7", TextOf("BEST"));
		Assert.Contains("Banner YOUR_BANNER_AD_UNIT_ID shown at Bottom", output.ToString());
		//Leaving the title takes its banner away, so that a return shows one banner, not two.
		int destroyed = Count("Banner YOUR_BANNER_AD_UNIT_ID destroyed");
		Run("tap Play", "back", "tap Home");
		Assert.Equal(destroyed + 1, Count("Banner YOUR_BANNER_AD_UNIT_ID destroyed"));
		Run("back");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SignsInOnceARun() {
		Program.Start();
		Assert.True(Social.localUser.authenticated);
		// Start runs twice here but may sign in at most once.
		Assert.True(Count("Login successful!") <= 1);
	}

	[Fact]
	public void PlayShowsTheCircleAndOpensTheRound() {
		Image play = Find("Play").GetComponent<Image>();
		Run("tap Play");
		Assert.Equal("Circle", play.sprite.name);
		Assert.Equal("PlayingScene", SceneManager.activeScene);
		Assert.Single(Circles);
	}

	[Fact]
	public void MusicTogglesAndSilencesTheRound() {
		Run("tap Music");
		Program.Start();
		Assert.Equal("NoSound", Find("Music").GetComponent<Image>().sprite.name);
		Run("tap Play");
		Play(() => Game.score == 1);
		Lose();
		// With no taps, the round ends by itself within 200 frames.
		Run("tap Restart", "wait 200");
		Assert.NotNull(Find("LosingPanel"));
		Assert.Equal(0, Count("at volume"));
		Run("tap Home", "tap Music");
		Assert.Equal("Sound", Find("Music").GetComponent<Image>().sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled"));
	}

	[Theory]
	[InlineData("Ranking", "Leaderboard YOUR_LEADERBOARD_ID")]
	[InlineData("Rating", "Open URL market://details?id=")]
	public void TitleButtonsReachTheirService(string button, string printed) {
		Run("tap " + button);
		Assert.Contains(printed, output.ToString());
	}

	[Fact]
	public void SharingSendsAScreenshot() {
		Run("tap Sharing");
		Match intent = Regex.Match(output.ToString(), @"Start activity android.content.Intent {setAction\(\S+ACTION_SEND\), putExtra\(\S+EXTRA_STREAM, \S+ {file://(\S+)}\), setType\(image/png\)}");
		Assert.StartsWith(dataPath, intent.Groups[1].Value);
		Assert.True(File.Exists(intent.Groups[1].Value));
	}

	[Fact]
	public void TappingATouchedCircleScores() {
		Run("tap Play");
		Play(() => TouchedCircle() != null);
		GameObject circle = TouchedCircle();
		Run("tap Screen", "wait");
		Assert.DoesNotContain(circle, Engine.scene);
		Assert.Equal(1, Count("Sound Tap at volume 0.5"));
		Assert.Equal("1", TextOf("Score"));
		Assert.Equal(Circles.Single().GetComponent<SpriteRenderer>().color, Find("Score").GetComponent<Text>().color);
		Assert.Equal(1, PlayerPrefs.GetInt("Highscore"));
	}

	[Fact]
	public void SpawnsFollowTheLevels() {
		float timeScale = Time.timeScale;
		List<int> counts = new List<int>();
		HashSet<GameObject> seen = new HashSet<GameObject>();
		// The first spawn is judged against ring 3.
		int previous = 3;
		Run("tap Play");
		while (counts.Count < 46) {
			Play(() => Circles.Any(c => !seen.Contains(c)));
			// The character at index 6 of the name is read as the ring digit, highest first.
			int[] rings = Circles.Where(seen.Add).Select(c => c.name[6] - '0').OrderDescending().ToArray();
			// Spawns 0-9 are level 1, 10-24 level 2, 25-44 level 3, and from 45 level 4, so 46
			// spawns reach level 4 once.
			int level = counts.Count < 10 ? 1 : counts.Count < 25 ? 2 : counts.Count < 45 ? 3 : 4;
			counts.Add(rings.Length);
			Assert.Equal(rings[0] > previous, Player.IsEnlarging);
			// Rings of one spawn are consecutive, e.g. 4,3,2.
			Assert.Equal(Enumerable.Range(rings[^1], rings.Length).OrderDescending(), rings);
			if (rings.Length == 1)
				Assert.True(Math.Abs(rings[0] - previous) > 1 && Math.Abs(rings[0] - previous) != 4);
			if (level == 3 && (previous == 0 || previous == 4))
				Assert.Equal(3, rings.Length);
			else
				Assert.InRange(rings.Length, 1, level == 2 || level == 3 ? (previous == 2 ? 1 : 2) : 1);
			// Level 4 speeds time up by 0.1.
			Assert.Equal(level == 4 ? timeScale + 0.1f : timeScale, Time.timeScale);
			previous = rings[0];
		}
	}

	[Fact]
	public void MissingEndsTheRound() {
		PlayerPrefs.SetInt("Highscore", 5);
		Run("tap Play", "tap Screen");
		Assert.Equal(1, Count("Sound Ending at volume 1"));
		Assert.Null(Find("LosingPanel"));
		Run("wait 50");
		Assert.Equal(Game.endingColor, Camera.main.backgroundColor);
		Assert.Null(Find("Player"));
		Assert.Equal("0", TextOf("EndingScore"));
		Assert.Equal("BEST: 5", TextOf("Best"));
		Assert.False(Find("New").GetComponent<Image>().enabled);
		Assert.Equal(1, Count("Report score successfully"));
	}

	[Fact]
	public void ReachingMinOrMaxSizeEndsTheRound() {
		Run("tap Play");
		WaitForEndAt(Player.minSize);
		Run("wait 60", "tap Restart");
		Play(() => Player.IsEnlarging);
		WaitForEndAt(Player.maxSize);
	}

	void WaitForEndAt(float size) {
		while (!Player.endGame) {
			// The size stays between 0.29 and 1.71 and ends within 0.011 of the limit.
			Assert.InRange(Player.transform.localScale.x, 0.29f, 1.71f);
			Run("wait");
		}
		Assert.Equal(size, Player.transform.localScale.x, 0.011f);
	}

	[Fact]
	public void BestAndBadgeOnlyOnARecord() {
		Run("tap Play");
		Play(() => Game.score == 1);
		Run("wait 200");
		Assert.True(Find("New").GetComponent<Image>().enabled);
		Assert.Equal("BEST: 1", TextOf("Best"));
		Run("tap Restart");
		Lose();
		Assert.False(Find("New").GetComponent<Image>().enabled);
		Assert.Equal("BEST: 1", TextOf("Best"));
	}

	[Fact]
	public void InterstitialShowsOnEveryThirdLoss() {
		List<int> shown = new List<int>();
		Run("tap Play");
		for (int loss = 0; loss < 6; loss++) {
			int before = Count("Interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown");
			Lose();
			if (Count("Interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown") > before)
				shown.Add(loss);
			Run("tap Restart");
		}
		// The first ad may come at any of the first three losses, but the next comes exactly three
		// losses later.
		Assert.Equal(new[] { shown[0], shown[0] + 3 }, shown);
	}

	[Fact]
	public void BackPausesAndResumesUntilTheRoundEnds() {
		Run("tap Play", "back");
		AssertPaused(true);
		Run("tap Back");
		AssertPaused(false);
		Run("back");
		AssertPaused(true);
		Run("back");
		AssertPaused(false);
		// After a miss, back neither pauses nor leaves the round.
		Run("tap Screen", "back");
		Assert.Null(Find("PausingPanel"));
		Assert.Equal("PlayingScene", SceneManager.activeScene);
	}

	void AssertPaused(bool paused) {
		Assert.Equal(paused, Find("PausingPanel") != null);
		Assert.Equal(paused, Find("Player") == null);
		Assert.All(Circles, c => Assert.Equal(paused, !c.GetComponent<Animator>().enabled));
	}

	[Fact]
	public void RestartStartsARoundWithoutTheEntryImage() {
		Run("tap Play");
		Assert.NotNull(Find("PlayingButton").GetComponent<Image>());
		Lose();
		Run("tap Restart");
		Assert.Null(Find("LosingPanel"));
		Assert.Null(Find("PlayingButton").GetComponent<Image>());
		Assert.Equal("0", TextOf("Score"));
	}

	[Fact]
	public void HomeAndBackReturnToTheTitleWithTheBest() {
		Run("tap Play");
		Play(() => Game.score == 1);
		Lose();
		Run("tap Home");
		Assert.Equal("BEST: 1", TextOf("BEST"));
		Run("tap Play", "back", "tap Home");
		Assert.Equal("BeginingScene", SceneManager.activeScene);
		Run("tap Play");
		Lose();
		Run("back");
		Assert.Equal("BeginingScene", SceneManager.activeScene);
	}
}

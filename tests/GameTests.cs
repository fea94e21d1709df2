/*
 * xUnit tests that play the game only through Game's Click, Swipe and Wait, then read the stub
 * engine's state: active objects, the last frame's GUI drawings, PlayerPrefs and the AdManager
 * stub's counters. The constructor calls Game.Start, whose Host.Reset clears the static state
 * every test shares, which is why parallel runs are turned off for the assembly. Objects are
 * looked up among active ones only, so a null result can mean hidden as well as destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh at the main menu, as the example does, and plays it with clicks,
// swipes and frames. Levels: 0 the main menu, 1 the game, 2 the gallery.
public class GameTests {
	public GameTests() {
		Game.Start();
	}

	static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	/// <summary>
	/// Gives the x positions of active objects whose names start with the prefix, in creation
	/// order, so newly spawned clones come last.
	/// </summary>
	static float[] Spawned(string prefix) {
		return Host.Objects.Where(o => o.name.StartsWith(prefix)).Select(o => o.transform.position.x).ToArray();
	}

	static string Text(string name) {
		return Find(name).GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// Gives the texts of everything OnGUI drew in the last frame, in drawing order.
	/// </summary>
	static string Gui() {
		return string.Join(", ", Host.Drawn.Select(d => d.text));
	}

	/// <summary>
	/// Click spends two frames, and level 1 is already loaded when it returns. The five frames of
	/// Wait(0.1) then give the new level's behaviours their Start and first Updates.
	/// </summary>
	static void Play() {
		Game.Click("Play");
		Game.Wait(0.1f);
	}

	// Puts the spikes at x and the player 3 units before them, and waits past the death.
	static void DieAt(float x) {
		// At speed 10, the 3-unit gap closes to the 1-unit overlap in about 0.2 s, well inside the
		// wait.
		Find("Death2").transform.position = new Vector3(x, 0, 0);
		Find("Player").transform.position = new Vector3(x - 3, 0, 0);
		Game.Wait(1);
	}

	[Fact]
	public void MainMenuWritesDefaultsAndWorksItsButtons() {
		// Game.Start leaves level 0 built but not yet started; these frames run its Start methods.
		Game.Wait(0.1f);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "soundOn", "musicOn", "galleryLocked" }.Select(PlayerPrefs.GetInt));
		// The clone name shows that this object came from the AdManager prefab through
		// Instantiate.
		Assert.Single(Host.Objects, o => o.name == "AdManager(Clone)");
		Game.Click("Options");
		Assert.Null(Find("MainMenu"));
		Assert.Null(Find("SoundX"));
		Game.Click("Sounds");
		Game.Click("Music");
		Assert.NotNull(Find("SoundX"));
		Assert.NotNull(Find("MusicX"));
		Assert.Equal(0, PlayerPrefs.GetInt("soundOn") + PlayerPrefs.GetInt("musicOn"));
		Game.Click("Sounds");
		Assert.Null(Find("SoundX"));
		Assert.Equal(1, PlayerPrefs.GetInt("soundOn"));
		Game.Click("Check");
		Assert.Null(Find("OptionsMenu"));
		Game.Click("Gallery");
		Assert.NotNull(Find("LockedMenu"));
		Assert.Null(Find("MainMenu"));
		Game.Click("CheckOff");
		Assert.Null(Find("LockedMenu"));
		Game.Click("Play");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MainMenuMarkersFollowStoredSettings() {
		// This is written before any Start of level 0 has run, so the menu sees it from its first
		// frame.
		PlayerPrefs.SetInt("musicOn", 0);
		Game.Click("Options");
		Assert.Null(Find("SoundX"));
		Assert.NotNull(Find("MusicX"));
	}

	[Fact]
	public void GameLevelMakesMusicAndAdsOnceHidesMenusAndCountsPlays() {
		Play();
		Assert.Null(Find("PauseMenu"));
		Assert.Null(Find("OptionsMenu"));
		Assert.Null(Find("DeathMenu"));
		Assert.Equal(1, PlayerPrefs.GetInt("playCount"));
		Game.Click("Pause");
		Game.Click("Restart");
		Game.Wait(0.1f);
		Assert.Equal(2, PlayerPrefs.GetInt("playCount"));
		// Reloading the level still leaves exactly one copy of each kept object.
		Assert.Single(Host.Objects, o => o.name == "MusicObj(Clone)");
		Assert.Single(Host.Objects, o => o.name == "AdManager(Clone)");
	}

	[Fact]
	public void PlayerRunsAndTheLevelGrowsAhead() {
		Play();
		Game.Wait(4.3f);
		float x = Find("Player").transform.position.x;
		// Wait(0.1) and Wait(4.3) give 220 frames of running at 0.2 units each, which comes to
		// about 44.
		Assert.InRange(x, 44, 45);
		Assert.Equal(x + 2, Find("Main Camera").transform.position.x, 3);
		Assert.Equal(new[] { 60f }, Spawned("Platform"));
		Assert.Equal(new[] { 87f }, Spawned("BG"));
		GameObject background = Host.Objects.Single(o => o.name.StartsWith("BG"));
		Assert.Equal(10, background.transform.position.z);
		Assert.Equal(180, background.transform.rotation.eulerAngles.z);
		Game.Wait(1);
		Assert.Equal(new[] { 60f, 90f }, Spawned("Platform"));
		// The name can be any of the fifteen Blank prefabs, Platform00 to Platform14, with the
		// (Clone) that Instantiate adds.
		Assert.Matches(@"^Platform(0\d|1[0-4])\(Clone\)$", Host.Objects.Last(o => o.name.StartsWith("Platform")).name);
		// Later backgrounds draw from all six.
		Game.Wait(22);
		Assert.Contains(Host.Objects, o => o.name == "BG05(Clone)" && o.transform.position.x > 87);
	}

	[Fact]
	public void PastObjectsGoAndOnlyPlatformsStayNearTheSpikes() {
		Game.Click("Play");
		// The spikes are moved before the new level's first frame, so its objects start out with
		// the spikes at 91.
		Find("Death2").transform.position = new Vector3(91, 0, 0);
		Game.Wait(4.5f);
		Assert.NotNull(Find("Bat01"));
		Game.Wait(2);
		Assert.Null(Find("Bat01"));
		// The background at 87, 4 units from the spikes, went at its start; the platform at 90 stays.
		Assert.Equal(new[] { 105f }, Spawned("BG"));
		Assert.Equal(new[] { 60f, 90f }, Spawned("Platform"));
	}

	[Fact]
	public void BatsFlyLeftAndCloudsScroll() {
		Play();
		float bat = Find("Bat02").transform.position.x;
		Game.Wait(4);
		Assert.Equal(bat - 20, Find("Bat02").transform.position.x, 2);
		// Time.time counts from Game.Start; here it is 4.14 s, made of 0.04 for the click, 0.1 and
		// 4.
		Assert.InRange(Time.time, 3.34f, 6.66f);
		Assert.Equal(Time.time * 0.3f - 1, Find("Clouds").renderer.sharedMaterial.GetTextureOffset("_MainTex").x, 3);
	}

	[Fact]
	public void PauseMenuStopsTimeAndInvokesUntilResumed() {
		Play();
		Game.Click("Pause");
		Assert.NotNull(Find("PauseMenu"));
		float x = Find("Player").transform.position.x;
		AudioSource music = Find("MusicObj(Clone)").GetComponent<AudioSource>();
		Game.Click("Options");
		Assert.Null(Find("PauseMenu"));
		Assert.Null(Find("SoundX"));
		Game.Click("Music");
		Assert.NotNull(Find("MusicX"));
		Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));
		Game.Click("Check");
		Assert.NotNull(Find("PauseMenu"));
		// With Time.timeScale at 0, each frame's deltaTime is 0 and Time.time stands still. So the
		// player stays put, and no InvokeRepeating or coroutine comes due.
		Game.Wait(2);
		Assert.Equal(x, Find("Player").transform.position.x);
		Assert.True(music.isPlaying);
		Game.Click("Resume");
		Assert.Null(Find("PauseMenu"));
		Game.Wait(1.1f);
		Assert.True(Find("Player").transform.position.x > x);
		// The musicOn 0 written while paused takes effect only once time runs again.
		Assert.False(music.isPlaying);
		Game.Click("Pause");
		Game.Click("Restart");
		Game.Wait(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.InRange(Find("Player").transform.position.x, 0.1f, 2);
		Game.Click("Pause");
		Game.Click("Exit");
		Assert.Equal(0, Application.loadedLevel);
		// Time.timeScale is a static field that level loads leave alone, so this checks that Exit
		// sets it back.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RunEndsOnTheSpikesWithScoreAndHighscore() {
		Play();
		Game.Wait(27);
		Assert.NotNull(Find("DeathMenu"));
		Assert.Null(Find("Pause"));
		Assert.Equal("259", Text("ScoreEnd"));
		Assert.Equal("259", Text("Highscore"));
		Assert.Equal(259, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(0, PlayerPrefs.GetInt("galleryLocked"));
		Game.Click("StartOver");
		Game.Wait(0.1f);
		Assert.Null(Find("DeathMenu"));
		DieAt(50);
		Game.Click("Leave");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void DeathKeepsTheHighscoreUnlocksAt250AndShowsEveryFifthAd() {
		Play();
		AdManager ads = Find("AdManager(Clone)").GetComponent<AdManager>();
		DieAt(250.5f);
		Assert.Equal("249", Text("ScoreEnd"));
		Assert.Equal(1, PlayerPrefs.GetInt("galleryLocked"));
		// These make four runs in all, ending at spikes set to 250.5, 100.5, 251.5 and 50. The 249
		// run leaves the gallery locked and a later run unlocks it, while the highscore keeps the
		// best run.
		foreach (float x in new[] { 100.5f, 251.5f, 50 }) {
			Game.Click("StartOver");
			Game.Wait(0.1f);
			DieAt(x);
		}
		Assert.Equal("49", Text("ScoreEnd"));
		Assert.Equal("250", Text("Highscore"));
		Assert.Equal(0, PlayerPrefs.GetInt("galleryLocked"));
		// There is no ad after four deaths; the fifth death, below, shows the first.
		Assert.Equal(0, ads.shown);
		Game.Click("StartOver");
		Game.Wait(0.1f);
		DieAt(50);
		Assert.Equal(1, ads.shown);
	}

	[Fact]
	public void MusicFollowsTheSettingLivesOnAndEndsOnTheMenu() {
		Play();
		GameObject music = Find("MusicObj(Clone)");
		PlayerPrefs.SetInt("musicOn", 0);
		Game.Wait(1.1f);
		Assert.False(music.GetComponent<AudioSource>().isPlaying);
		PlayerPrefs.SetInt("musicOn", 1);
		Game.Wait(1.1f);
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Game.Click("Pause");
		Game.Click("Restart");
		// It is the same object, kept through the reload rather than made again.
		Assert.Same(music, Find("MusicObj(Clone)"));
		Game.Click("Pause");
		Game.Click("Exit");
		Game.Wait(1.1f);
		Assert.Null(Find("MusicObj(Clone)"));
	}

	[Fact]
	public void GalleryShowsPicturesBySwipe() {
		PlayerPrefs.SetInt("galleryLocked", 0);
		Game.Click("Gallery");
		Game.Wait(0.1f);
		Assert.Equal("image01, 0/61, Swipe to view More, Back", Gui());
		// Dragging left, from x 400 to 300, moves on to the next picture.
		Game.Swipe(-100);
		Assert.Equal("image02, 1/61, Back", Gui());
		Game.Swipe(100);
		Assert.Equal("image01, 0/61, Back", Gui());
		Game.Click("Back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void GalleryStaysInRangeIgnoresShortDragsAndPlacesAds() {
		PlayerPrefs.SetInt("galleryLocked", 0);
		Game.Click("Gallery");
		Game.Wait(0.1f);
		AdManager ads = Find("AdManager(Clone)").GetComponent<AdManager>();
		Game.Swipe(100);
		// A 30-pixel drag is ignored and a 31-pixel one counts, so the threshold lies between
		// them.
		Game.Swipe(-30);
		Assert.Equal("image01, 0/61, Back", Gui());
		Game.Swipe(-31);
		Assert.Equal("image02, 1/61, Back", Gui());
		// These thirteen swipes bring the picture to index 14, which is image15; the next swipe
		// shows the first ad.
		for (int picture = 2; picture <= 14; picture++)
			Game.Swipe(-100);
		Assert.Equal((1, 0), (ads.loaded, ads.shown));
		Game.Swipe(-100);
		Assert.Equal((1, 1), (ads.loaded, ads.shown));
		// These are 55 more swipes, running past the last picture, and the index stops at 61 of
		// 61.
		for (int picture = 16; picture <= 70; picture++)
			Game.Swipe(-100);
		Assert.Equal("image62, 61/61, Back", Gui());
		Assert.Equal((4, 4), (ads.loaded, ads.shown));
	}

	[Fact]
	public void OneAdManagerLivesOnAcrossLevels() {
		Game.Wait(0.1f);
		GameObject ads = Find("AdManager(Clone)");
		Play();
		Game.Click("Pause");
		Game.Click("Exit");
		Game.Wait(0.1f);
		// It is the same instance: the AdManager from the menu survives both level loads.
		Assert.Same(ads, Host.Objects.Single(o => o.name == "AdManager(Clone)"));
	}
}

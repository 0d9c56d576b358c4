// A test a job of ../shared/JOBS.md, then their rules; one class, so they run one at a time.
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class JobTests
{
	/// <summary>
	/// All console output in the tests lands here; Said returns what has gathered and clears it, so
	/// each check on output sees only what followed the previous Said.
	/// </summary>
	static StringWriter output = new();

	static JobTests()
	{
		// Registered once for the run, so the levels keep indices 0 Splash, 1 MainMenu and 2
		// MainGame, which the checks of loadedLevel rely on.
		Scenes.Register();
		System.Console.SetOut(output);
	}

	static string Said()
	{
		string said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	static void Run(string commands)
	{
		// Commands are comma-separated; the space after a comma is removed by the Trim in
		// Scenes.Run.
		foreach (string command in commands.Split(','))
			Scenes.Run(command);
	}

	static void Load(string scene, int difficulty = 0)
	{
		// Difficulty is stored before loading so the new scene reads it.
		PlayerPrefs.SetInt("Difficulty", difficulty);
		Application.LoadLevel(scene);
		// Two frames: the first ends by building the scene, the second runs Start and the updates
		// in it; Said then drops what loading printed.
		Run("wait 0.04");
		Said();
	}

	static void Put(Vector3 position)
	{
		Ball.transform.position = position;
		// One frame at the new place lets physics report any new overlap there.
		Application.Frame();
	}

	static void Score(int points)
	{
		for (int i = 0; i < points; i++)
			Put(Obstacles[i % 2].transform.position);
	}

	static void Die() => Put(new Vector3(0, -13, 0));
	static bool Cached(CBLocation location) => Chartboost.hasInterstitial(location);
	static GameObject Ball => GameObject.Find("Ball");
	/// <summary>
	/// Sorted by z, so index 0 is the nearest copy; the prefab is never listed because prefab
	/// objects are skipped.
	/// </summary>
	static BonusObjectPosition[] Obstacles => Object.FindObjectsOfType<BonusObjectPosition>().OrderBy(o => o.transform.position.z).ToArray();
	/// <summary>
	/// Null when the object is hidden or absent, as the record text is until shown.
	/// </summary>
	static string Text(string name) => GameObject.Find(name)?.GetComponent<UnityEngine.UI.Text>().text;

	[Fact]
	public void SplashCachesBothAdsAndLoadsTheMenuAfterTwoSeconds()
	{
		// Showing an ad uncaches it, so both locations start empty whatever earlier tests left.
		Chartboost.showInterstitial(CBLocation.Startup);
		Chartboost.showInterstitial(CBLocation.GameOver);
		Load("Splash");
		// 1.9 seconds more is 95 frames, still short of two seconds, so the splash is still level
		// 0.
		Run("wait 1.9");
		Assert.Equal((0, true, true), (Application.loadedLevel, Cached(CBLocation.Startup), Cached(CBLocation.GameOver)));
		Run("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MenuShowsTheCachedStartupAdElseCachesOne()
	{
		Chartboost.showInterstitial(CBLocation.Startup);
		Load("MainMenu");
		Assert.True(Cached(CBLocation.Startup));
		// The second load finds the ad the first one cached and shows it, which uses it up.
		Load("MainMenu");
		Assert.False(Cached(CBLocation.Startup));
	}

	[Fact]
	public void PlayShowsTheModesAndBackReturns()
	{
		Load("MainMenu");
		Run("press play");
		Assert.Equal((null, true), (GameObject.Find("play"), GameObject.Find("back") != null));
		Run("press back");
		Assert.Equal((true, null), (GameObject.Find("play") != null, GameObject.Find("back")));
	}

	[Fact]
	public void LinksOpenTheirUrlsAndExitQuits()
	{
		Load("MainMenu");
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		Run("press rate, press more, press promo, press exit");
		Assert.Equal($"open: {menu.appURL}\nopen: {menu.moreappsURL}\nopen: {menu.crossPromoLink1}\nquit\n", Said());
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void DifficultyIsStoredAndReadByTheGameAndOnlyHardLowersUpperWalls(int difficulty)
	{
		// The stored value starts as the other difficulty, so only the button press can make it
		// match.
		Load("MainMenu", 1 - difficulty);
		Run("press play, press " + (difficulty == 1 ? "hard" : "easy") + ", wait 0.02");
		float[] walls = Object.FindObjectsOfType<ObstacleUpYposition>().Select(w => w.transform.localPosition.y).ToArray();
		// Upper walls may be lowered by up to 1.5 on hard only: easy allows exactly 17, hard 15.5
		// to 17.
		Assert.All(walls, y => Assert.InRange(y, 17 - 1.5f * difficulty, 17));
		Assert.Equal((2, difficulty, difficulty == 1, difficulty == 1), (Application.loadedLevel, PlayerPrefs.GetInt("Difficulty"),
			Object.FindObjectOfType<GameController>().hardMode, walls.Any(y => y < 17)));
	}

	[Fact]
	public void StartHidesTheImageAndLaunchesTheBall()
	{
		Load("MainGame");
		Run("press start");
		Rigidbody body = Ball.GetComponent<Rigidbody>();
		Assert.Equal((null, false, true, true, true, "sound: jump\n"), (GameObject.Find("TapToStart"), Ball.GetComponent<Animator>().enabled,
			Ball.GetComponent<BallMovement>().enabled, body.useGravity, body.velocity.y > 9, Said()));
	}

	[Fact]
	public void BallFliesForwardAndATapJumpsBelowTwelveOnly()
	{
		Load("MainGame");
		Run("press start, wait 1");
		Rigidbody body = Ball.GetComponent<Rigidbody>();
		// Runs for y = 0 and y = 12 only.
		for (float y = 0; y <= 12; y += 12)
		{
			Ball.transform.position = new Vector3(0, y, 5);
			Run("tap, wait 0.02");
			Assert.Equal((5f, y < 12, y < 12 ? "sound: jump\nsound: jump\n" : ""), (body.velocity.z, body.velocity.y > 9.7f, Said()));
		}
	}

	[Fact]
	public void GapAndCubeScoreOnceWithTheirSounds()
	{
		Load("MainGame");
		Score(1);
		Assert.Equal(("1", "sound: gap\n"), (Text("score"), Said()));
		GameObject cube = Obstacles[0].bonusObjects[0];
		cube.SetActive(true);
		cube.transform.localPosition = new Vector3(0, 0, 5);
		Put(cube.transform.position);
		Assert.Equal(("2", "sound: pickup\n", false), (Text("score"), Said(), cube.activeSelf));
	}

	[Fact]
	public void WallsChangeColourAtTenPointsNotNineAndCubesKeepTheirs()
	{
		Load("MainGame");
		Material walls = Obstacles[0].gameObject.GetComponentsInChildren<Renderer>()[0].material, cube = Obstacles[0].bonusObjects[0].GetComponent<Renderer>().material;
		// The ninth point lands on obstacle 0 (8 % 2 = 0), so putting the ball at obstacle 1 next
		// is a new overlap and makes the tenth.
		Score(9);
		Run("wait 1");
		Assert.Equal(cube.color, walls.color);
		Put(Obstacles[1].transform.position);
		Run("wait 2");
		Color changed = walls.color;
		Run("wait 1");
		Assert.Equal((false, changed), (changed.Equals(cube.color), walls.color));
	}

	[Fact]
	public void ObstaclesShareAWallCopyAndPassedOnesGoToTheNextFreeSlot()
	{
		Load("MainGame");
		ObstacleSpawn spawn = Object.FindObjectOfType<ObstacleSpawn>();
		// Ten renderers share the copied material: the two walls on each of five obstacles.
		Assert.Equal((false, 10), (spawn.wallMaterial == spawn.GetCloneWallMaterial(), Object.FindObjectsOfType<Renderer>().Count(r => r.material == spawn.GetCloneWallMaterial())));
		int hidden = 0;
		for (int i = 0; i < 300; i++)
		{
			Put(new Vector3(0, 0, 25.5f + 10 * i));
			Application.Frame();
			// Whether the back obstacle's cube is shown is left to chance, so only a wide range of
			// hidden steps is checked.
			hidden += Obstacles[4].bonusObjects[0].activeSelf ? 0 : 1;
		}
		Assert.Equal((3010, 3050, true), (Obstacles[0].transform.position.z, Obstacles[4].transform.position.z, hidden is > 60 and < 140));
	}

	[Fact]
	public void AWallOrAFallEndsTheGameOnceWithTheBestScoreOfItsDifficulty()
	{
		PlayerPrefs.SetInt("highscoreeasy", 3);
		PlayerPrefs.SetInt("highscorehard", 10);
		Load("MainGame");
		GameObject ball = Ball;
		Score(2);
		// 17 up from the obstacle's centre puts the ball in the middle of the upper wall.
		Put(Obstacles[0].transform.position + new Vector3(0, 17, 0));
		Assert.Equal((null, true, "2", "3", null), (Ball, GameObject.Find("Particles(Clone)") != null, Text("final"), Text("best"), Text("record")));
		Assert.Contains("sound: destroy", Said());
		// The ball is shown again and dropped, and the silence after it shows the game over ran
		// only once.
		ball.SetActive(true);
		Die();
		Assert.Equal("", Said());
		Load("MainGame");
		// Four beats the easy best of 3 set above, so the record text shows; the hard best of 10
		// is untouched by easy games.
		Score(4);
		Die();
		Assert.Equal(("4", "4", "NEW RECORD!"), (Text("final"), Text("best"), Text("record")));
		Load("MainGame", 1);
		Die();
		Assert.Equal(("10", 4, 10), (Text("best"), PlayerPrefs.GetInt("highscoreeasy"), PlayerPrefs.GetInt("highscorehard")));
	}

	[Fact]
	public void GameOverShowsTheAdAboutHalfTheTimeAfterHalfASecond()
	{
		int shown = 0;
		for (int i = 0; i < 200; i++)
		{
			Load("MainGame");
			Chartboost.cacheInterstitial(CBLocation.GameOver);
			Die();
			// Before half a second the ad is still cached; 200 rounds allow for the chance in
			// showing it.
			Run("wait 0.4");
			Assert.True(Cached(CBLocation.GameOver));
			Run("wait 0.2");
			shown += Cached(CBLocation.GameOver) ? 0 : 1;
		}
		Assert.InRange(shown, 60, 140);
	}

	[Fact]
	public void CameraFollowsTheBallOnZ()
	{
		Load("MainGame");
		Put(new Vector3(0, 3, 7));
		// The camera keeps 10 behind the ball on z but stays at y 0 although the ball is at 3.
		Assert.Equal(new Vector3(0, 0, -3), GameObject.Find("Camera").transform.position);
	}

	[Fact]
	public void RestartReloadsTheGameAndMenuLoadsTheMenu()
	{
		Load("MainGame");
		Score(1);
		Die();
		Run("press restart, wait 0.02");
		Assert.Equal((2, "0"), (Application.loadedLevel, Text("score")));
		Die();
		Run("press menu");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MouseReleaseSavesAScreenshotAtFourTimes()
	{
		// Deleted first so that File.Exists shows this run wrote the file.
		File.Delete("ballicon.png");
		Load("MainGame");
		Run("click");
		Assert.Equal((true, "screenshot: ballicon.png at 4x\n"), (File.Exists("ballicon.png"), Said()));
	}
}

// The start: builds the scenes with the real scripts and runs them on commands from the console.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static System.Console;

// Levels are registered before anything loads, since LoadLevel by name searches this list, and
// their order gives the indices 0, 1 and 2.
Scenes.Register();
// LoadLevel only records the request; the scene is built at the end of the next Frame call, so
// this frame is what puts the splash objects in place before Show lists them.
Application.LoadLevel("Splash");
Application.Frame();
Scenes.Show();
string line;
// Runs until a script quits the application or input ends, when ReadLine gives null.
while (!Application.hasQuit && (line = ReadLine()) != null)
{
	// A command that Run does not know runs no frame and leaves the scene as it was.
	if (Scenes.Run(line))
		Scenes.Show();
	else
		WriteLine("commands: tap, click, press NAME, wait SECONDS");
}

public static class Scenes
{
	public static void Register()
	{
		Application.AddLevel("Splash", BuildSplash);
		Application.AddLevel("MainMenu", BuildMenu);
		Application.AddLevel("MainGame", BuildGame);
	}

	// Runs a command for one frame at least.
	public static bool Run(string command)
	{
		// Split into at most two words, so word.Last() is everything after the first space, or the
		// whole command when there is none; "press more games" would look for a button named "more
		// games".
		string[] word = command.Trim().Split(' ', 2);
		int frames = 1;
		// The input flags are cleared at the end of each frame, so a tap or click is seen by one
		// frame only.
		if (word[0] == "tap")
			Input.tap = true;
		else if (word[0] == "click")
			Input.mouseUp = true;
		else if (word[0] == "press")
		{
			// Only buttons on active objects are found, so a button under a hidden canvas cannot
			// be pressed; its handler runs at once, before the frame below.
			Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == word.Last());
			if (button == null)
				WriteLine("no button " + word.Last() + " here");
			else
				button.onClick();
		}
		else if (word[0] == "wait" && float.TryParse(word.Last(), CultureInfo.InvariantCulture, out float seconds))
			frames = System.Math.Max(1, (int)System.Math.Round(seconds / Time.deltaTime));
		else
			return false;
		// A wait turns seconds into whole frames of Time.deltaTime (0.02 here): "wait 1" gives 50
		// frames, "wait 0.01" rounds 0.5 to 0 and is raised to 1, and a bare "wait" fails TryParse
		// and falls to the unknown case.
		for (int i = 0; i < frames; i++)
			Application.Frame();
		return true;
	}

	/// <summary>
	/// Prints the scene name, the text and button names on active objects and, in the game scene
	/// only, the ball, the nearest gap ahead of it and the wall colour.
	/// </summary>
	public static void Show()
	{
		WriteLine("== " + Application.loadedLevelName);
		foreach (Text t in Object.FindObjectsOfType<Text>())
			WriteLine(t.gameObject.name + ": " + t.text);
		WriteLine("buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>().Select(b => b.gameObject.name)));
		// Only the game scene has an ObstacleSpawn, so the other scenes end here.
		ObstacleSpawn spawn = Object.FindObjectOfType<ObstacleSpawn>();
		if (spawn == null)
			return;
		// Find skips inactive objects, so a ball hidden by the game prints as gone.
		Transform ball = GameObject.Find("Ball")?.transform;
		// Each obstacle copy carries one BonusObjectPosition; this keeps the positions whose z is
		// ahead of the ball and takes the smallest, so with no ball or nothing ahead next is null
		// and prints empty.
		Vector3? next = Object.FindObjectsOfType<BonusObjectPosition>().Select(o => (Vector3?)o.transform.position).Where(p => p?.z > ball?.position.z).MinBy(p => p?.z);
		WriteLine($"ball: {(ball == null ? "gone" : ball.position)}, next gap: {next}, walls: {spawn.GetCloneWallMaterial()?.color}");
	}

	/// <summary>
	/// The position is set after the parent, so y and z are relative to the parent; with no parent
	/// the object is a root.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(0, y, z);
		return o;
	}

	/// <summary>
	/// The component goes on a new object named after it, a child of parent when one is given, not
	/// on parent itself.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();
	/// <summary>
	/// The button's object name is what "press NAME" and Show match.
	/// </summary>
	static void AddButton(GameObject parent, string name, System.Action onClick) => Add<Button>(name, parent).onClick = onClick;

	/// <summary>
	/// The tag is the part's name, so a tag check on a touched collider tells which part it is; the
	/// box is 1 wide, height tall and 1 deep.
	/// </summary>
	static GameObject AddPart(GameObject obstacle, string name, float y, float z, float height, bool trigger)
	{
		GameObject part = Make(name, obstacle, y, z);
		part.tag = name;
		Collider box = part.AddComponent<Collider>();
		box.size = new Vector3(1, height, 1);
		box.isTrigger = trigger;
		return part;
	}

	static void BuildSplash()
	{
		// Both splash scripts share the one object.
		Add<SplashScript>("Splash").gameObject.AddComponent<CacheChartboostAds>();
	}

	static void BuildMenu()
	{
		MainMenu menu = Add<MainMenu>("MainMenu");
		GameMode mode = Add<GameMode>("GameMode");
		// Both menu scripts get the same two canvas objects, so either can switch between them.
		GameObject menuCanvas = menu.mainMenuCanvas = mode.mainMenuCanvas = Make("MainMenuCanvas");
		GameObject modeCanvas = menu.gameModeCanvas = mode.gameModeCanvas = Make("GameModeCanvas");
		// The mode canvas starts hidden, so its buttons are invisible to press and Show until a
		// script activates it.
		modeCanvas.SetActive(false);
		menu.appURL = "https://example.com/rate";
		menu.moreappsURL = "https://example.com/more-games";
		menu.crossPromoLink1 = "https://example.com/promo";
		AddButton(menuCanvas, "play", menu.PlayGame);
		AddButton(menuCanvas, "rate", menu.RateGame);
		AddButton(menuCanvas, "more", menu.MoreGamesLoad);
		AddButton(menuCanvas, "promo", menu.ClickedAdIcon1);
		AddButton(menuCanvas, "exit", menu.ExitGame);
		// Looked up by name after the button is made and while its canvas is still active, since
		// Find skips inactive objects.
		menu.exitButton = GameObject.Find("exit");
		AddButton(modeCanvas, "easy", mode.PlayEasyMode);
		AddButton(modeCanvas, "hard", mode.PlayHardMode);
		AddButton(modeCanvas, "back", mode.BackToMenu);
	}

	static void BuildGame()
	{
		GameObject ball = Make("Ball");
		// The ball starts weightless with its movement script off, so it stays put until the start
		// button runs StartGame.
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<Collider>();
		ball.AddComponent<Animator>();
		BallMovement movement = ball.AddComponent<BallMovement>();
		movement.enabled = false;
		BallCollision collision = ball.AddComponent<BallCollision>();
		// One Sounds object serves both ball scripts; each sound is a child AudioSource whose
		// object name is what playing it prints.
		Sounds sounds = movement.soundsObject = collision.soundsObject = Add<Sounds>("Sounds");
		AudioSource Sound(string name) => Add<AudioSource>(name, sounds.gameObject);
		sounds.jumpUpSound = Sound("jump");
		sounds.gapPassedSound = Sound("gap");
		sounds.destroySound1 = Sound("destroy1");
		sounds.destroySound2 = Sound("destroy2");
		sounds.pickUpSound = Sound("pickup");
		collision.particlesDestroy = Make("Particles");
		// Marked as a prefab, so it takes no part in frames or lookups; the copies made from it
		// appear as Particles(Clone).
		collision.particlesDestroy.isPrefab = true;

		GameController game = collision.gameController = Add<GameController>("GameController");
		game.ballMovement = movement;
		game.colorChange = Add<ColorChange>("ColorChange");
		game.scoreText = Add<Text>("score");
		// The start button is a child of TapToStart, so hiding that image also hides the button.
		AddButton(game.tapToStartImage = Make("TapToStart"), "start", game.StartGame);
		GameObject over = game.gameOverCanvas = Make("GameOverCanvas");
		game.highScoreText = Add<Text>("best", over);
		game.scoreTextGameOver = Add<Text>("final", over);
		Text record = Add<Text>("record", over);
		record.text = "NEW RECORD!";
		(game.newRecordText = record.gameObject).SetActive(false);
		AddButton(over, "restart", Add<Restart>("Restart").RestartGame);
		AddButton(over, "menu", Add<BackToMainMenu>("BackToMainMenu").LoadMainMenu);
		// Hidden after its children are made; while hidden none of its texts or buttons can be
		// found.
		over.SetActive(false);

		GameObject cam = Make("Camera", null, 0, -10);
		cam.AddComponent<FollowPlayerCam>().target = ball.transform;
		cam.AddComponent<CaptureScreenShot>();
		// Trails the ball by 15 on z and meets each passed obstacle's Obstacle part.
		GameObject trail = Make("ObstacleTrigger", cam, 0, -5);
		// The trail needs a Rigidbody because physics checks overlaps only from colliders that
		// have one; with no velocity it moves only with the camera.
		trail.AddComponent<Rigidbody>().useGravity = false;
		trail.AddComponent<Collider>().isTrigger = true;
		ObstacleSpawn spawn = game.obstacleSpawn = trail.AddComponent<ObstacleSpawn>();
		spawn.gameController = game;
		// One material, shared by the prefab's two walls below.
		spawn.wallMaterial = new Material();

		// The prefab: walls 26 high leave a gap of 8 around the obstacle's y.
		GameObject obstacle = spawn.obstacleObject = Make("Obstacle");
		obstacle.isPrefab = true;
		// Each wall is 26 high, centred at 17 and -17, so the upper spans 4 to 30 and the lower
		// -30 to -4.
		GameObject upper = AddPart(obstacle, "Wall", 17, 0, 26, false), lower = AddPart(obstacle, "Wall", -17, 0, 26, false);
		upper.AddComponent<ObstacleUpYposition>();
		upper.AddComponent<Renderer>().material = lower.AddComponent<Renderer>().material = spawn.wallMaterial;
		// The Score trigger fills the gap; the Obstacle column is 60 high, reaching -30 to 30, so
		// the trail meets it at any y.
		AddPart(obstacle, "Score", 0, 0, 8, true);
		AddPart(obstacle, "Obstacle", 0, 0, 60, true);
		// The cube sits 5 ahead of the walls with a material of its own, so changes to the wall
		// material leave it alone.
		GameObject cube = AddPart(obstacle, "Cube", 0, 5, 1, true);
		cube.AddComponent<Renderer>().material = new Material();
		// When the obstacle is cloned, this array is remapped to the copy's own cube.
		obstacle.AddComponent<BonusObjectPosition>().bonusObjects = new[] { cube };
	}
}

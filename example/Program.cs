using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: does the engine's part of starting the game. It builds the two scenes, then plays them by typed commands.
/// </summary>
public static class Program {

	/// <summary>
	/// Starts the game, then runs a command a line until the input ends or the game quits.
	/// </summary>
	static void Main() {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>
	/// Registers the scene builders and loads the title scene.
	/// </summary>
	public static void Start() {
		SceneManager.builders["BeginingScene"] = BuildBeginingScene;
		SceneManager.builders["PlayingScene"] = BuildPlayingScene;
		SceneManager.LoadScene("BeginingScene");
		Step();
		Print();
	}

	/// <summary>
	/// Runs one command (tap NAME, back, wait N), then prints the screen.
	/// </summary>
	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "tap")
			Tap(words[1]);
		else if (words.Length == 1 && words[0] == "back") {
			Engine.key = KeyCode.Escape;
			Step();
		}
		else if (words.Length > 0 && words[0] == "wait") {
			int frames = 1;
			if (words.Length == 2 && !int.TryParse(words[1], out frames))
				frames = 0;
			for (; frames > 0 && !Engine.quit; frames--)
				Step();
		}
		else {
			Console.WriteLine("Commands: tap NAME, back, wait N");
			return;
		}
		Print();
	}

	//Touches the on-screen object down, then up, in one frame.
	static void Tap(string name) {
		GameObject target = Engine.scene.LastOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<IPointerDownHandler>() != null);
		if (target == null) {
			Console.WriteLine("There is no " + name + " on screen to tap.");
			return;
		}
		PointerEventData ped = new PointerEventData();
		target.GetComponent<IPointerDownHandler>().OnPointerDown(ped);
		target.GetComponent<IPointerUpHandler>()?.OnPointerUp(ped);
		Step();
	}

	//Runs a frame, and the new scene's first frame when it loaded one.
	static void Step() {
		if (Engine.Frame())
			Engine.Frame();
	}

	//Prints the scene, its background and each object on screen.
	static void Print() {
		Console.WriteLine(SceneManager.activeScene + ", background " + Camera.main.backgroundColor);
		foreach (GameObject g in Engine.scene.Where(g => g.activeInHierarchy)) {
			string line = g.name;
			Text text = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			if (text != null)
				line += " \"" + text.text + "\" " + text.color;
			if (image != null && image.enabled)
				line += " " + image.sprite.name;
			if (g.GetComponent<Collider2D>() != null)
				line += " size " + g.transform.localScale.x.ToString("0.00");
			if (sprite != null)
				line += " " + sprite.color;
			if (line != g.name || g.GetComponent<IPointerDownHandler>() != null)
				Console.WriteLine("  " + line);
		}
	}

	//Makes an object with a component.
	static T Make<T>(string name, GameObject parent = null) where T : Component, new() {
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform);
		return g.AddComponent<T>();
	}

	//Makes an image that shows a sprite of its name.
	static Image MakeImage(string name, GameObject parent = null) {
		Image image = Make<Image>(name, parent);
		image.sprite = new Sprite(name);
		return image;
	}

	//Makes a button: an image and its script.
	static T MakeButton<T>(string name, GameObject parent = null) where T : Component, new() {
		return MakeImage(name, parent).gameObject.AddComponent<T>();
	}

	//Makes the scene's camera.
	static void MakeCamera() {
		Make<Camera>("Main Camera").backgroundColor = new Color(0.1f, 0.1f, 0.15f);
	}

	/// <summary>
	/// The title scene.
	/// </summary>
	static void BuildBeginingScene() {
		MakeCamera();
		Make<BeginingGameController>("BeginingGameController").bestScoreText = Make<Text>("BEST");
		Make<GPGController>("GPGController");
		PlayingButton play = MakeButton<PlayingButton>("Play");
		play.circleImg = new Sprite("Circle");
		Animator press = play.gameObject.AddComponent<Animator>();
		press.enabled = false;
		press.clipEnds[""] = "LoadScene";
		MusicButton music = MakeButton<MusicButton>("Music");
		music.SoundSprite = new Sprite("Sound");
		music.NoSoundSprite = new Sprite("NoSound");
		MakeButton<RankingButton>("Ranking");
		MakeButton<RatingButton>("Rating");
		MakeButton<SharingButton>("Sharing");
	}

	/// <summary>
	/// The round's scene.
	/// </summary>
	static void BuildPlayingScene() {
		MakeCamera();
		GameController game = Make<GameController>("GameController");
		PlayerMovement movement = Make<PlayerMovement>("Player");
		PlayerController player = movement.gameObject.AddComponent<PlayerController>();
		movement.gameObject.AddComponent<AudioSource>();
		movement.gameObject.AddComponent<Collider2D>();
		movement.endingSound = player.endingSound = new AudioClip("Ending");
		player.tappingSound = new AudioClip("Tap");
		player.tapingButton = Make<TapingButton>("Screen");
		player.gameController = game;
		game.playerMovement = movement;
		game.colorArr = new[] { new Color(1, 0.4f, 0.4f), new Color(0.4f, 1, 0.4f), new Color(0.4f, 0.6f, 1) };
		game.endingColor = new Color(0.5f, 0, 0);
		game.circleSize1Arr = MakeCircles(movement);
		game.circleSize2Arr = MakeCircles(movement);
		game.circleSize3Arr = MakeCircles(movement);
		game.scoreText = Make<Text>("Score");
		game.playingButtonPreviousScene = MakeImage("PlayingButton");
		GameObject pausing = game.pausingBackground = new GameObject("PausingPanel");
		game.backButton = MakeButton<BackButton>("Back", pausing);
		game.backButton.pausingBackground = pausing;
		game.backButton.player = movement.gameObject;
		MakeButton<HomeButton>("Home", pausing);
		GameObject losing = game.losingBackground = new GameObject("LosingPanel");
		game.endingScoreText = Make<Text>("EndingScore", losing);
		game.bestScoreText = Make<Text>("Best", losing);
		game.newBadge = MakeImage("New", losing);
		game.restartButton = MakeButton<RestartButton>("Restart", losing);
		MakeButton<HomeButton>("Home", losing);
		pausing.SetActive(false);
		losing.SetActive(false);
	}

	//Makes 5 circle prefabs, sized evenly between the player's smallest and largest, smallest first.
	static GameObject[] MakeCircles(PlayerMovement player) {
		GameObject[] circles = new GameObject[5];
		for (int i = 0; i < circles.Length; i++) {
			GameObject circle = circles[i] = Make<SpriteRenderer>("Circle" + i).gameObject;
			float size = player.minSize + (player.maxSize - player.minSize) * (i + 1) / (circles.Length + 1);
			circle.transform.localScale = new Vector3(size, size);
			circle.tag = "Circle";
			circle.AddComponent<Animator>().clipEnds["Fade"] = "Destroy";
			circle.AddComponent<PolygonCollider2D>().isTrigger = true;
			circle.AddComponent<ObstacleController>();
			Engine.scene.Remove(circle);
		}
		return circles;
	}
}

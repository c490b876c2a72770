/*
 * Builds the game's objects before the first frame. Prefabs and resources come first and are kept
 * out of the scene; then the camera, the manager's scripts, the player, the sound sources and the
 * canvases follow, linked through field references and one button listener. Main then hands
 * control to the frame loop.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets up in code the scene that the engine would load, with the inspector's field values, and
/// runs the frame loop.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		// The scene must exist first, because Engine.Run loops without end and Main never gets
		// past it.
		BuildScene ();
		Engine.Run ();
	}

	public static void BuildScene ()
	{
		// Prefabs and resources, outside the scene until instantiated
		var coin = Engine.MakePrefab (new GameObject ("Coin"));
		coin.AddComponent<Renderer> ();
		coin.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);

		var burst = Engine.MakePrefab (new GameObject ("CoinBurst"));
		burst.AddComponent<Renderer> ();
		burst.AddComponent<ParticleSystem> ();
		burst.AddComponent<DestroyFinishedParticles> ();

		// Store turns the label into a prefab, so it stays out of the scene until a script loads
		// it by this path and instantiates it.
		Resources.Store ("companyText", Label (new GameObject ("companyText"), 20));
		// The loop runs from 1 to 16 inclusive, storing sixteen materials under paths such as
		// "logos/Materials/logo16".
		for (int i = 1; i <= 16; i++) {
			Resources.Store ("logos/Materials/logo" + i, new Material { name = "logo" + i });
		}

		// The scene
		var camera = new GameObject ("Main Camera");
		var gameManager = new GameObject ("GameManager");
		var player = new GameObject ("Player") { tag = "Player" };

		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ().fieldOfView = 60;
		camera.AddComponent<CameraController> ();
		// All these fields are set before any Step, so the components' Awake and Start already see
		// them.
		camera.AddComponent<FollowCamera> ().target = player;

		var gameLogic = gameManager.AddComponent<GameLogic> ();
		gameManager.AddComponent<CollisionManager> ().deathParticle = burst;
		// Added disabled, so Engine.Step calls neither its Start nor its Update until something
		// sets enabled back to true.
		gameManager.AddComponent<CompanySpawner> ().enabled = false;
		gameManager.AddComponent<NameGeneration> ();
		gameManager.AddComponent<MainMenu> ();
		gameManager.AddComponent<CoinSpawner> ().coinObj = coin;
		gameManager.AddComponent<GameUI> ();

		player.AddComponent<Renderer> ();
		player.AddComponent<SphereCollider> ();
		var company = player.AddComponent<Company> ();
		player.AddComponent<PlayerController> ();
		company.isPlayer = true;
		// The worth and label are set here rather than in the scene loop because Wake, Awake and
		// Start only run in the first Step.
		company.Worth = GameLogic.newPlayerWorth;
		company.textMeshObj = Label (new GameObject ("PlayerName"), 30);
		// The parent setter keeps the world position, and both objects are at the origin, so the
		// label starts with a local position of zero.
		company.textMeshObj.transform.parent = player.transform;
		company.textMesh = company.textMeshObj.GetComponent<TextMesh> ();

		var music = new GameObject ("Ballstreet Journal").AddComponent<AudioSource> ();
		music.clip = Clip ("Ballstreet Journal");
		// Playing on awake makes the first Step print the music's clip name.
		music.loop = music.playOnAwake = true;

		var sounds = new GameObject ("Sounds");
		var chimes = sounds.AddComponent<RandomSoundEffect> ();
		chimes.chime1 = Clip ("chime1");
		chimes.chime2 = Clip ("chime2");
		chimes.chime3 = Clip ("chime3");
		chimes.chime4 = Clip ("chime4");
		chimes.chime5 = Clip ("chime5");
		var coins = sounds.AddComponent<RandomCoinEffect> ();
		coins.coin1 = Clip ("coin1");
		coins.coin2 = Clip ("coin2");
		coins.coin3 = Clip ("coin3");
		coins.coin4 = Clip ("coin4");
		coins.coin5 = Clip ("coin5");

		var menu = new GameObject ("CanvasMenu");
		Child (menu, "NameField").AddComponent<InputField> ();

		var uiRoot = new GameObject ("UIRootCanvas");
		var score = Child (uiRoot, "ScoreText");
		score.AddComponent<Text> ();
		score.AddComponent<DrawScoreUI> ();
		var news = Child (uiRoot, "NewsText");
		news.AddComponent<Text> ();
		news.AddComponent<Newsfeed> ().speedOfNews = 500;

		var gameOver = new GameObject ("GameOverCanvas");
		Child (gameOver, "GameOverScoreText").AddComponent<Text> ();
		// The Button stub clicks on Return whenever this canvas is active, calling Respawn on the
		// manager's GameLogic directly.
		Child (gameOver, "PlayAgainButton").AddComponent<Button> ().onClick.AddListener (gameLogic.Respawn);
	}

	/// <summary>
	/// Gives the same object back after adding a TextMesh of the given size and an AutoFontScaler.
	/// </summary>
	static GameObject Label (GameObject label, int fontSize)
	{
		label.AddComponent<TextMesh> ().fontSize = fontSize;
		label.AddComponent<AutoFontScaler> ();
		return label;
	}

	/// <summary>
	/// The child is parented after it is made at the origin, so it keeps a zero local position.
	/// </summary>
	static GameObject Child (GameObject parent, string name)
	{
		var child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	static AudioClip Clip (string name)
	{
		// A clip with a name and no audio; Play prints only this name.
		return new AudioClip { name = name };
	}
}

/*
 * Runs the game in-process by stepping Engine a frame at a time, typing keys through Input.Type
 * and checking what the stubs print to the captured console. The constructor builds a fresh scene
 * for each test and resets the game's static fields, which Engine.Reset does not touch. Helpers
 * start a round, let the spawner add rivals and place companies at a chosen worth. Parallel runs
 * are off because the engine, Input and Console are shared statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, through the scene that Program builds, then the rules they rest on.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects every line the stubs print; Count and the Contains checks search it.
	/// </summary>
	StringWriter screen;

	public GameTests ()
	{
		NewScene ();
	}

	void NewScene ()
	{
		Engine.Reset ();
		GameLogic.runGame = false;
		CompanySpawner.MaxCompanies = 14;
		AutoFontScaler.fontSize = 0;
		RandomSoundEffect.playSound = RandomCoinEffect.playCoin = false;
		CameraController.companySpeed = 0;
		// The output is swapped before BuildScene, so the first prints of the scene are captured
		// too.
		Console.SetOut (screen = new StringWriter ());
		Program.BuildScene ();
		// One frame runs every Awake and Start, so GameLogic.Player and the other statics are set
		// before a test uses them.
		Engine.Step ();
		// Off the integer grid that coins and rivals spawn on.
		GameLogic.Player.transform.position = new Vector3 (0.5f, 0.5f, 0);
	}

	static void Frames (int count)
	{
		while (count-- > 0)
			Engine.Step ();
	}

	static Company Player {
		get { return GameLogic.Player.GetComponent<Company> (); }
	}

	static Company[] Rivals {
		get { return UnityEngine.Object.FindObjectsOfType<Company> ().Where (c => !c.isPlayer).ToArray (); }
	}

	static Camera Camera {
		get { return UnityEngine.Object.FindObjectOfType<Camera> (); }
	}

	// Types the name and Return; the spawner is stopped again before it adds a rival.
	static void StartRound (string name = "Acme")
	{
		Input.Type (name + "\n");
		// Input.Next takes one key per Step, so "Acme" and Return need five frames.
		Frames (name.Length + 1);
		GameLogic._CompanySpawner.enabled = false;
	}

	// Lets the spawner add rivals, kept far apart, until the count is reached.
	static Company[] SpawnRivals (int count)
	{
		GameLogic._CompanySpawner.enabled = true;
		// The loop stops as soon as the count is reached, or after at most 60 frames.
		for (int frame = 0; frame < 60 && Rivals.Length < count; frame++) {
			Engine.Step ();
			// After each frame the rivals are moved out of reach of the player and of each other.
			Spread ();
		}
		GameLogic._CompanySpawner.enabled = false;
		// A rival added during the last Update is only awakened and started at the beginning of
		// the next Step.
		Engine.Step ();
		return Rivals;
	}

	static void Spread ()
	{
		var rivals = Rivals;
		// Rivals sit at x = 20, 23, 26 and so on, all at y = 20.
		for (int i = 0; i < rivals.Length; i++)
			rivals [i].transform.position = new Vector3 (20 + 3 * i, 20, 0);
	}

	static void Place (Company company, float worth, Vector3 position)
	{
		company.Worth = worth;
		// The scale is updated at once, so sizes and reach match the new worth before the next
		// frame.
		company.UpdateScale ();
		company.transform.position = position;
	}

	static float Scale (float worth)
	{
		// For example, worth 5 gives 0.45 and worth 5.1 gives 0.455.
		return worth * 0.05f + 0.2f;
	}

	Company GameOver ()
	{
		var rival = SpawnRivals (1) [0];
		// A rival of worth 9 on top of the player of worth 5 takes it over and ends the round.
		Place (rival, 9, Player.transform.position);
		Frames (1);
		return rival;
	}

	int Count (string pattern)
	{
		return Regex.Matches (screen.ToString (), pattern).Count;
	}

	[Fact]
	public void StartRound_ShowsNamedPlayerSpawnsRivalsChimesAndPlaysMusic ()
	{
		var music = GameObject.Find ("Ballstreet Journal");
		Input.Type ("Acme\n");
		// One frame past the five keys, so the round has started and the spawner has had a frame.
		Frames (6);

		Assert.Null (GameObject.Find ("CanvasMenu"));
		Assert.True (GameLogic.Player.activeInHierarchy);
		Assert.Equal ("Acme", Player.Name);
		Assert.Contains ("PlayerName: Acme", screen.ToString ());
		Assert.NotEmpty (Rivals);
		Assert.Equal (1, Count ("sound: chime"));
		Assert.True (music.activeInHierarchy);
		Assert.Contains ("sound: Ballstreet Journal", screen.ToString ());
		Assert.False (Cursor.visible);
		Assert.True (GameLogic.runGame);
	}

	[Fact]
	public void EmptyName_IsGenerated_AndStaysEmptyWithoutNameGeneration ()
	{
		StartRound ("");
		Assert.Matches ("^[A-Z]", Player.Name);
		Assert.Equal (Player.Name, Player.textMesh.text);

		NewScene ();
		UnityEngine.Object.Destroy (GameLogic._NameGeneration);
		Frames (1);
		StartRound ("");
		Assert.True (GameLogic.runGame);
		Assert.Equal ("", Player.Name);
	}

	[Fact]
	public void Steer_AcceleratesByAxesDecaysAndKeepsTheLabelUnder ()
	{
		Input.Type ("d");
		Frames (1);
		// No round is running yet, so the key does not move the player.
		Assert.Equal (0, Player.Velocity.x);

		StartRound ();
		Input.Type ("d");
		Frames (1);
		var speed = Player.Velocity.x;
		Frames (1);
		Assert.True (speed > 0);
		// In the second frame no key is held, since Input clears the axes every frame, so the
		// velocity decays by 0.96.
		Assert.Equal (speed * 0.96f, Player.Velocity.x, 5);
		Assert.True (Player.transform.position.x > 0);
		var label = Player.textMeshObj.transform.position;
		Assert.Equal (Player.transform.position.x, label.x, 5);
		Assert.True (label.y < Player.transform.position.y);
	}

	[Fact]
	public void Rivals_FillToTheLimitOfPlayerWorth_ChaseSmallerAndVeerFromBigger ()
	{
		StartRound ();
		SpawnRivals (10);
		// The rival limit follows the player's worth: 5 allows 5 rivals, and worth 8 below allows
		// 7.
		Assert.Equal (5, Rivals.Length);
		foreach (var rival in Rivals) {
			Assert.Equal ("Sphere", rival.gameObject.name);
			Assert.StartsWith ("logo", rival.GetComponent<Renderer> ().material.name);
			Assert.InRange (rival.Worth, 1, 10);
			Assert.NotEmpty (rival.Name);
			Assert.Equal (rival.Name, rival.gameObject.GetComponentsInChildren<TextMesh> ().Single ().text);
			Assert.NotNull (rival.GetComponent<AIController> ());
		}

		Player.Worth = 8;
		SpawnRivals (10);
		Assert.Equal (7, Rivals.Length);

		var rivals = Rivals;
		foreach (var other in rivals.Skip (3))
			other.Worth = 9;
		// Rival 0 (worth 2) has smaller rival 1 to its right at x = 33 and bigger rival 2 just
		// above it, so chasing shows as positive x and veering as negative y.
		Place (rivals [0], 2, new Vector3 (30, 0, 0));
		Place (rivals [1], 1, new Vector3 (33, 0, 0));
		Place (rivals [2], 9, new Vector3 (30, 1, 0));
		rivals [0].Velocity = new Vector2 (0, 0);
		Frames (10);
		Assert.True (rivals [0].Velocity.x > 0, "chases the smaller company");
		Assert.True (rivals [0].Velocity.y < 0, "veers from the bigger one");
	}

	[Fact]
	public void Names_AreTitleCasedAndMadeOfWindowsOfTheSampleNames ()
	{
		var data = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", "sampleNames.txt")).ToLower ();
		var generator = GameLogic._NameGeneration;
		for (int i = 0; i < 20; i++) {
			var name = generator.GenerateName ().Trim ();
			Assert.True (name.Length >= 3);
			// The name must be title-cased, and every three-letter window of it must appear in the
			// lowered sample file.
			Assert.Equal (System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase (name.ToLower ()), name);
			for (int x = 0; x + 3 <= name.Length; x++)
				Assert.Contains (name.Substring (x, 3).ToLower (), data);
		}
	}

	[Fact]
	public void Coin_RaisesWorthBurstsChimesZoomsAndIsReplaced ()
	{
		StartRound ();
		var coins = UnityEngine.Object.FindObjectsOfType<Coin> ();
		Assert.Equal (5, coins.Length);
		coins [0].transform.position = Player.transform.position;
		Frames (1);

		// The coin adds 0.1 to the worth of 5, which gives a scale of 0.455.
		Assert.Equal (5.1f, Player.Worth, 5);
		Assert.Equal (Scale (5.1f), Player.transform.localScale.x, 5);
		Assert.Equal (Player.transform.position, GameObject.Find ("CoinBurst(Clone)").transform.position);
		Assert.Equal (1, Count ("sound: coin"));
		Assert.Equal (2, Count ("sound: chime"));
		Frames (2);
		// One zoom raises the field of view from 60 to 60.1.
		Assert.Equal (60.1f, Camera.fieldOfView, 4);
		Assert.True (coins [0] == null);
		Assert.Equal (5, UnityEngine.Object.FindObjectsOfType<Coin> ().Length);
		// Sixty frames of 1/60 s cover the burst's default one-second duration, after which it is
		// removed.
		Frames (60);
		Assert.Null (GameObject.Find ("CoinBurst(Clone)"));

		// A coin that updates before the pickups is still taken once.
		var manager = GameObject.Find ("GameManager");
		var old = manager.GetComponent<CollisionManager> ();
		// The new manager is added after the coins in Engine.components, so in each frame the
		// coins update before the pickup check.
		manager.AddComponent<CollisionManager> ().deathParticle = old.deathParticle;
		UnityEngine.Object.Destroy (old);
		Frames (1);
		UnityEngine.Object.FindObjectOfType<Coin> ().transform.position = Player.transform.position;
		Frames (3);
		// A worth of 5.2 and not 5.3 shows that the second coin was counted once.
		Assert.Equal (5.2f, Player.Worth, 5);
	}

	[Fact]
	public void Takeover_AddsATenthGrowsRemovesChimesZoomsAndMakesTheNews ()
	{
		StartRound ();
		var rival = SpawnRivals (1) [0];
		var name = rival.Name;
		// Taking a rival of worth 1 adds a tenth of it: 5 + 0.1 = 5.1.
		Place (rival, 1, Player.transform.position);
		Frames (1);

		Assert.Equal (5.1f, Player.Worth, 5);
		Assert.Equal (Scale (5.1f), Player.transform.localScale.x, 5);
		Assert.True (rival == null);
		Assert.Equal (2, Count ("sound: chime"));
		Frames (1);
		Assert.Equal (60.1f, Camera.fieldOfView, 4);
		// About 320 frames let the headline scroll through a full pass.
		Frames (320);
		Assert.Contains ("NewsText: Acme has acquired " + name + "!", screen.ToString ());
	}

	[Fact]
	public void Takeover_NeedsStrictlyMoreWorth_AndThePlayerReachesFurther ()
	{
		StartRound ();
		var rivals = SpawnRivals (2);
		Place (rivals [0], 3, new Vector3 (10, 10, 0));
		Place (rivals [1], 3, new Vector3 (10, 10, 0));
		Frames (1);
		// At equal worth 3 neither rival takes the other.
		Assert.True (rivals [0] && rivals [1]);

		// Radii 0.225 and 0.125: 0.12 apart is out of a rival's reach, within the player's.
		Place (rivals [0], 5, new Vector3 (10, 10, 0));
		Place (rivals [1], 1, new Vector3 (10.12f, 10, 0));
		Frames (1);
		Assert.True (rivals [1] && rivals [0].Worth == 5);

		rivals [1].transform.position = Player.transform.position + new Vector3 (0.12f, 0, 0);
		Frames (1);
		Assert.False (rivals [1]);
		Assert.Equal (5.1f, Player.Worth, 5);
	}

	[Fact]
	public void Newsfeed_ScrollsThenShowsAtMostTwoHeadlinesAPass ()
	{
		StartRound ();
		var news = GameObject.Find ("NewsText");
		var x = news.transform.localPosition.x;
		Frames (1);
		Assert.True (news.transform.localPosition.x < x);

		var rivals = SpawnRivals (3);
		var feed = news.GetComponent<Newsfeed> ();
		foreach (var rival in rivals) {
			// Equal rivals chase none of the others.
			rival.Worth = 3;
			feed.QueueNews (new NewsItem (Player, rival));
		}
		Frames (320);
		// One pass shows two headlines, each followed by eight spaces.
		Assert.Contains (string.Format ("NewsText: Acme has acquired {0}!        Acme has acquired {1}!        \n",
			rivals [0].Name, rivals [1].Name), screen.ToString ());
		Frames (320);
		Assert.Contains ("NewsText: Acme has acquired " + rivals [2].Name + "!        \n", screen.ToString ());
	}

	[Fact]
	public void Newsfeed_AfterGameOver_OverlappingRivalsChangeNothingAndQueueNothing ()
	{
		StartRound ();
		var rivals = SpawnRivals (3);
		Place (rivals [0], 9, Player.transform.position);
		Frames (1);
		// The rival of worth 9 ended the round.
		Assert.False (GameLogic.runGame);

		Place (rivals [1], 3, new Vector3 (10, 10, 0));
		Place (rivals [2], 1, new Vector3 (10, 10, 0));
		Frames (330);
		// With the round over, the rival of worth 3 did not take the rival of worth 1 on top of
		// it.
		Assert.True (rivals [2] && rivals [1].Worth == 3);
		Assert.Equal (1, Count ("has acquired"));
		Assert.Contains (rivals [0].Name + " has acquired Acme!", screen.ToString ());
	}

	[Fact]
	public void Score_ShowsDollarsOfWorthTimesTenThousand ()
	{
		Frames (1);
		// Worth 5 shows $50000, and 5.25 shows $52500.
		Assert.Contains ("ScoreText: $50000", screen.ToString ());
		Player.Worth = 5.25f;
		Frames (1);
		Assert.Contains ("ScoreText: $52500", screen.ToString ());
	}

	[Fact]
	public void GameOver_HidesPlayerStopsMusicShowsCursorAndTheAcquisition ()
	{
		var music = GameObject.Find ("Ballstreet Journal");
		StartRound ();
		var rival = GameOver ();

		Assert.False (GameLogic.runGame);
		Assert.False (GameLogic.Player.activeInHierarchy);
		Assert.False (music.activeInHierarchy);
		Assert.True (Cursor.visible);
		// The rival gains a tenth of the player's worth: 9 + 0.5 = 9.5.
		Assert.Equal (9.5f, rival.Worth, 5);
		Assert.Contains ("GameOverScoreText: Acme was acquired for $50000!", screen.ToString ());
	}

	[Fact]
	public void PlayAgain_ClearsRivalsAndRestoresPlayerZoomAndLabelSize ()
	{
		StartRound ();
		CameraController.ZoomOut ();
		Frames (1);
		GameOver ();
		// Set to a different size so the check below proves that respawning puts it back to 30.
		AutoFontScaler.fontSize = 50;
		// Return clicks PlayAgainButton, which calls Respawn.
		Input.Type ("\n");
		Frames (2);

		Assert.True (GameLogic.runGame);
		Assert.Empty (Rivals);
		Assert.True (GameLogic.Player.activeInHierarchy);
		Assert.Equal (5, Player.Worth);
		Assert.Equal (Scale (5), Player.transform.localScale.x, 5);
		Assert.Equal ("Acme", Player.textMesh.text);
		Assert.Equal (60, Camera.fieldOfView);
		Assert.InRange (CameraController.companySpeed, 0.1f, 0.4f);
		Assert.Equal (30, AutoFontScaler.fontSize);
		Assert.Null (GameObject.Find ("GameOverCanvas"));
		// Searching only after the game-over text proves the music played again after the respawn.
		Assert.Contains ("sound: Ballstreet Journal", screen.ToString ().Substring (screen.ToString ().IndexOf ("GameOverScoreText")));
	}

	[Fact]
	public void Camera_FollowsPlayerAndZoomsOutFromTheCurrentView ()
	{
		StartRound ();
		Player.transform.position = new Vector3 (3.5f, 2.5f, 0);
		// 400 frames let the camera settle within the one decimal the checks compare.
		Frames (400);
		var eye = Camera.transform.position;
		Assert.Equal (3.5f, eye.x, 1);
		Assert.Equal (2.5f, eye.y, 1);
		Assert.Equal (-10, eye.z);

		CameraController.ZoomOut ();
		Frames (1);
		CameraController.ZoomOut ();
		Frames (1);
		// Two zooms from 60 give 60.2.
		Assert.Equal (60.2f, Camera.fieldOfView, 4);
		Camera.GetComponent<CameraController> ().Reset ();
		Frames (1);
		Assert.Equal (60, Camera.fieldOfView);

		// An offset moves the view off the player on x/y and leaves its depth.
		Camera.GetComponent<FollowCamera> ().offset = new Vector3 (1, -1, 2);
		Frames (400);
		eye = Camera.transform.position;
		// The offset moves the view by +1 on x and −1 on y; its z of 2 is ignored and the depth
		// stays at −10.
		Assert.Equal (4.5f, eye.x, 1);
		Assert.Equal (1.5f, eye.y, 1);
		Assert.Equal (-10, eye.z);
	}

	[Fact]
	public void SoundEffects_PlayOneClipAPerRequest ()
	{
		var sources = UnityEngine.Object.FindObjectsOfType<AudioSource> ().Length;
		RandomSoundEffect.playSound = RandomCoinEffect.playCoin = true;
		Frames (2);
		Assert.Equal (1, Count ("sound: chime[1-5]\n"));
		Assert.Equal (1, Count ("sound: coin[1-5]\n"));
		// The same number of sources shows that playing a clip creates no new AudioSource.
		Assert.Equal (sources, UnityEngine.Object.FindObjectsOfType<AudioSource> ().Length);
	}

	[Fact]
	public void Labels_KeepTheSharedFontSize ()
	{
		StartRound ();
		SpawnRivals (2);
		var labels = UnityEngine.Object.FindObjectsOfType<TextMesh> ();
		// The player's label and those of the two rivals make three.
		Assert.Equal (3, labels.Length);
		Assert.All (labels, label => Assert.Equal (30, label.fontSize));
		AutoFontScaler.fontSize = 40;
		Frames (1);
		Assert.All (labels, label => Assert.Equal (40, label.fontSize));
	}

	[Fact]
	public void Cube_MovesOnXAndZByTheAxes ()
	{
		var cube = new GameObject ("Cube");
		// The component class named cube is added directly, outside the scene that Program builds.
		cube.AddComponent<cube> ();
		Frames (1);
		Input.Type ("dw");
		Frames (2);
		var position = cube.transform.position;
		// Each key is held for one frame, moving 10f/60 along its axis: 'd' on x and 'w' on z,
		// with y left at 0.
		Assert.Equal (10f / 60, position.x, 5);
		Assert.Equal (0, position.y);
		Assert.Equal (10f / 60, position.z, 5);
	}
}

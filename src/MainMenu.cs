/*
 * Starts the first round when Return is pressed while the menu canvas is showing. It activates the
 * player, enables the company spawner, sets GameLogic.runGame, names the player company and its
 * label, then hides the menu canvas, plays a chime and hides the cursor.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
		private CompanySpawner companySpawner;
		private GameObject myCanvas;
		private InputField myInputField;
		private Company company;
		private GameObject mainBgMusic;

		// Use this for initialization
		void Start ()
		{
				companySpawner = GetComponent<CompanySpawner> ();
				myInputField = FindObjectOfType<InputField> ();
				mainBgMusic = GameObject.Find ("Ballstreet Journal");
				myCanvas = GameObject.Find ("CanvasMenu");
				myInputField.Select ();
		}

		// Update is called once per frame
		void Update ()
		{
				// The canvas is deactivated below, so this check lets Return start the round only
				// once.
				if (Input.GetKeyDown (KeyCode.Return) && myCanvas.active) {
						GameLogic.Player.SetActive (true);
						companySpawner.enabled = true;
						GameLogic.runGame = true;
						mainBgMusic.SetActive (true);

						// Set player stuff
						string name = "";
						// An empty field falls back to a generated name, or to an empty name when
						// this object has no NameGeneration.
						if (myInputField.text != "") {
								name = myInputField.text;
						} else {
								NameGeneration gen = gameObject.GetComponent<NameGeneration> ();
								if (gen != null) {
										name = gen.GenerateName ().Trim ();
								}
						}
						company = GameLogic.Player.GetComponent<Company> ();
						company.Name = name;
						company.textMesh.text = name;

						// Destroy the canvas
						myCanvas = GameObject.Find ("CanvasMenu");
						myCanvas.SetActive (false);

						//Do sound effect
						RandomSoundEffect.playSound = true;
			
						// Hide the cursor
						Cursor.visible = false;
				}
		}
}

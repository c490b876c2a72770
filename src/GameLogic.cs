/*
 * Holds the static game state shared by the other scripts. Start caches scene objects and hides
 * the player until the menu starts a round; runGame gates Company.Accelerate and Company.Acquire.
 * GameOver stops the round and shows the game-over canvas; Respawn clears the board, restores the
 * player and camera, and starts a new round.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour
{
		public const float newPlayerWorth = 5.0f;
		public static bool runGame = false;
		static GameObject mainBgMusic;
		public static GameObject GameManager;
		public static GameObject Player;
		public static CompanySpawner _CompanySpawner;
		public static CollisionManager _CollisionManager;
		public static NameGeneration _NameGeneration;
		// Use this for initialization
		void Start ()
		{
				GameManager = GameObject.Find ("GameManager");
				mainBgMusic = GameObject.Find ("Ballstreet Journal");

				Player = GameObject.Find ("Player");
				// Player is cached before deactivating, because GameObject.Find does not return
				// inactive objects.
				Player.SetActive (false);

				_CompanySpawner = GetComponent<CompanySpawner> ();
				_CollisionManager = GetComponent<CollisionManager> ();
				_NameGeneration = GetComponent<NameGeneration> ();
		}

		public void Respawn ()
		{
				Cursor.visible = false;
				GameUI.GameOverCanvas.SetActive (false);

				mainBgMusic.SetActive (true);

				// Destroy all the remaining companies
				foreach (var company in FindObjectsOfType<Company>()) {
						// FindObjectsOfType skips inactive objects, so the deactivated player
						// survives this cleanup.
						Destroy (company.gameObject);
				}

				// Reset the player
				Player.GetComponent<Company> ().Worth = newPlayerWorth;
				// Uses the same formula as Company.UpdateScale, giving 0.45 for worth 5.
				Player.transform.localScale = new Vector3 (newPlayerWorth, newPlayerWorth, newPlayerWorth) * 0.05f + new Vector3 (0.2f, 0.2f, 0.2f);
				Player.transform.localPosition = new Vector3 (Random.Range (-6f, 6f), Random.Range (-2f, 3.5f), 0);
				Player.SetActive (true);

				// Restores the field of view, the company speed and the shared font size.
				FindObjectOfType<CameraController> ().Reset ();

				// Set last, so acquisitions and movement resume only after the board is reset.
				runGame = true;
		}

		// Game over
		public static void GameOver (Company playerCompany)
		{
				Cursor.visible = true;
				// Clearing runGame makes any further Acquire calls in the same collision pass do
				// nothing.
				runGame = false;

				mainBgMusic.SetActive (false);

				// Found again while the player is still active, so the lookup succeeds.
				Player = GameObject.Find ("Player");
				Player.SetActive (false);

				GameUI.GameOverCanvas.SetActive (true);
		
				// The worth shown uses GetDisplayWorth, e.g. 1.25 becomes $12500.
				GameObject.Find ("GameOverScoreText").GetComponent<UnityEngine.UI.Text> ().text = string.Format ("{0} was acquired for ${1}!", playerCompany.Name, playerCompany.GetDisplayWorth ());
		}
}

/*
 * Moves a company and sizes it by its worth. Velocity is integrated every frame and reduced by
 * friction; Accelerate adds to it only while GameLogic.runGame is set. Acquire adds a tenth of the
 * other company's worth, rescales this company, and either ends the game when the other is the
 * player or disables and destroys the other.
 */
using UnityEngine;

public class Company : MonoBehaviour
{
		public const float MaxSpeed = 5;
		public const float Friction = 0.04f;
		public const float AcquisitionWorthScaling = 0.25f;

		public bool isPlayer;
		public float Worth = 1;
		public string Name = "";
		public bool freeze = true;
		public TextMesh textMesh;
		public GameObject textMeshObj;
		public GameObject gameManager;
		/// <summary>
		/// Only x and y pass through; the z of the backing velocity stays as it is.
		/// </summary>
		public Vector2 Velocity {
				get { return new Vector2 (velocity.x, velocity.y); }
				set {
						velocity.x = value.x;
						velocity.y = value.y;
				}
		}

		public float Acceleration = 0.2f;
		Color color;
		Vector3 velocity = new Vector3 ();

		public void Accelerate (Vector2 direction)
		{
				if (GameLogic.runGame) {
						// The incoming direction is scaled by this company's Acceleration, e.g.
						// (0.4,0) times 0.2 adds 0.08 to x velocity.
						Vector2 vel = direction * Acceleration;
						velocity += new Vector3 (vel.x, vel.y, 0);
				}
		}

		// Use this for initialization
		void Start ()
		{
				// Scale is worth times 0.05 plus 0.2, e.g. worth 5 gives 0.45; UpdateScale repeats
				// this after worth changes.
				transform.localScale = new Vector3 (Worth, Worth, Worth) * 0.05f + new Vector3 (0.2f, 0.2f, 0.2f);
				color = new Vector4 (Random.Range (0, 1f), Random.Range (0, 1f), Random.Range (0, 1f), Random.Range (0, 1f));

				if (gameObject.tag == "Player") {
						textMesh = textMeshObj.GetComponent<TextMesh> ();
						textMesh.text = Name;
						gameObject.GetComponent<Renderer> ().material.SetColor ("_Color", color);
				}
		}

		// Update is called once per frame
		void Update ()
		{
				transform.position = transform.position + velocity * Time.deltaTime;
				// Removes 4% of the velocity per frame, so the slowdown per second depends on the
				// frame rate.
				velocity -= velocity * Friction;

				Transform[] transforms = gameObject.GetComponentsInChildren<Transform> ();
				foreach (Transform _transform in transforms) {
						// Child text meshes are pinned 0.7 units below the company's centre.
						if (_transform.gameObject.GetComponent<TextMesh> () != null) {
								_transform.localPosition = new Vector3 (0, -0.7f, 0);
						}
				}
		}

		public void Acquire (Company other)
		{
				if (GameLogic.runGame) {
						// Example: acquiring a company worth 3 adds 0.3.
						Worth += other.Worth * 0.1f;
						UpdateScale ();

						// Check for game over
						if (other.isPlayer) {
								GameLogic.GameOver (other);
						} else {
								// Disabled at once, as the destroy waits for the frame's end.
								other.enabled = false;
								Destroy (other.transform.gameObject);
						}
				}
				
		}

		public int GetDisplayWorth ()
		{
				// Truncates toward zero, e.g. worth 1.25 shows as 12500.
				return (int)(Worth * 10000);
		}

		public void UpdateScale ()
		{
				transform.localScale = new Vector3 (Worth, Worth, Worth) * 0.05f + new Vector3 (0.2f, 0.2f, 0.2f);
		}

}

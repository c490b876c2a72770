using UnityEngine;

public class PlayerController : MonoBehaviour
{
		public const float PlayerAccelerationFactor = 0.4f;

		// Use this for initialization
		void Start ()
		{
	
		}

		// Update is called once per frame
		void Update ()
		{
				Vector2 direction;

				// Normalizing stops diagonal input from being faster than straight input; no input
				// gives a zero vector.
				Vector3 direction3 = new Vector3 (Input.GetAxis ("Horizontal"), Input.GetAxis ("Vertical"));
				// Unlike AI companies, the player's pull is fixed at 0.4 and is scaled again by
				// Company.Acceleration.
				direction = direction3.normalized * PlayerAccelerationFactor;

				GetComponent<Company> ().Accelerate (direction);
		}
}

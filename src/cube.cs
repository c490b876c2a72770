using UnityEngine;

public class cube : MonoBehaviour
{
		public float moveSpeed;
		// Use this for initialization
		void Start ()
		{
				// Overwrites any value set in the Inspector, so the speed is always 10 units per
				// second.
				moveSpeed = 10;
		}

		// Update is called once per frame
		void Update ()
		{
				transform.Translate (moveSpeed * Input.GetAxis ("Horizontal") * Time.deltaTime, 0, moveSpeed * Input.GetAxis ("Vertical") * Time.deltaTime);
		}
}

using UnityEngine;

/// <summary>
/// A pickup that is destroyed at the end of the frame in which Remove is called.
/// </summary>
public class Coin : MonoBehaviour
{
		public float Value;
		public float Radius = 0.2f;

		bool remove;

		// Use this for initialization
		void Start ()
		{
		}

		// Update is called once per frame
		void Update ()
		{
				if (remove) {
						Destroy (gameObject);
				}
		}

		public void Remove ()
		{
				// Destroy takes effect at the end of the frame, so the collision loop that calls
				// this never touches a destroyed object, and the coin can't be taken again next frame.
				remove = true;
				Destroy (gameObject);
		}
}

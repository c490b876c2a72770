using UnityEngine;

/// <summary>
/// A pickup that is destroyed on its next Update after Remove is called, not at once.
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
				// The Destroy is deferred so the collision loop that calls this never touches an
				// already destroyed object.
				remove = true;
		}
}

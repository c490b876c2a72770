using UnityEngine;

/// <summary>
/// Placeholder component with no behaviour; attaching it has no effect.
/// </summary>
public class ScrollBacground : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{

		}

		// Update is called once per frame
		void Update ()
		{

		}
}

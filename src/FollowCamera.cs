using UnityEngine;

/// <summary>
/// Moves toward the target, shifted by offset, on x/y at three times the gap per second, then
/// applies a further 25% lerp per frame.
/// </summary>
public class FollowCamera : MonoBehaviour
{
		public float interpVelocity;
		public GameObject target;
		public Vector3 offset;
		Vector3 targetPos;

		// Use this for initialization
		void Start ()
		{
				targetPos = transform.position;        
		}

		// Update is called once per frame
		void Update ()
		{
				if (target) {
						Vector3 posNoZ = transform.position - offset;
						// Copying the target's z makes the gap planar, so the camera's depth is
						// never pulled toward the target.
						posNoZ.z = target.transform.position.z;
						
						Vector3 diff = target.transform.position - posNoZ;
						interpVelocity = diff.magnitude * 3f;
						
						targetPos = transform.position + (diff).normalized * interpVelocity * Time.deltaTime;
						transform.position = Vector3.Lerp (transform.position, targetPos, 0.25f);
				}
		}
}

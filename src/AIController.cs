/*
 * Steers a computer-run company each frame by picking a random poorer company as its target and
 * heading toward it while being pushed away from nearby companies at least as rich as itself.
 * Update re-picks a target whenever there is none or the current one has caught up in worth;
 * otherwise it computes a steering direction. The direction is scaled by this component's
 * Acceleration and handed to Company.Accelerate, which scales it again and ignores it while no
 * round is running.
 */
using UnityEngine;

public class AIController : MonoBehaviour
{
		public float Acceleration = CameraController.companySpeed;
		private GameObject target;

		// Use this for initialization
		void Start ()
		{
				// Each instance gets its own random rate between 0.05 and 0.4, replacing the value
				// from the field initializer.
				Acceleration = Random.Range (0.05f, 0.4f);
		}
	
		// Update is called once per frame
		void Update ()
		{
				// A destroyed target compares equal to null under Unity's object equality, so an
				// acquired target also triggers a new pick.
				if (target == null || target.GetComponent<Company> ().Worth >= this.GetComponent<Company> ().Worth) {
						SelectTarget (GetComponent<Company> ().Worth);
				} else {
						CalculateAcceleration (GetComponent<Company> ().Worth);
				}
		}

		private void SelectTarget (float worthThreshold)
		{
				Company[] companies = FindObjectsOfType<Company> ();

				// Up to one random draw per company, with repeats possible; if no draw hits a
				// poorer company the old target stays and the next frame tries again.
				int tries = companies.Length;
				while (tries-- > 0) {
						int randomIdx = UnityEngine.Random.Range (0, companies.Length);
						Company company = companies [randomIdx];
						if (company.gameObject != gameObject && company.Worth < worthThreshold) {
								target = company.gameObject;
								break;
						}
				}
		}
	
		private void CalculateAcceleration (float worthThreshold)
		{
				Vector3 direction = (target.transform.position - this.transform.position).normalized;

				// Find companies around
				Company[] companies = FindObjectsOfType<Company> ();
				foreach (var c in companies) {
						// Poorer companies are skipped, so only companies of equal or greater
						// worth repel.
						if (c == this || c.Worth < worthThreshold) {
								continue;
						}

						var otherPosition = c.gameObject.transform.position;
						// This is the true 2D distance on the x/y plane; z is ignored.
						float distance = Mathf.Sqrt (Mathf.Pow (otherPosition.x - this.transform.position.x, 2) + Mathf.Pow (
								c.gameObject.transform.position.y - this.transform.position.y, 2));
						// The range is three times the collider's unscaled radius, so it doesn't
						// grow with the company's scale.
						if (distance <= (GetComponent<SphereCollider> ().radius * 3)) {
								Vector3 influence = (c.gameObject.transform.position - transform.position).normalized;
								direction -= influence;
						}
				}

				// Example: target direction (1,0) and one richer neighbour straight up at (0,1)
				// give (1,-1); with Acceleration 0.2 that is (0.2,-0.2) before Company.Accelerate
				// multiplies it again.
				GetComponent<Company> ().Accelerate (new Vector2 (direction.x, direction.y) * Acceleration);
		}
}

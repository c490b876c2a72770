using UnityEngine;

/// <summary>
/// Each frame handles coin pickups for the player and takeovers between every pair of companies.
/// </summary>
public class CollisionManager : MonoBehaviour
{
		public GameObject deathParticle;
		public float PlayerBias = 0.7f;

		void Start ()
		{
		
		}

		void Update ()
		{
				var companies = FindObjectsOfType<Company> ();
				var coins = FindObjectsOfType<Coin> ();

				foreach (var company in companies) {

						// How big is the thing?
						float localScale = company.GetComponent<SphereCollider> ().radius * company.transform.lossyScale.x;

						// Check if we are close to any coins
						if (company.isPlayer) {
								foreach (var coin in coins) {
										var distance = (company.transform.position - coin.transform.position);
										// A pickup needs the centre distance to be below the
										// difference of the two radii, meaning the coin is roughly
										// inside the company.
										if (distance.magnitude < Mathf.Abs (localScale - coin.Radius * coin.transform.lossyScale.x)) {
												Instantiate (deathParticle, coin.transform.position, coin.transform.rotation);
												RandomCoinEffect.playCoin = true;
												company.Worth += coin.Value;
												company.UpdateScale ();
												RandomSoundEffect.playSound = true;
												
												CameraController.ZoomOut ();
												coin.Remove ();
										}
								}
						}

						// Check if we are close to any companies
						foreach (var other in companies) {
								// Only the strictly richer company of a pair can acquire the
								// other; equal worth means neither can, and a company
								// acquired this frame can't be acquired again.
								if ((company != other) && other.enabled && company.Worth > other.Worth) {
										var distance = (company.transform.position - other.transform.position);
										float otherRadius = other.GetComponent<SphereCollider> ().radius * other.transform.lossyScale.x;
										float bias = 1.0f;

										if (company.GetComponent<PlayerController> () != null) {
												// Multiplying the distance by 0.7 lets the player
												// acquire from about 1/0.7 times further away than
												// rivals.
												bias = PlayerBias;
										}
					                                        
										if (distance.magnitude * bias < Mathf.Abs (localScale - otherRadius)) {
												// The news item is queued before Acquire so it still
												// refers to the acquired company's name; only a takeover
												// that happens, while the round runs, makes the news.
												if (GameLogic.runGame)
														FindObjectOfType<Newsfeed> ().QueueNews (new NewsItem (company, other));
												company.Acquire (other);
												if (company.isPlayer) {
														RandomSoundEffect.playSound = true;
														CameraController.ZoomOut ();
												}

										}
								}
						}


				}
		}
}

/*
 * Keeps the scene topped up to MaxCoins coins by creating at most one new coin per frame at a
 * random spot.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour
{
		public int MaxCoins = 5;
		public float CoinValue = 0.1f;
		public GameObject coinObj;

		// Use this for initialization
		void Start ()
		{

		}

		// Update is called once per frame
		void Update ()
		{
				var coins = FindObjectsOfType<Coin> ();

				if (coins.Length < MaxCoins) {
						SpawnCoin ();
				}
		}

		void SpawnCoin ()
		{
				GameObject coin = Instantiate (coinObj);
				coin.AddComponent<Coin> ();
				coin.GetComponent<Coin> ().Radius = 0.5f;
				coin.GetComponent<Coin> ().Value = CoinValue;
				// The integer overload of Random.Range excludes its maximum, so coins land on
				// whole-number positions from -9 to 8 on x and -4 to 3 on y.
				coin.transform.position = new Vector3 (Random.Range (-9, 9), Random.Range (-4, 4), 0);
		}
}

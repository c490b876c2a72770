/*
 * Fills the scene with AI companies up to a cap tied to the player's worth, creating at most one
 * per frame. Each new company is a sphere with Company and AIController added, a name label child,
 * a random logo material, a random position and a random starting worth.
 */
using UnityEngine;

public class CompanySpawner : MonoBehaviour
{
		public GameObject CompanyText;
		public static float MaxCompanies = 14;
		public static int MaxStartWorth = 5;
		public static int MinStartWorth = 1;

		// Use this for initialization
		void Start ()
		{
				CompanyText = GameObject.Find ("CompanyText");
		}

		// Update is called once per frame
		void Update ()
		{
				var companies = FindObjectsOfType<Company> ();
				// The count includes the player's own company.
				if (companies.Length < MaxCompanies) {
						try {
								// A MissingReferenceException during spawning is swallowed, and
								// the next frame tries again.
								SpawnCompany ();
						} catch (MissingReferenceException) {
						}
				}

				// The cap is recomputed after the check, e.g. player worth 5 gives 5 / 1.5 + 2 ≈
				// 5.33, so at most five companies fit under it.
				MaxCompanies = GameLogic.Player.GetComponent<Company> ().Worth / 1.5f + 2;
		}

		void SpawnCompany ()
		{
				GameObject company = GameObject.CreatePrimitive (PrimitiveType.Sphere);		
				GameObject companytext = (GameObject)Instantiate (Resources.Load ("companyText"));

				company.AddComponent<Company> ();
				company.AddComponent<AIController> ();

				companytext.transform.parent = company.transform;

				// The integer overload of Random.Range picks logo1 through logo16.
				company.GetComponent<Renderer> ().material = (Material)Resources.Load ("logos/Materials/logo" + Random.Range (1, 17));
		
				NameGeneration gen = gameObject.GetComponent<NameGeneration> ();
				if (gen != null) {
						string name = gen.GenerateName ().Trim ();
						// Without a NameGeneration on this object the company keeps its empty Name
						// and the label keeps its prefab text.
						companytext.GetComponent<TextMesh> ().text = company.GetComponent<Company> ().Name = name;
				}

				company.transform.position = new Vector3 (Random.Range (-9, 9), Random.Range (-4, 4), 0);
				// Adding the float worth makes this the float overload, e.g. player worth 5 gives
				// a start worth from 1 to 10.
				company.GetComponent<Company> ().Worth = Random.Range (MinStartWorth, MaxStartWorth + GameLogic.Player.GetComponent<Company> ().Worth);
		}
}

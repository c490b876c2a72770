/*
 * Eases the camera's field of view toward a target and tracks a shared company speed. ZoomOut,
 * called on pickups and player acquisitions, widens the target by 0.1 and raises the speed by one
 * step; Reset returns both to their starting values.
 */
using System;
using UnityEngine;

public class CameraController : MonoBehaviour
{
		public float targetFOV;
		public float currentFOV;
		public float initialFOV;

		/// <summary>
		/// Static initializers run in order, so this reads orgCompanySpeed while it is still 0; the
		/// random value from Start reaches companySpeed only through Reset.
		/// </summary>
		public static float companySpeed = orgCompanySpeed;
		public static float companySpeedStep = 0.018f;
		static float orgCompanySpeed;

		// Use this for initialization
		void Start ()
		{
				initialFOV = currentFOV = targetFOV = FindObjectOfType<Camera> ().fieldOfView;
				orgCompanySpeed = UnityEngine.Random.Range (0.1f, 0.4f);
		}

		// Update is called once per frame
		void Update ()
		{
				// A gap of 0.1 or less snaps to the target, and so does any target below the
				// current value, because the difference is then negative.
				if (targetFOV - currentFOV <= 0.1f) {
						FindObjectOfType<Camera> ().fieldOfView = targetFOV;
				} else {
						// Closes 0.8 of the gap per second, e.g. a gap of 2 at 0.02 s per frame
						// widens the view by 0.032.
						FindObjectOfType<Camera> ().fieldOfView += (targetFOV - FindObjectOfType<Camera> ().fieldOfView) * Time.deltaTime * 0.8f;
				}
				currentFOV = FindObjectOfType<Camera> ().fieldOfView;

		}

		public void Reset ()
		{
				CameraController cam = FindObjectOfType<CameraController> ();
				cam.targetFOV = cam.initialFOV;

				companySpeed = orgCompanySpeed;
				AutoFontScaler.Reset ();
		}

		public static void ZoomOut ()
		{
				CameraController cam = FindObjectOfType<CameraController> ();
				cam.targetFOV = cam.currentFOV + 0.1f;
				companySpeed += companySpeedStep;
		}
}

/*
 * Keeps every text mesh carrying this component at one shared static font size: the first Start
 * records a mesh's size as both current and original, each Update pushes the shared size onto its
 * mesh, and Reset restores the recorded original.
 */
using UnityEngine;

public class AutoFontScaler : MonoBehaviour
{
		public TextMesh textMesh;
		public static int fontSize;
		static int orgFontSize;

		// Use this for initialization
		void Start ()
		{
				textMesh = GetComponent<TextMesh> ();
				// Only the first instance to start records the size, as the static stays non-zero
				// afterwards.
				if (fontSize == 0) {
						fontSize = textMesh.fontSize;
						orgFontSize = fontSize;
				}

		}
	
		// Update is called once per frame
		void Update ()
		{
				if (textMesh.fontSize != fontSize) {
						textMesh.fontSize = fontSize;
				}
		}

		public static void Reset ()
		{
				fontSize = orgFontSize;
		}
}

/*
 * Caches the UI canvases and hides the game-over canvas at start, finding it while it is still
 * active so GameLogic can show and hide it later.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {

	public static GameObject UIRootCanvas;
	public static GameObject GameOverCanvas;

	// Use this for initialization
	void Start () {
		UIRootCanvas = GameObject.Find ("UIRootCanvas");
		GameOverCanvas = GameObject.Find ("GameOverCanvas");
		GameOverCanvas.SetActive (false);
	}
}

/*
 * Pause button that freezes game time and swaps its label, sharing the GameStage.IS_PAUSED flag
 * with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseStage : MonoBehaviour {

	private static string PAUSE = "PAUSE";
	private static string RESUME = "RESUME";
	
	private Button pause;
	private Text txt;

    private float oldTime;

	// Use this for initialization
	void Awake () {
		pause = GetComponent<Button> ();
		txt = transform.GetChild (0).GetComponent<Text> ();

		pause.onClick.AddListener (togglePause);
	}

	private void togglePause(){
		if (!GameStage.IS_PAUSED) {
            // Keeps the previous time scale so that resuming restores it rather than forcing 1.
            oldTime = Time.timeScale;
			Time.timeScale = 0f;
			txt.text = RESUME;
		} else {
            Time.timeScale = oldTime;
			txt.text = PAUSE;
		}

		GameStage.IS_PAUSED = !GameStage.IS_PAUSED;
	}
}

/*
 * A map button that, when enabled, sets Squad.CURRENT_STAGE to its stage, shows the loading
 * overlay and loads the stage scene 0.3 s later; when disabled, a click only plays the cancel
 * sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartStageFromMap : MonoBehaviour
{
	public int stage;

	private Button b;

	public bool enableButton
	{
		set
		{
			// Removing before adding keeps one listener per state across repeated toggles; this
			// relies on b, which Start assigns.
			if (value)
			{
				b.onClick.RemoveListener(doNothing);
				b.onClick.AddListener(loadStage);
			}
			else
			{
				b.onClick.RemoveListener(loadStage);
				b.onClick.AddListener(doNothing);
			}
		}
	}

	private void Start()
	{
		b = GetComponent<Button>();
	}

	private void loadStage()
	{
		Squad.CURRENT_STAGE = stage;
		Image load = Instantiate(GameGraphics.LOADING, GameGraphics.CANVAS.transform).GetComponent<Image>();
		load.sprite = GameGraphics.LOADING_SILVA;
		GameSound.Install.Play();
		Invoke("loadScene", 0.3f);
	}

	private void doNothing()
	{
		GameSound.Cancel.Play();
	}

	private void loadScene()
	{
		SceneManager.LoadScene("Assets/_Scenes/WvzStage.unity");
	}
}

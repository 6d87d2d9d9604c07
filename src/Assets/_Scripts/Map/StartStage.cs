/*
 * Runs the launch sequence when the attached Button is clicked. It animates the loadout legs, puts
 * the hero ship into a lifting interruption and hides the points UI. It then steps through a chain
 * of Invoke calls: engines at 0.3 s, launch 0.4 s later, the loading overlay 0.2 s later and the
 * scene load 0.3 s after that, about 1.2 s in all. The chained methods are called by string name,
 * so renaming any of them breaks the chain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartStage : MonoBehaviour
{
	private HeroShip heroShipComponent;

	private void Awake()
	{
		gameObject.GetComponent<Button>().onClick.AddListener(prepareStage);
	}

	private void prepareStage()
	{
		GameGraphics.LOADOUT_MISC.rightLeg.Play("Side Leg Animation");
		GameGraphics.LOADOUT_MISC.leftLeg.Play("Side Leg Animation");
		GameGraphics.LOADOUT_MISC.centerLeg.Play("Front Leg Animation");
		heroShipComponent = GameGraphics.LOADOUT_MISC.heroShipComponent;
		heroShipComponent.isInteruptable = true;
		heroShipComponent.isInterupted = true;
		heroShipComponent.moveUpY = 2f;
		// moveUpY has to be assigned first, because targetPosition reads it as its y value.
		heroShipComponent.targetPosition = new Vector3(0f, heroShipComponent.moveUpY, 6f);
		heroShipComponent.moveUp = true;
		heroShipComponent.forwardSpeed = 25f;
		heroShipComponent.interruptRotation = Quaternion.Euler(transform.rotation.eulerAngles.x - GameGraphics.INTERUPTION_ROTATION * 0.1f, 0f, transform.rotation.eulerAngles.z - GameGraphics.INTERUPTION_ROTATION * 0.1f);
		heroShipComponent.blockStartFire = true;
		heroShipComponent.interrupt();
		GameGraphics.LOADOUT_MISC.dustBelow.Play();
		GameGraphics.MAIN_CAMERA.shakeFor(0.15f, 0.05f);
		GameGraphics.CANVAS.SetActive(false);
		GameGraphics.POINTS_AVAILABLE_TEXT.gameObject.SetActive(false);
		GameGraphics.POINTS_LOADED_TEXT.gameObject.SetActive(false);
		GameObject.Find("PointsAvailableText").SetActive(false);
		GameObject.Find("PointsLoadedText").SetActive(false);
		GameSound.Install.Play();
		Invoke("engines", 0.3f);
	}

	private void engines()
	{
		heroShipComponent.startEngines = true;
		heroShipComponent.groundObject = false;
		Invoke("launch", 0.4f);
		GameSound.Launch.Play();
	}

	private void launch()
	{
		heroShipComponent.flyForward = true;
		Invoke("loadStage", 0.2f);
	}

	private void loadStage()
	{
		// Missions 4 and above map to stage 3; for example, mission 5 gives 3 and mission 2 gives
		// 2.
		Squad.CURRENT_STAGE = ((Memory.GAME_MEMORY.currentMission >= 4) ? 3 : Memory.GAME_MEMORY.currentMission);
		Image load = Instantiate(GameGraphics.LOADING, GameGraphics.CANVAS.transform).GetComponent<Image>();
		load.sprite = GameGraphics.LOADING_SILVA;
		Invoke("loadScene", 0.3f);
	}

	private void loadScene()
	{
		SceneManager.LoadScene("Assets/_Scenes/WvzStage.unity");
	}
}

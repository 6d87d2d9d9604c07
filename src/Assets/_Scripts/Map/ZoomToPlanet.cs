/*
 * Star-map planet that, when clicked, toggles the main camera's zoom onto itself, fades the other
 * planets' labels and fills the missions panel with its five stages. Its own label follows the
 * planet on screen and shows the stage range, saved ratings and boss name. Infos and the zoom-out
 * pane are static and shared by every planet; the pane's click handler is rebound to whichever
 * planet zoomed last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoomToPlanet : MonoBehaviour {
	private static Vector3 OFFSET = new Vector3(2.0f, 0.5f, -0.8f);
	public static GameObject[] Infos;
	public static GameObject zoomOutPane;
	
	public string Name;
	public int endStage;
	public string bossName;
	public Vector3 infoOffset;
	public bool isSmall;
	public GameObject info;
	
	private StarMapCamera starMapCamera;
	private GameObject missions;
	private Missions missionsComponent;
	private CloseMap exit;
	private Color c = new Color(1f, 1f, 1f, 1f);
	private Color c1 = new Color(1f, 1f, 1f, 1f);
	private float fadeSpeed = 0.1f;
	private bool hideAllButOne = false;
	private int i;
	
	private Vector3 zoomOffset;
	
	void Start() {
		starMapCamera = Camera.main.GetComponent<StarMapCamera>();
		
		// The list is rebuilt when it is missing or when this planet's label is not in the stored
		// array.
		if(Infos == null || System.Array.IndexOf(Infos, info) < 0) {
			Infos = GameObject.FindGameObjectsWithTag("PlanetInfo");
		}
		
		// zoom pane	
		if(zoomOutPane == null) {
			zoomOutPane = GameObject.Find("ZoomOutPane").gameObject;
			zoomOutPane.GetComponent<Button>().onClick.AddListener(zoomOperation);
			zoomOutPane.SetActive(false);
		}
		
		// missions reference
		missions = GameObject.FindGameObjectWithTag("Missions");
		missionsComponent = missions.GetComponent<Missions>();
		exit = GameObject.Find("ExitMap").GetComponent<CloseMap>();
		
		// zoom components		
		info.transform.Find("PlanetName").gameObject.GetComponent<Text>().text = Name;
		// For endStage 10 this reads Stages 6 - 10, followed by the five ratings and the boss
		// name.
		info.transform.Find("BossName").gameObject.GetComponent<Text>().text = "Stages " + (endStage - 4) + " - " + endStage + "   " + getRatingsMap() + "  " + bossName;
		info.GetComponent<Button>().onClick.AddListener(zoomOperation);
	}
	
	void Update() {
		info.GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(gameObject.transform.position) + infoOffset;
		
		if (hideAllButOne && Infos != null) {
			c.a += fadeSpeed;
			c1.a = c.a * 0.6f;
			for(i = 0; i < Infos.Length; i++) {
				if(Infos[i] != info && Infos[i] != null) {
					Infos[i].transform.Find("PlanetName").gameObject.GetComponent<Text>().color = c;
					Infos[i].transform.Find("BossName").gameObject.GetComponent<Text>().color = c1;
				}
			}
			
			// clamp and return control after max transparency
			if(c.a < 0f) {
				c.a = 0f;
			}
			if(c.a > 1f) {
				c.a = 1f;
			}
			// The exact 0 or 1 is reached through the clamps, so a fade at a step of 0.1 ends
			// after about ten frames.
			if(c.a == 0f || c.a == 1f) {
				hideAllButOne = false;
			}
		}
	}

	void OnMouseUp() {
		zoomOperation();
	}
	
	public void zoomOperation() {
		// check scripted open missions
		bool isLocked = true;
		int i, index;
		string bossNameApplicable = null;
		MissionData missionData;
		
		// setup camera
		zoomOffset = isSmall ? OFFSET * 0.35f : OFFSET;
		starMapCamera.lookAtTarget = gameObject.transform;
		starMapCamera.zoomInPos = gameObject.transform.position + zoomOffset;
		starMapCamera.t = 0f;
		// Each call flips zoom in and out, so the same method serves both zooming in and zooming
		// back out.
		starMapCamera.zoomToggle = !starMapCamera.zoomToggle;
		starMapCamera.isZoomIn = !starMapCamera.isZoomIn;
		starMapCamera.isZoomOut = !starMapCamera.isZoomIn;
		
		// setup zoom info
		hideAllButOne = true;
		if(starMapCamera.isZoomIn) {
			// Zooming in makes the step negative so the other labels fade out; zooming out makes
			// it positive so they fade back.
			fadeSpeed *= -1;
		}
		if(starMapCamera.isZoomOut) {
			fadeSpeed = Mathf.Abs(fadeSpeed);
		}
		// The shared pane is rebound so that its click zooms out the planet that last zoomed.
		zoomOutPane.GetComponent<Button>().onClick.RemoveAllListeners();
		zoomOutPane.GetComponent<Button>().onClick.AddListener(zoomOperation);
		zoomOutPane.SetActive(starMapCamera.isZoomIn);
		info.GetComponent<Button>().enabled = !starMapCamera.zoomToggle;
		exit.mode = starMapCamera.isZoomIn ? 2 : 1;
		
		// current missions setup
		for(i = 0; i < 5; i++) {
			// apply boss name to the last stage in list
			index = endStage - (4 - i);
			missionData = Memory.GAME_MEMORY.getMission(index - 1);
			
			// establish current mission data and blockade condition
			isLocked = index > 4;
			
			// apply boss name
			if(i == 4) {
				bossNameApplicable = bossName;
			}
			missionsComponent.setMission(i, index, isLocked, missionData.rating, bossNameApplicable);
		}
		
		// enable mission active buttons
		if(starMapCamera.zoomToggle) {
			// Zooming in waits 0.7 seconds before showing the panel; zooming out hides it at once.
			Invoke("runMissionsAnimation", 0.7f);
		} else {
			Invoke("runMissionsAnimation", 0f);
		}
		GameSound.ClickLong.Play();
	}
	
	private void runMissionsAnimation() {
		missions.SetActive(starMapCamera.zoomToggle);
		if(starMapCamera.zoomToggle) {
			missionsComponent.showUp();
		}
	}
	
	private string getRatingsMap() {
		string rating = string.Empty;
		string ratingNext;
		// Reads the five zero-based missions before endStage, and an empty rating shows as a
		// slash. For example, ratings A, empty, B give A / B followed by the next two.
		int endIndex = endStage - 5;
		for(int i = endIndex; i < endStage; i++) {
			ratingNext = Memory.GAME_MEMORY.getMission(i).rating;
			rating += ratingNext == string.Empty ? "/ " : ratingNext + " ";
		}
		
		return rating;
	}
}

using UnityEngine;
using UnityEngine.UI;

public class Missions : MonoBehaviour {

	private Sprite activeMission, doneMission, lockedMission;
	private Tween[] Tweens;
	private int currentStage;

	private void Start(){

		activeMission = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/mission-marker");
		doneMission = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/mission-complete");
		lockedMission = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/mission-locked");
		// Collected once in Start. Tweens added later are not animated, and showUp before Start
		// finds no array.
		Tweens = this.gameObject.transform.GetComponentsInChildren<Tween>();

	}

	private void Update(){

	}

	/// <summary>
	/// _id indexes both the "Stages" and "Markers" children, so their order must match. _stageNum
	/// counts from 1. An empty _rating means unlocked but not yet rated.
	/// </summary>
	public void setMission(int _id, int _stageNum, bool _isLocked, string _rating="", string _bossName=null){
		Transform stage = this.gameObject.transform.Find("Stages").GetChild(_id);
		Transform marker = this.gameObject.transform.Find("Markers").GetChild(_id);

		stage.Find("StageName").GetComponent<Text>().text = "Stage " + _stageNum;
		stage.Find("Locked").gameObject.SetActive(_isLocked);
		// Locked shows neither Rating nor Active. Unlocked shows exactly one of them.
		stage.Find("Rating").gameObject.SetActive(!_isLocked && _rating != string.Empty);
		stage.Find("Rating").GetComponent<Text>().text = _rating;
		stage.Find("Active").gameObject.SetActive(!_isLocked && _rating == string.Empty);
		stage.GetComponent<StartStageFromMap>().enableButton = !_isLocked;

		// A null boss name leaves whatever subtitle is already there.
		if(_bossName != null){
			stage.Find("StageSub").GetComponent<Text>().text = _bossName;
		}

		// Reset to blue on every call so a reused entry does not keep the green from a rated
		// stage.
		stage.transform.Find("RatingBG").GetComponent<Image>().color = GameGraphics.COLOR_BLUE_HALFOP;

		if(_isLocked){
			
			// Solving random image display error problem.
			// Force using deepcopy to generate a clone for the image!
			marker.GetComponent<Image>().sprite = Instantiate(lockedMission);

		}else{
			
			if(_rating == string.Empty){
				
				// Solving random image display error problem.
				// Force using deepcopy to generate a clone for the image!
				marker.GetComponent<Image>().sprite = Instantiate(activeMission);

			}else{
				
				// Solving random image display error problem.
				// Force using deepcopy to generate a clone for the image!
				marker.GetComponent<Image>().sprite = Instantiate(doneMission);

				stage.transform.Find("RatingBG").GetComponent<Image>().color = GameGraphics.COLOR_MAT_GREEN;

			}
		}


		// Stored zero-based, one less than the shown stage number.
		stage.GetComponent<StartStageFromMap>().stage = _stageNum - 1;
		marker.GetComponent<StartStageFromMap>().stage = _stageNum - 1;
	}

	public void showUp(){
		for(int i=0; i<Tweens.Length; i++){
			Tweens[i].Speed = 10f;
			Tweens[i].Scale = 0f;
			Tweens[i].startScale = 0f;
			Tweens[i].endScale = 1f;
			Tweens[i].runAnimation = true;
		}
	}


}

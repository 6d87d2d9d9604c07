/*
 * Turns presses on a UI button into flags on the object tagged Garrett: in strafe mode a press
 * sets Strafe, otherwise a press targets the closest enemy and sets Back, and a release sets Run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControlGarrettButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public bool strafeMode;
	private Garrett G;

	private void Awake(){
		G = GameObject.FindGameObjectWithTag("Garrett").GetComponent<Garrett>();
	}

	public void OnPointerDown (PointerEventData e) {
		if(!strafeMode){
			G.setClosestEnemyTransform();
			G.Back = true;
		}else{
			G.Strafe = true;
		}
	}

	public void OnPointerUp (PointerEventData e) {
		if(!strafeMode){
			G.Run = true;
		}
	}

}

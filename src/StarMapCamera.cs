/*
 * Animates the star map camera. Start loads resources and saved data. The intro lerps between
 * fixed intro and top poses until the camera reaches top height, then snaps and resets t. Zoom in
 * and zoom out lerp from the current pose, so they ease out; zoomToggle picks the direction, and
 * they share t, which this class resets only after the intro.
 */
using UnityEngine;

public class StarMapCamera : MonoBehaviour {

    
	Vector3 topPos = new Vector3(0, 16.5f, 0f);
	Vector3 topRot = new Vector3 (90, 0, 0);
	Vector3 introPos = new Vector3(0, 2.5f, 0f);
	Vector3 introRot = new Vector3 (80, 0, 0);
	public Vector3 zoomInPos;
	public Transform lookAtTarget;
	public float t;
	float speed = 0.6f;
	bool isIntro = true;

	public bool isZoomIn;
	public bool isZoomOut;
	public bool zoomToggle;

	// Use this for initialization
	void Start () 
	{
		GameGraphics.LoadGeneralResources ();
		Memory.GAME_MEMORY.loadData (); 

	}
	
	// Update is called once per frame
	void Update () {

		if(isZoomIn && zoomToggle)
		{
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, zoomInPos, t);
			gameObject.transform.LookAt (lookAtTarget);
			t += speed / 4 * Time.deltaTime;	
		}

		if(isZoomOut && !zoomToggle)
		{
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, topPos, t);
			gameObject.transform.rotation =  Quaternion.Lerp(gameObject.transform.rotation,  Quaternion.Euler(topRot), t);
			t += speed / 4 * Time.deltaTime;	
		}

		if (isIntro) {
			gameObject.transform.position = Vector3.Lerp(introPos, topPos, t);
			gameObject.transform.rotation =  Quaternion.Lerp( Quaternion.Euler(introRot),  Quaternion.Euler(topRot), t);
			t += speed * 3 * Time.deltaTime;	
			// Lerp clamps at t = 1, so the intro is sure to reach topPos.y and end.
			if (gameObject.transform.position.y >= topPos.y) 
			{
				isIntro = false;
				t = 0;
				gameObject.transform.position = topPos;
				gameObject.transform.rotation = Quaternion.Euler (topRot);
			}
		}
	}

}

using UnityEngine;
using UnityEngine.UI;

/*
 * This class created for Loading background.
 * It animates opacity for Loading background when it shows up.
 */
public class Loading : MonoBehaviour {

	private Text text;
	private Image image;
	private Color imageColor;
	private float speed = 0.1f;
	private float time = 0.0f;

	private void Awake(){
		image = this.GetComponent<Image>();
		imageColor = new Color(1,1,1,0f);
	}

	private void OnEnable(){
		imageColor.a = 0;
		image.color = imageColor;
		time = 0.0f;
	}
	
	private void Update () {
		if(this.gameObject.activeSelf){
			// The Lerp weight grows 0.1 per frame, so alpha reaches 0.95 on the eleventh frame and
			// the fade's length in seconds follows the frame rate. OnEnable rewinds it.
			imageColor.a = Mathf.Lerp(imageColor.a, 0.95f, time);
			image.color = imageColor;
			time += speed;
		}

	}

}

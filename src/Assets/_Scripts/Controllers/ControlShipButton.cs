/*
 * Keeps a UI image over the hero ship's screen position every frame, and has an active flag that
 * shows or hides the image by setting its alpha to 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlShipButton : MonoBehaviour {

	private Color c;
	private Image image;

	private void Awake(){
		c = new Color(1,1,1,1);
		image = this.gameObject.GetComponent<Image>();
	}

	private void Update (){
		if(GameGraphics.GAME_STAGE_COMPONENT.heroShip != null){
			this.transform.position = Camera.main.WorldToScreenPoint(GameGraphics.GAME_STAGE_COMPONENT.heroShip.transform.position);
		}
	}

	private void changeControlState(){
		Debug.Log("hello");
	}

	public bool active{
		get{return c.a > 0f;}
		set{
			if(value){
				c.a = 1f;
			}else{
				c.a = 0f;
			}
			image.color = c;
		}
	}

}

/*
 * Puts a hardpoint button at the screen position of a world Transform. A click stores this
 * instance in the static OPERATING_HARDPOINT and opens the weapons window with the center or side
 * weapon, chosen by isCenter. It then plays the window's cascade animation and a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class HardpointUI : MonoBehaviour {

	public static HardpointUI OPERATING_HARDPOINT;

	public Transform pos;
	public Vector3 v;
	public bool isCenter;

	public string icon{
		set{
			Sprite s = null;

			switch(value){
				
				case "Laser":
					s = GameGraphics.ICON_LASER;
					break;

				case "Pulse":
					s = GameGraphics.ICON_PULSE;
					break;

				case "Arc":
					s = GameGraphics.ICON_ARC;
					break;

				case "Beam":
					s = GameGraphics.ICON_BEAM;
					break;

			}

			// A name with no matching case leaves s null, which clears the first child's icon.
			this.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = s;

		}
	}

	// Use this for initialization
	void Start () {
		// The screen position is computed once, so it does not follow the camera after Start.
		v = pos.position;
		this.GetComponent<RectTransform>().transform.position = Camera.main.WorldToScreenPoint(v);
		this.GetComponent<Button>().onClick.AddListener(openWeaponWindow);
	}
	
	// Open the weapons modal.
	private void openWeaponWindow(){
		OPERATING_HARDPOINT = this;
		GameGraphics.LOADOUT_MISC.weaponsWindow.gameObject.SetActive(true);
		if(isCenter){
			GameGraphics.LOADOUT_MISC.weaponsWindow.reflectContent(Memory.GAME_MEMORY.centerWeapon);
		}else{
			GameGraphics.LOADOUT_MISC.weaponsWindow.reflectContent(Memory.GAME_MEMORY.sideWeapon);
		}

		GameGraphics.LOADOUT_MISC.weaponsWindow.GetComponent<CanvasCascade>().runAnimation();
		GameSound.ClickShort.Play();
	}

}

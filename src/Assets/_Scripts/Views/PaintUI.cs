/*
 * Toggles the base screen between the loadout view and a first-person paint mode. This button and
 * the exit-paint button both call showFirstPerson, which uses isOn to set the camera flags and to
 * show one group of objects while hiding the other, then flips isOn.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintUI: MonoBehaviour{
    bool isOn;
    void Start(){
        // Paint controls start hidden and isOn starts false, so the first call enters paint mode.
        isOn = false;
        GetComponent<Button> ().onClick.AddListener (showFirstPerson);
        GameGraphics.BASE_EXIT_PAINT.GetComponent<Button> ().onClick.AddListener (showFirstPerson);

        GameGraphics.BASE_PAINT_BODY.SetActive (false);
        GameGraphics.BASE_PAINT_STROKE.SetActive (false);
    }

    void showFirstPerson(){

        GameGraphics.MAIN_CAMERA.switchToTopInBase = isOn;
        GameGraphics.MAIN_CAMERA.switchToFirstPersonInBase = !isOn;

        // Hides this button on entering paint mode; it reappears on exit because isOn is then
        // true.
        gameObject.SetActive (isOn);

        GameGraphics.BASE_HARDPOINT_CENTER.SetActive (isOn);
        GameGraphics.BASE_HARDPOINT_LEFT.SetActive (isOn);
        GameGraphics.BASE_HARDPOINT_RIGHT.SetActive (isOn);

        GameGraphics.BASE_ARMOR_CONTAINER.SetActive (isOn);
        GameGraphics.BASE_FIRERATE_CONTAINER.SetActive (isOn);
        GameGraphics.BASE_LEVEL_BAR_CONTAINER.SetActive (isOn);

        GameGraphics.LEVEL_BADGE.gameObject.SetActive (isOn);

        GameGraphics.BASE_TABS.gameObject.SetActive (isOn);
        GameGraphics.BASE_EXIT_PAINT.SetActive (!isOn);

        GameGraphics.BASE_PAINT_BODY.SetActive (!isOn);
        GameGraphics.BASE_PAINT_STROKE.SetActive (!isOn);

        GameSound.ClickShort.Play ();

        isOn = !isOn;
    }
}

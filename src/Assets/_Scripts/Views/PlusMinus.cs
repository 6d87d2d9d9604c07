/*
 * A stepper button that can be held down. A click fires changeValue once; holding starts repeated
 * calls after 0.5 s, then every 0.1 s until release. onChange is raised only while the button is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlusMinus: MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
	
    public delegate void Change(PlusMinus but);
    public Change onChange;

	private Button but;
	private Image image;

    /// <summary>
    /// ModalWindow.setWeapon reads this value as the step to apply.
    /// </summary>
    public int direction = 1;

    public bool enable{
        get{ return but.enabled; }
        set{

            // A disabled button is dimmed to 30% alpha.
            Color alpha = !value
                ? new Color( 1,   1,   1,  0.3f )
                : new Color( 1,   1,   1       );

            image.color = alpha;
            but.enabled = value;
        }
    }

	void Awake () {

		but = GetComponent<Button> ();
		image = GetComponent<Image> ();

		but.onClick.AddListener (changeValue);
	}

	public void OnPointerDown(PointerEventData e){
		InvokeRepeating ("changeValue",0.5f,0.1f);
	}

	public void OnPointerUp(PointerEventData e){
		CancelInvoke ("changeValue");
	}

	void changeValue(){

		if ( onChange != null && enable) {
            onChange (this);
			GameSound.ClickShort.Play ();
		}
	}
}

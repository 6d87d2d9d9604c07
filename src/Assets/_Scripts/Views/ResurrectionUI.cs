/*
 * Builds two progress bars from GameGraphics.PROGRESS_BAR on the canvas, one for good particles
 * and one for bad, and both start empty. The active setter shows or hides the two bars together.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResurrectionUI : MonoBehaviour{

    public bool active{
        set{
            goodParticlesUI.SetActive(value);
            badParticlesUI.SetActive(value);
        }
    }

    GameObject goodParticlesUI;
    GameObject goodParticlesUIFiller;

    GameObject badParticlesUI;
    GameObject badParticlesUIFiller;

    RectTransform goodTransform;   
    public RectTransform goodTransformFiller;

    RectTransform badTransform;   
    public RectTransform badTransformFiller;

    const int y = -250;

    float half;

    Vector2 size = new Vector2(200,20);

    void Awake(){

        // Half the camera's pixel width, used as the x position of both bars so they sit at the
        // same point.
        half = Camera.main.pixelWidth * 0.5f;

        goodParticlesUI = Instantiate (GameGraphics.PROGRESS_BAR, GameGraphics.CANVAS.transform);

        goodTransform = goodParticlesUI.GetComponent<RectTransform> ();
        goodTransform.anchoredPosition = new Vector3 (half, y);
        goodTransform.sizeDelta = size;

        goodTransformFiller = goodParticlesUI.transform.GetChild (0).GetComponent<RectTransform> ();
        goodTransformFiller.sizeDelta = size;
        // An x scale of 0 leaves the fill empty at the start.
        goodTransformFiller.localScale = new Vector3 (0,1,1);


        badParticlesUI = Instantiate (GameGraphics.PROGRESS_BAR, GameGraphics.CANVAS.transform);

        badTransform = badParticlesUI.GetComponent<RectTransform> ();
        badTransform.anchoredPosition = new Vector3 (half, y);
        // Mirroring the bad bar on x makes it extend the opposite way from the good one, so the
        // two bars read outward from a shared point.
        badTransform.localScale = new Vector3 (-1,1,1);
        badTransform.sizeDelta = size;

        badTransformFiller = badParticlesUI.transform.GetChild (0).GetComponent<RectTransform> ();
        badTransformFiller.sizeDelta = size;
        badTransformFiller.localScale = new Vector3 (0,1,1);
        badTransformFiller.GetComponent<Image>().color = new Color (1, 0.6f, 0);
    }
}

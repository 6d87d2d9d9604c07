/*
 * Start button that, once clicked, plays two sounds, fades its image and label out together and
 * then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartGame : MonoBehaviour{

    Image image;
    Text text;

    Color imageColor;
    Color textColor;

    float time;
    float speed = 1.0f;

    bool active = false;

    void Awake () {
        image = GetComponent<Image>();
        text = transform.GetChild(0).GetComponent<Text>();

        imageColor = new Color(1, 1, 1, 1);
        textColor = new Color(0, 1, 1, 1);

        GetComponent<Button> ().onClick.AddListener (setActive);
    }

    void setActive(){
        active = true;
        GameSound.ClickLong.Play ();
        GameSound.WelcomeBack.Play();
    }
    
    void Update () {
        if (active) {
            // Lerp uses the growing time as its factor, so alpha falls faster as the fade goes on.
            imageColor.a = Mathf.Lerp(imageColor.a, 0, time);
            textColor.a = imageColor.a;

            image.color = imageColor;
            text.color = textColor;

            time += speed * Time.deltaTime;

            // Mathf.Round rounds 0.5 down to 0, so this holds once time exceeds 0.5, about half a
            // second at speed 1.
            if(Mathf.Round(time) == 1){
                Destroy(gameObject);
            }
        }	
    }
}

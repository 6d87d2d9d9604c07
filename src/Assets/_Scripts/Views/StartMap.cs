/*
 * Button that plays a click, shows the map loading image and loads the StarMap scene 0.3 seconds
 * later, so the image appears first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMap : MonoBehaviour{
    void Awake(){
        GetComponent<Button> ().onClick.AddListener (loadMap);
    }

    void loadMap(){
        GameSound.ClickLong.Play ();

        Image load = Instantiate (GameGraphics.LOADING, GameGraphics.CANVAS.transform).GetComponent<Image> ();
        load.sprite = GameGraphics.LOADING_MAP;

        Invoke ("loadScene", 0.3f);
    }

    void loadScene(){
        SceneManager.LoadScene ("Assets/_Scenes/StarMap.unity");
    }
}

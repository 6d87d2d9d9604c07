/*
 * Button that shows a loading image and, after a short delay, loads the Base scene, optionally
 * rolling XP back to its saved old value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReturnToBase: MonoBehaviour{

    public bool resetXP;

    void Start(){
        GetComponent<Button> ().onClick.AddListener (loadBase);
    }

    void loadBase(){
        Image load = Instantiate (GameGraphics.LOADING, GameGraphics.CANVAS.transform).GetComponent<Image> ();
        load.sprite = GameGraphics.LOADING_PIT;

        // Invoke runs on scaled time, so unpausing here lets the delayed load actually fire.
        Time.timeScale = 1;
        GameStage.IS_PAUSED = false;
        GameSound.Engine.Stop ();

        if (resetXP) {
            Memory.GAME_MEMORY.xp = Memory.GAME_MEMORY.oldXp;
        }

        Invoke ("loadScene", 0.3f);
    }

    void loadScene(){
        SceneManager.LoadScene ("Assets/_Scenes/Base.unity");
    }
}

/*
 * Button that leaves the map view, rewired by the mode setter. Mode 1, also set up by Awake, shows
 * the loading overlay, clears ZoomToPlanet's static panes, plays a click and loads the base scene.
 * Mode 2 instead sends the click to zoomOperation of the planet the star map camera looks at.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CloseMap : MonoBehaviour
{
    ZoomToPlanet zoomedPlanet;

    void Awake()
    {
        zoomedPlanet = GameObject.Find("Silva").GetComponent<ZoomToPlanet>();
        gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(loadMap);
    }

    public int mode
    {
        set
        {
            switch (value)
            {
                case 1:
                    gameObject.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(zoomedPlanet.zoomOperation);
                    gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(loadMap);
                break;

                case 2:
                    // The planet is fetched here and stored, so mode 1 can later remove exactly
                    // the delegate that was added.
                    zoomedPlanet = Camera.main.GetComponent<StarMapCamera>().lookAtTarget.GetComponent<ZoomToPlanet>();
                    gameObject.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(loadMap);
                    gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(zoomedPlanet.zoomOperation);
                break;
            }
        }
    }

    private void loadMap()
    {
        Instantiate(GameGraphics.LOADING, GameGraphics.CANVAS.transform);
        ZoomToPlanet.Infos = null;
        ZoomToPlanet.zoomOutPane = null;
        GameSound.ClickShort.Play();
        // The scene loads 0.3 s later, after the click sound starts and the loading overlay
        // exists.
        Invoke("loadScene", 0.3f);
    }

    private void loadScene()
    {
        SceneManager.LoadScene("Assets/_Scenes/Base.unity");
    }
}

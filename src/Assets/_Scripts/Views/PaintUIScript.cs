/*
 * Lets the player recolor the hero ship. A button follows a point on the ship on screen, and each
 * click steps through GameGraphics.MAT_COLORS. The chosen color goes to the body or stroke
 * materials, depending on isBody, and is saved through Memory.GAME_MEMORY. Start must run before
 * any click, because it caches the materials and the swatch.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintUIScript: MonoBehaviour{

    public Transform pointReference;

    public bool isBody;

    Color body{
        get{
            return bodyHull.color;
        }

        // Hull and engine always get the same color, so the getter reads only the hull.
        set{
            bodyHull.color = bodyEngine.color = value;
            Memory.GAME_MEMORY.bodyColor = value;
        }
    }

    Color stroke{
        get{
            return strokeHull.color;
        }

        set{
            strokeHull.color = strokeEngine.color = value;
            Memory.GAME_MEMORY.strokeColor = value;
        }
    }

    Material bodyHull;
    Material bodyEngine;
    Material strokeHull;
    Material strokeEngine;

    GameObject colorObj;
    Image colorObjImg;
    Button color;

    RectTransform tr;

    int currentColor;

    void Start(){

        // The index starts at 0 whatever color is saved, so the first click shows MAT_COLORS[1].
        currentColor = 0;

        bodyHull = GameGraphics.LOADOUT_MISC.heroShipComponent.bodyHull;
        bodyEngine = GameGraphics.LOADOUT_MISC.heroShipComponent.bodyEngine;
        strokeHull = GameGraphics.LOADOUT_MISC.heroShipComponent.strokeHull;
        strokeEngine = GameGraphics.LOADOUT_MISC.heroShipComponent.strokeEngine;
        tr = GetComponent<RectTransform> ();
        colorObj = transform.Find("Color").gameObject;
        colorObjImg = colorObj.GetComponent<Image> ();
        color = colorObj.GetComponent<Button> ();
        colorObjImg.color = isBody ? body: stroke;

        color.onClick.AddListener (changeColor);
    }

    void Update(){
        tr.transform.position = Camera.main.WorldToScreenPoint (pointReference.position);
    }


    void changeColor(){
        currentColor++;

        // Wraps the index around: with 5 colors, index 4 becomes 5 and then resets to 0.
        if (currentColor == GameGraphics.MAT_COLORS.Length) {
            currentColor = 0;
        }

        Color c = GameGraphics.MAT_COLORS [currentColor];
        colorObjImg.color = c;

        if(isBody){
            body = c;
        }else{
            stroke = c;
        }

        Memory.GAME_MEMORY.saveData ();
    }

}

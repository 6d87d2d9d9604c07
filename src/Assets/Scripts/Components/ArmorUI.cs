/*
 * Keeps a ship's armor bar on the shared canvas over the ship. getArmorUI must run first: it
 * creates the bar prefab and finds the parent and inner RectTransforms. Then Update projects the
 * ship to screen space each frame, and the armor setter rescales the inner bar.
 */
using UnityEngine;

/// <summary>
/// Класс ArmorUI
/// Представляет собой полоску, отображающая уровень брони корабля
/// </summary>
public class ArmorUI : MonoBehaviour
{
    public GameObject armorUIObject;
    public RectTransform armorUIScale;
    public RectTransform armorUIparentTrans;

    /// <summary>
    /// Screen-space shift applied to the projected point, so a ship seen at (400, 300) gets its bar
    /// at (375, 330).
    /// </summary>
    Vector3 armorUIOffset = new Vector3(-25f, 30f);

    public Vector3 armorPos
    {
        set
        {
            Transform t = armorUIparentTrans.transform;
            Vector3 p = value + armorUIOffset;
            armorUIScale.transform.position = p;
            t.position = p;
        }
    }

    public Vector3 armor
    {
        set { armorUIScale.transform.localScale = value; }
    }

    public void getArmorUI()
    {
        armorUIObject = Instantiate(GameGraphics.ARMOR_PREFAB, GameGraphics.CANVAS.transform);
        armorUIparentTrans = armorUIObject.GetComponent<RectTransform>();
        armorUIScale = armorUIObject.transform.GetChild(0).GetComponent<RectTransform>();
    }

    void Update()
    {
        armorPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
    }
}

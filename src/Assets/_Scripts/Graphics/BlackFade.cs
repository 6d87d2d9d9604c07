/*
 * Fades a UI Image's alpha. Setting fadeDirection to IN or OUT picks the step and end alpha and
 * starts a callback every 0.1 s that moves alpha by 0.1. It stops at the end value after about one
 * second and destroys the object if destroy is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackFade : MonoBehaviour
{
    public const string IN = "in", OUT = "out";

    private Color c;
    public Image image;
    private float speed, startAlpha, endAlpha;
    public bool destroy = false;

    public string fadeDirection
    {
        set
        {
            switch (value)
            {
                case IN:
                    speed = 0.1f;
                    startAlpha = 0f;
                    endAlpha = 1f;
                    break;
                case OUT:
                    speed = -0.1f;
                    startAlpha = 1f;
                    endAlpha = 0f;
                    break;
            }
            fade();
        }
    }

    void Awake()
    {
        image = GetComponent<Image>();
    }

    private void fade()
    {
        c = image.color;
        c.a = startAlpha;
        InvokeRepeating("fadeProcessing", 0f, 0.1f);
    }

    private void fadeProcessing()
    {
        c.a += speed;
        image.color = new Color(c.r, c.g, c.b, c.a);
        // Rounding to one decimal absorbs the float drift from adding 0.1 ten times, so the end
        // value is still matched.
        if (System.Math.Round(c.a, 1) == endAlpha)
        {
            if (destroy) Destroy(gameObject);
            CancelInvoke("fadeProcessing");
        }
    }
}

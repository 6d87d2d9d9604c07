/*
 * Drives a multi-part pickup built from child objects. Awake caches the mesh's second material,
 * the collider's starting size and the particle model on child 0. init switches on each other
 * child with its particle object and light. deactivate marks the pickup spent, tints the material
 * and lights, hides the particles, starts the middle effect and plays the collect sound. init must
 * run before deactivate, since deactivate reads the arrays init fills.
 */
using UnityEngine;

/// <summary>
/// Класс Direction
/// Описывает составную система компонент корректирующей траектории полета корабля
/// </summary>
public class Direction : MonoBehaviour
{
    public bool isFirst, isLast, isActive = true, isSilent;
    public SeModel middleParticles;
    public Transform[] Addons;
    public const int scoresWorth = 70;

    private Material m;
    private GameObject[] Ps;
    private Light[] Lights;
    private Transform sub;
    public Vector3 startCollider;

    void Awake()
    {
        m = gameObject.GetComponent<MeshRenderer>().materials[1];
        startCollider = GetComponent<BoxCollider>().size;

        middleParticles = transform.GetChild(0).GetComponent<SeModel>();
    }

    public void init()
    {
        Ps = new GameObject[transform.childCount];
        Lights = new Light[Ps.Length];

        // Starts at 1 because child 0 is the middle particle model; slot 0 of both arrays stays
        // null, and deactivate skips it the same way.
        for (int i=1; i<Ps.Length; i++)
        {
            sub = transform.GetChild(i);
            sub.gameObject.SetActive(true);
            Ps[i] = sub.GetChild(0).gameObject;
            Lights[i] = sub.GetChild(1).GetComponent<Light>();
            Ps[i].SetActive(true);
            Lights[i].gameObject.SetActive(true);
        }
    }

    public void deactivate(Color c)
    {
        isActive = false;
        m.color = c;

        for (int i=1; i < Ps.Length; i++)
        {
            Ps[i].SetActive(false);
            Lights[i].color = c;
        }

        middleParticles.gameObject.SetActive(true);
        middleParticles.Members[0].isRun = true;

        GameSound.CollectHP.Play();
    }
}

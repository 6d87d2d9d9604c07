using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queen squad, a compact formation of ~9 interseptors with complex movement pattern (circles). 
/// Created to avoid heavy multiple fighters pause and movement on the grid. Empty fighters which are queen module
/// children starts fighters movement in circle patterns with random params
/// </summary>
public class QueenSquad : MonoBehaviour
{
    private const string LAUNCH_INTERSEPTOR = "launchInterseptor";

    public List<GameObject> Units; //< squad hulls
    public int unitsCount;
    public int unitsDefeated;

    private int currentInterseptor;
    private int i;
    private GameObject interseptor;
    private Interseptor interseptorComponent;
    private float globalxRot;
    private float globalzRot;
    private int radius;


    void Awake()
    {
        // Int Random.Range excludes the max, so r is 0 or 1 and c is -1 or 1. This makes
        // globalxRot either -7 or 7.
        int r                   = Random.Range(0, 2);
        int c                   = (r * 2) - 1;

        Units = new List<GameObject>();
        unitsCount              = 9;
        currentInterseptor      = 0;
        globalxRot              = 7.0f * c;
        globalzRot              = Random.Range(-7.0f, 16.0f);
        // The int overload gives a radius of 4 to 8. Every interceptor in the squad shares these
        // values, so they all fly one pattern.
        radius                  = Random.Range(4, 9);
    }

    void Start()
    {
        if (!GameGraphics.GAME_STAGE_COMPONENT.isResurrection)
        {
            // One interceptor is launched every 0.15 s, so with 9 units the last one leaves 1.2 s
            // after start.
            InvokeRepeating(LAUNCH_INTERSEPTOR, 0, 0.15f);
        }
    }
       
    /// <summary>
    /// Commands the interceptor pause.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void commandSquadPause(bool active, bool show = true)
    {
        for (int i = 0; i < Units.Count; i++)
        {
            // Interceptors are destroyed 8 s after launch but stay in the list, so destroyed
            // entries must be skipped.
            if (Units[i] != null)
            {
                Ship s          = Units[i].GetComponent<Ship>();
                s.enabled       = active;
                Units[i].SetActive(show);
            }
        }

        if (active)
        {
            // Resuming restarts launches only while part of the squad is still unlaunched.
            if (currentInterseptor < unitsCount)
            {
                InvokeRepeating(LAUNCH_INTERSEPTOR, 0, 0.15f);
            }
        }
        else
        {
            CancelInvoke(LAUNCH_INTERSEPTOR);
        }
    }

    /// <summary>
    /// Destroys the squad. We need this in case of game reload
    /// </summary>
    public void destroySquad()
    {
        CancelInvoke(LAUNCH_INTERSEPTOR);
        for (i = 0; i < Units.Count; i++)
        {
            Destroy(Units[i]);
        }
    }

    /// <summary>
    /// Launchs the interseptor in random circle-pattern movement
    /// </summary>
    private void launchInterseptor()
    {
        // This is checked on every tick because resurrection can begin after launching has
        // started.
        if (GameGraphics.GAME_STAGE_COMPONENT.isResurrection)
        {
            CancelInvoke(LAUNCH_INTERSEPTOR);
        }
        else
        {
            interseptor                         = Instantiate(GameGraphics.INTERSEPTOR_PREFAB, GameGraphics.STAGE_OUTSIDE_POS, GameGraphics.QUATERNION_ZERO);

            interseptorComponent                = interseptor.GetComponent<Interseptor>();
            interseptorComponent.startCircleMove = true;
            interseptorComponent.xRotPoint      = globalxRot;
            interseptorComponent.zRotPoint      = globalzRot;
            interseptorComponent.radius         = radius;
            interseptorComponent.AddsConnect    = this;

            Units.Add(interseptor);
       
            // Each interceptor lives 8 s. Its list entry then compares equal to null.
            Destroy(interseptor, 8);

            currentInterseptor++;
            if (currentInterseptor == unitsCount)
            {
                CancelInvoke(LAUNCH_INTERSEPTOR);
            }
        }
    }
}

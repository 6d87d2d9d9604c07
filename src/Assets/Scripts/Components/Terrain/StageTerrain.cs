/*
 * Builds an endless ground from terrain patches laid in a row along z under one container, which
 * Update slides toward negative z each frame. addTerrain appends ten patches and puts the
 * generation trigger on the second-to-last one, so the hero reaching it requests the next batch
 * before the row runs out. After the first batch, a batch may open with three cave patches bounded
 * by enter and exit trigger walls. terrainCounter counts all patches ever placed and fixes where
 * the next goes. stopTerrain and startTerrain pause or resume scrolling and can hide or show the
 * ground defences.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Класс StageTerrain
/// Представляет систему генерации игрового поля
/// </summary>
public class StageTerrain : MonoBehaviour
{
    /// <summary>
    /// Scroll speed in units per second; Awake starts with it and startTerrain restores it.
    /// </summary>
    public static float defaultSpeed = 8.5f;
    public List<GameObject> CurrentDefences;

    public float Speed;
    public bool stopGenerateGround;

    GameObject[] Patches;
    GameObject patch, cavePatch;
    float patchLength;

    /// <summary>
    /// Stays true until the first addTerrain finishes, so the opening batch never gets a cave
    /// section.
    /// </summary>
    bool isFirstPatchArray = true;
    GameObject terrainContainer;
    Rigidbody terrainRigid;
    GameObject p;
    Vector3 v;

    GameObject triggerWall;
    GameObject generationTrigger;
    GameObject caveEnter, caveExit;

    GameObject[] GroundTerrain;

    /// <summary>
    /// Patch index counter; at a patch length of 20, with the container moved to z = -35, patch 12
    /// lands at 20 * 12 - 35 = 205.
    /// </summary>
    int terrainCounter;

    void Awake ()
    {
        terrainCounter = 0;
        Speed = defaultSpeed;

        terrainContainer = new GameObject();
        terrainRigid = terrainContainer.AddComponent<Rigidbody>();
        // Kinematic, so physics never pushes or drops the container; only Update moves it.
        terrainRigid.isKinematic = true;
        terrainContainer.name = "Terrain";

        Patches = new GameObject[] 
        {
            Resources.Load(GameGraphics.TERRAIN_PATCH_SILVA_1) as GameObject,
            Resources.Load(GameGraphics.TERRAIN_PATCH_SILVA_2) as GameObject,
            Resources.Load(GameGraphics.TERRAIN_PATCH_SILVA_3) as GameObject
        };

        cavePatch = Resources.Load(GameGraphics.TERRAIN_PATCH_SILVA_CAVE_1) as GameObject;

        triggerWall = Resources.Load(GameGraphics.STAGE_TRIGGER) as GameObject;
        generationTrigger = Instantiate(GameGraphics.TERRAIN_GENERATION_TRIGGER, terrainContainer.transform);
        
        // One length from the first prefab's bounds, less 0.01 so neighbours overlap slightly, is
        // used for every patch, cave patches included.
        patchLength = Patches[0].GetComponent<Renderer>().bounds.size.z - 0.01f;
    }

    void Start()
    {
        addTerrain();
    }

    void Update()
    {
        // At the default 8.5 and 60 frames per second the row moves about 0.14 units per frame.
        terrainContainer.transform.position += Vector3.back * Speed * Time.deltaTime;
    }

    GameObject Patch
    {
        // The int overload of Random.Range excludes the upper bound, so each of the three prefabs
        // is equally likely.
        get { return Patches[Random.Range(0, Patches.Length)]; }
    }

    public void stopTerrain(bool hide = false)
    {
        Speed = 0;
        if (hide)
        {
            controlGroundDefences(false);
            terrainContainer.SetActive(false);
        }
    }

    public void startTerrain(bool show = false)
    {
        Speed = defaultSpeed;
        if (show) 
        {
            terrainContainer.SetActive(true);
            controlGroundDefences(true);
        }
    }

    /// <summary>
    /// Toggles each surviving defence on every GroundTerrain-tagged tile, plus its armor bar; the
    /// bar is parented to the canvas by ArmorUI, so hiding the defence alone would leave it
    /// visible.
    /// </summary>
    private void controlGroundDefences(bool active)
    {
        GroundTerrain = GameObject.FindGameObjectsWithTag("GroundTerrain");

        for (int i=0; i<GroundTerrain.Length; i++)
        {
            List<GameObject> defences = GroundTerrain[i].GetComponent<GroundDefences>().DefencesList;
            for (int j=0; j<defences.Count; j++)
            {
                // Destroyed defences remain in the list and compare equal to null, so they are
                // skipped.
                if (defences[j] != null)
                {
                    defences[j].GetComponent<Ship>().armorUI.armorUIObject.SetActive(active);
                    defences[j].SetActive(active);
                }
            }
        }
    }

    /// <summary>
    /// Replaces every cave tile with a random plain patch at the same position and rotation. It
    /// then destroys entries of the tile's defence list, the tile itself and both cave walls.
    /// </summary>
    public void replaceGround()
    {
        GroundTerrain = GameObject.FindGameObjectsWithTag("GroundTerrain");
        if (GroundTerrain.Length > 0) 
        { 
            for (int i = 0; i < GroundTerrain.Length; i++)
            {
                GroundDefences gd = GroundTerrain[i].GetComponent<GroundDefences>();
                GameObject tile = Instantiate(Patch, terrainContainer.transform);
                tile.transform.position = GroundTerrain[i].transform.position;
                tile.transform.rotation = GroundTerrain[i].transform.rotation;

                for (int j = i; j < gd.DefencesList.Count; j++)
                {
                    Destroy(gd.DefencesList[j]);
                }
                Destroy(GroundTerrain[i]);
            }
            Destroy(caveEnter);
            Destroy(caveExit);
        }
    }

    public void addTerrain()
    {
        int totalPatches = 10, startFrom = 0;

        // After the first batch, and unless ground generation is stopped, an even coin flip sets
        // startFrom to 3. Indices 0 to 2 then become cave patches and 3 to 9 plain ones, so the
        // batch is ten patches either way.
        if (!isFirstPatchArray && !stopGenerateGround) startFrom = Random.value >= 0.5f ? 3 : 0;
        if ((startFrom != 0) && (!isFirstPatchArray))
        {
            caveEnter = Instantiate(triggerWall, terrainContainer.transform);
            caveEnter.GetComponent<TerrainTrigger>().switcher = true;

            caveExit = Instantiate(triggerWall, terrainContainer.transform);
            caveExit.GetComponent<TerrainTrigger>().switcher = false;

            // A patch's current z is patchLength times its index plus the container's current z,
            // so this puts the enter wall on the last patch already placed.
            caveEnter.transform.position =
                new Vector3(
                    caveEnter.transform.position.x,
                    caveEnter.transform.position.y,
                    patchLength * (terrainCounter - 1) + terrainContainer.transform.position.z
                );

            // Cave patches are turned 180 degrees about y.
            getTerrainArray(0, startFrom, true, 180f);

            // The newest child is the last cave patch; the exit wall goes half a patch beyond it.
            caveExit.transform.position =
                new Vector3(
                    caveExit.transform.position.x,
                    caveExit.transform.position.y,
                    terrainContainer.transform.GetChild(terrainContainer.transform.childCount - 1).transform.position.z +
                    patchLength * 0.5f 
                );

            GameSound.GroundDefences.Play();
            // Caps other music at half volume for the length of the ground defences cue.
            GameGraphics.GAME_SOUND.Limit(GameSound.GroundDefences, 0.5f);
        }

        getTerrainArray(startFrom, totalPatches, false);

        // The trigger was the container's first child and each new patch is appended last, so
        // childCount - 2 is the second-to-last patch of this batch.
        generationTrigger.transform.position = new Vector3(
            generationTrigger.transform.position.x,
            generationTrigger.transform.position.y,
            terrainContainer.transform.GetChild(terrainContainer.transform.childCount - 2).transform.position.z
        );

        isFirstPatchArray = false;
    }

    void getTerrainArray(int startFrom, int count, bool groundDefence, float _yRotation = 0)
    {
        v = default(Vector3);
        for (int i = startFrom; i < count; i++)
        {
            patch = groundDefence ? cavePatch : Patch;

            p = Instantiate(patch, terrainContainer.transform);
            // Placing by index relative to the container's present z keeps the row seamless
            // although the container moves between batches.
            v.Set(0f, -7.16f, patchLength * terrainCounter + terrainContainer.transform.position.z);
            p.transform.position = v;

            v.Set(0f, _yRotation, 0f);
            p.transform.rotation = Quaternion.Euler(v);
            terrainCounter++;
        }
    }
}

/*
 * Builds a cruiser from a row of modules and scrolls it left until lastBlock's x reaches minus
 * half a module width, then hands play over to a boarding phase. initWave schedules launchUnit
 * once a second, and each call spawns one module further along x. Once all modules are placed,
 * launchUnit activates the first module, lays out the Direction waypoints through initDefences and
 * starts dismissUnit, which passes the active pattern from module to module every sb.hang seconds.
 * FixedUpdate moves modules and waypoints together. Once both beams of lastBlock are gone, it
 * fades to black and calls commandHeroShipLand, which lands the hero ship, adds a CruiserDefence
 * sharing the Directions list and spawns Garrett.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Cruiser wave.
/// </summary>
public class CruiserWave : Wave, IWave
{
    private Direction direction;
    /// <summary>
    /// Latches the landing sequence so FixedUpdate starts it only once after the beams are gone.
    /// </summary>
    private bool doneTriggered;
    private bool shipArrived;
    /// <summary>
    /// Right-most module, assigned in initDefences; it carries the landing pad, the garrett point
    /// and the beams whose loss ends the fight.
    /// </summary>
    public CruiserModule lastBlock;
    /// <summary>
    /// Scratch reference reused by several methods; setBlock reads whichever module initDefences
    /// assigned just before calling it.
    /// </summary>
    private CruiserModule module;
    private CruiserDefence cruiserDefence;
    /// <summary>
    /// Waypoints laid out by initDefences: one at the last module's door, then two per module, so 2
    /// * Units.Count + 1 in all.
    /// </summary>
    private List<Direction> Directions = new List<Direction>();
    /// <summary>
    /// Addon template created for each aggressive block; its picked children move onto waypoints
    /// and the rest is destroyed.
    /// </summary>
    private GameObject addons;
    private Vector3 moveSpeed;
    private float speedMod = 0.7f;
    private float centerX = -CruiserModule.SIZE*0.5f;
    private Vector3 directionPoint = Vector3.zero;
    private Vector3 doorPos = Vector3.zero;
    private Vector3 garrettPoint = Vector3.zero;
    private Quaternion blockRot = Quaternion.Euler(0, 180, 0);
    /// <summary>
    /// Addons given to each waypoint of an aggressive block, computed in setBlock from the stage.
    /// </summary>
    private int addonsCount;

    void FixedUpdate()
    {
        if (move)
        {
            // Inside FixedUpdate Time.deltaTime returns the fixed step, so the cruiser moves 0.7
            // units per second independent of frame rate.
            moveSpeed = Vector3.left * Time.deltaTime * speedMod;
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].transform.position += moveSpeed;
            }

            // Waypoints shift by the same offset so they stay on their doors and garrett points.
            for (int i = 0; i < Directions.Count; i++)
            {
                Directions[i].transform.position += moveSpeed;
            }

            if (lastBlock.transform.position.x <= centerX)
            {
                move = false;
            }
        }

        // Unity's overloaded == treats destroyed objects as null, so this fires once both beams of
        // the last module are destroyed or were never assigned.
        if ((!doneTriggered) && (lastBlock != null) && (lastBlock.beam1 == null) && (lastBlock.beam2 == null))
        {
            doneTriggered = true;

            // Fades in from transparent black to cover the one-second wait before the landing;
            // commandHeroShipLand fades out again.
            GameGraphics.GAME_STAGE_COMPONENT.fade.image.color = new Color(0, 0, 0, 0);
            GameGraphics.GAME_STAGE_COMPONENT.fade.fadeDirection = BlackFade.IN;
            GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.mouseEnabled = false;
            Invoke("commandHeroShipLand", 1);
        }
    }

    #region  IWAVE

    /// <summary>
    /// Inits the wave.
    /// </summary>
    /// <param name="_sb">Sb.</param>
    public void initWave(SquadBalanceItem _sb)
    {
        isFinished      = false;
        sb              = _sb;
        unitsCount      = sb.unitsNumber;

        getShipBodies(sb.UnitsPool);
        startPosition.Set(8.0f, -3.2f, 12.0f);

        HeroShip.zMax                   = 4.5f;
        HeroShip.repairTime             = 0;

        // One module per second: with 3 units, the calls at 0, 1 and 2 seconds spawn them, and the
        // call at 3 seconds finishes deployment.
        InvokeRepeating(LAUNCH_UNIT, 0.0f, 1.0f);
    }

    /// <summary>
    /// Launchs the unit.
    /// </summary>
    public void launchUnit()
    {
        if (currentUnit < unitsCount)
        {
            // Modules sit one module width apart, e.g. 8, 8 + SIZE, 8 + 2 * SIZE for three, so the
            // last spawned is furthest right.
            startPosition.x =  8.0f + CruiserModule.SIZE*currentUnit;
            Units.Add(Instantiate(GameGraphics.CRU_MODULE, startPosition, blockRot));
            // Indexing by currentUnit relies on Units holding no earlier entries when the wave
            // started.
            module = Units[currentUnit].GetComponent<CruiserModule>();
            module.WaveConnect = this;
            if (currentUnit == 0)
            {
                // Only the first module shows the cruiser's front piece; initDefences enables the
                // back piece on the last.
                module.cruiserFront.SetActive(true);
            }

            currentUnit++;
        }
        else
        {
            CancelInvoke(LAUNCH_UNIT);
            waveDeployed                    = true;
            // From here on currentUnit is the index of the module currently running its pattern,
            // starting with the first.
            currentUnit                     = 0;
            module                          = Units[currentUnit].GetComponent<CruiserModule>();
            module.startPattern(true);
            module.isActive                = true;
            // Layout must exist before move is set, since FixedUpdate reads lastBlock and
            // Directions while moving.
            initDefences();

            InvokeRepeating(DISMISS_UNIT, sb.hang, sb.hang);
            move = true;
        }
    }

    /// <summary>
    /// Dismisses the unit.
    /// </summary>
    public override void dismissUnit()
    {
        // The last module is never stopped here, so it keeps firing. With 3 modules: the first
        // call stops 0 and starts 1, the second stops 1 and starts 2, and later calls only raise
        // currentUnit.
        if (currentUnit < unitsCount - 1)
        {
            module = Units[currentUnit].GetComponent<CruiserModule>();
            module.stopPattern(true);
            module.isActive = false;
        }

        currentUnit++;

        if (currentUnit < unitsCount)
        {
            module = Units[currentUnit].GetComponent<CruiserModule>();
            module.startPattern(true);
            module.isActive = true;
        }
    }
        
    /// <summary>
    /// Commands the wave pause.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public override void commandWavePause(bool active, bool show = true, List<GameObject> _CustomUnits = null)
    {
        List<GameObject> CustomUnits    = _CustomUnits == null ? Units : _CustomUnits;

        for (int u = 0; u < CustomUnits.Count; u++)
        {
            commandModule(CustomUnits[u].GetComponent<CruiserModule>(), active, show);
        }

        if (active)
        {
            // Resumes whichever phase was running; an undeployed wave keeps spawning every 0.3
            // seconds instead of 1, and the hand-over restarts with a full sb.hang delay.
            if (waveDeployed)
            {
                InvokeRepeating(DISMISS_UNIT, sb.hang, sb.hang);
            }
            else
            {
                InvokeRepeating(LAUNCH_UNIT, 0.0f, 0.3f);
            }
        }
        else
        {
            CancelInvoke(LAUNCH_UNIT);
            CancelInvoke(DISMISS_UNIT);
        }
    }

    private void commandModule(CruiserModule _module, bool active, bool show)
    {
        List<GameObject> CustomUnits    = new List<GameObject>();

        // Written for every module with the same value, so resuming an undeployed wave leaves the
        // cruiser still.
        move                            = active && waveDeployed;
        _module.enabled                 = active;
        _module.gameObject.SetActive(show);
        _module.resurrectionMode(show);

        // Collects the module's child ships that still exist; destroyed ones compare equal to null
        // and are left out.
        if (_module.shipAddon != null)
        {
            CustomUnits.Add(_module.shipAddon.gameObject);
        }   
        
        if (_module.beam1 != null)
        {
            CustomUnits.Add(_module.beam1.gameObject);
        }

        if (_module.beam2 != null)
        {
            CustomUnits.Add(_module.beam2.gameObject);
        }

        if (CustomUnits.Count > 0)
        {
            // Passes the module's own isActive so only the module currently in its pattern resumes
            // firing.
            subModuleCommand(active, show, CustomUnits, _module.isActive);
        }

        // Waypoints and their addons follow the modules' visibility; this repeats for each module
        // with the same result.
        for (int d = 0; d < Directions.Count; d++)
        {
            direction                   = Directions[d];
            direction.gameObject.SetActive(show);
            for (int a = 0; a < direction.Addons.Length; a++)
            {
                direction.Addons[a].gameObject.SetActive(show);
            }
        }
    }

    private void subModuleCommand(bool active, bool show, List<GameObject> CustomUnits, bool isFatherActive)
    {
        for (int u = 0; u < CustomUnits.Count; u++)
        {
            Ship ush                    = CustomUnits[u].GetComponent<Ship>();
            QueenSquad queen            = CustomUnits[u].GetComponent<QueenSquad>();

            // Immune ships keep their armor bar hidden even when shown.
            if (!ush.immune)
            {
                ush.armorUI.armorUIObject.SetActive(show);
            }
            else
            {
                ush.armorUI.armorUIObject.SetActive(false);
            }
            
            // Ships fire only when the wave resumes and their parent module is the active one.
            if (isFatherActive && active)
            {
                ush.startFire();
            }
            else
            {
                ush.stopFire(false);
            }

            if (ush.ramInd != null)
            {
                ush.ramInd.SetActive(show);
            }
            else
            {
                CancelInvoke(CAST_RAM);
            }
            
            CustomUnits[u].SetActive(show);

            // Queen squads under a module pause or resume their own interceptors too.
            if (queen != null)
            {
                queen.commandSquadPause(active, show);
            }
        }
    }

    #endregion

    //sets hero ship on landing area and init garrett
    private void commandHeroShipLand()
    {
        // Gathered first: FindGameObjectsWithTag returns only active objects, and these bars are
        // hidden further down.
        GameObject[] armorUI                                                        = GameObject.FindGameObjectsWithTag("ShipArmorUI");
        GameGraphics.GAME_STAGE_COMPONENT.heroShip.transform.rotation               = Quaternion.Euler(0.0f, 45.0f, 0.0f);
        GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.stopFire(false);
        GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.blockStartFire          = true;

        // Without the Rigidbody, physics no longer moves the ship once it is placed on the pad.
        Destroy(GameGraphics.GAME_STAGE_COMPONENT.heroShip.GetComponent<Rigidbody>()); //removes rigidbody from heroship
        GameGraphics.GAME_STAGE_COMPONENT.heroShip.transform.position = new Vector3(lastBlock.landinPos.position.x, lastBlock.landinPos.position.y + 0.2f, lastBlock.landinPos.position.z); //set position over launching pad

        GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.groundObject = true;
        GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.startEngines = false;

        garrettPoint = lastBlock.transform.Find(CruiserModule.GARRETT_POINT).position;
        // The defence lives on the last module and receives the same Directions list object that
        // initDefences filled.
        cruiserDefence = lastBlock.gameObject.AddComponent<CruiserDefence>();
        cruiserDefence.Directions = Directions;
        cruiserDefence.initWave(sb);

        GameGraphics.GAME_STAGE_COMPONENT.Garrett = Instantiate(GameGraphics.GARRETT);
        GameGraphics.GAME_STAGE_COMPONENT.Garrett.transform.position = garrettPoint;
        GameGraphics.GAME_STAGE_COMPONENT.GarrettComponent = GameGraphics.GAME_STAGE_COMPONENT.Garrett.GetComponent<Garrett>();
        GameGraphics.GAME_STAGE_COMPONENT.GarrettComponent.WaveConnect = cruiserDefence;
        GameGraphics.GAME_STAGE_COMPONENT.GarrettComponent.CruiserWaveConnect = this;

        GameGraphics.GAME_STAGE_COMPONENT.GarrettComponent.garretY                  = garrettPoint.y;

        for (int u = 0; u < Units.Count; u++)
        {
            module              = Units[u].GetComponent<CruiserModule>();

            // setBlock flags every second module, starting with the second from the back.
            if (module.isBeamDefence == true)
            {
                module.beamDefence.SetActive(true);
                module.beamDefence.GetComponent<BeamDefence>().animate = true;
                module.beamDefence2.SetActive(true);
                module.beamDefence2.GetComponent<BeamDefence>().animate = true;
            }
        }

        for (int a = 0; a < armorUI.Length; a++)
        {
            armorUI[a].SetActive(false);
        }
            
        // Camera jumps to the intro spot and zooms toward Garrett; switchCamera turns this into
        // following a second later.
        GameGraphics.MAIN_CAMERA.transform.position = GameGraphics.CRUISER_CAMERA_INTRO_POS;
        GameGraphics.MAIN_CAMERA.trackTarget = GameGraphics.GAME_STAGE_COMPONENT.Garrett.transform;

        GameGraphics.MAIN_CAMERA.LookAtTarget = true;
        GameGraphics.MAIN_CAMERA.zoomLimit = 1.5f;
        GameGraphics.MAIN_CAMERA.zoomToTarget = true;

        GameGraphics.GAME_STAGE_COMPONENT.fade.fadeDirection = BlackFade.OUT;
        GameSound.Engine.Stop();

        // Camera switches 1 second and Garrett runs 2 seconds after the landing.
        Invoke("switchCamera", 1);      
        Invoke("runGarrettRun", 2);
    }

    //inits defence waves which has garretts across
    private void initDefences()
    {
        // Modules alternate between aggressive, with addons on their waypoints, and beam defence,
        // starting with the last module.
        bool isAggressive = true;
        // Highest index is the right-most module, because launchUnit spawns at increasing x.
        int startBlockIndex = Units.Count - 1;

        lastBlock = Units[startBlockIndex].GetComponent<CruiserModule>();
        garrettPoint = lastBlock.transform.Find(CruiserModule.GARRETT_POINT).position;
        doorPos = lastBlock.doorL.gameObject.transform.position;
        Directions = new List<Direction>();

        // First waypoint sits at the last module's door, at floor height -1.8 and the garrett
        // point's depth; addDirection marks it isFirst.
        directionPoint.Set(doorPos.x, -1.8f, garrettPoint.z);

        addDirection(false, false);

        // Walks back to front. With 3 modules: 2 aggressive, 1 beam defence, 0 aggressive, giving
        // waypoints 0 to 6.
        for (int u = startBlockIndex; u >= 0; u--)
        {
            module = Units[u].GetComponent<CruiserModule>();
            module.groundObject = true;
            setBlock(isAggressive, -1.8f);
            isAggressive = (!isAggressive);
        }

        //init first direction
        Directions[0].init();
        lastBlock.cruiserBack.SetActive(true);
    }

    //set 2 points around doors (top and bottom)
    private void setBlock(bool isAggressive, float floor)
    {
        // Works on the module field that initDefences set just before the call.
        doorPos = module.doorL.gameObject.transform.position;

        if (isAggressive)
        {
            directionPoint.Set(module.transform.position.x + 5.5f, floor, 13.5f);
            addons = Instantiate(GameGraphics.DIRECTION_ADDON, directionPoint, GameGraphics.QUATERNION_ZERO);
            // (Squad.CURRENT_STAGE + 1) / 4 is integer division, so stages 0 to 2 give no addons;
            // at stage 3, 20 children give round(10 * 0.1) = 1 per waypoint.
            addonsCount = Mathf.RoundToInt((addons.transform.childCount * 0.5f) * ((Squad.CURRENT_STAGE + 1) / 4 * 0.1f));
        }
        else
        {
            // Beam-defence modules get no addons; commandHeroShipLand switches their beam defences
            // on at landing.
            module.isBeamDefence = true;
        }

        // Two waypoints per module, at its door then at its garrett point; beam-defence blocks'
        // waypoints are silent.
        directionPoint.Set(doorPos.x, floor, module.transform.position.z);
        addDirection(isAggressive, (!isAggressive));

        directionPoint.Set(module.transform.Find(CruiserModule.GARRETT_POINT).position.x, floor, module.transform.position.z);
        addDirection(isAggressive, (!isAggressive));
       
        // Children already moved onto waypoints survive; the template with the rest is destroyed.
        Destroy(addons);
    }

    //add direction
    private void addDirection(bool addons, bool isSilent)
    {
        Directions.Add(Instantiate(GameGraphics.DIRECTION, directionPoint, GameGraphics.QUATERNION_ZERO).GetComponent<Direction>());
        int lastIndex                               = Directions.Count - 1;
        direction                                   = Directions[lastIndex];

        if (lastIndex == 0)
        {
            direction.isFirst                       = true;
        }

        // With one door waypoint plus two per module, index Units.Count * 2 is the final one.
        if (lastIndex == Units.Count * 2)
        {
            direction.isLast                        = true;
        }

        if (addons)
        {
            direction.Addons                        = getRandomAddonsFor(direction.transform);
        } 

        direction.isSilent                          = isSilent;
    }

    //get random addons, add them to parent
    private Transform[] getRandomAddonsFor(Transform rootTrans)
    {
        Transform[] result                          = new Transform[addonsCount];

        for (int i = 0; i < addonsCount; i++)
        {
            // Rounding Random.value * (count - 1) gives an index from 0 to count - 1. Reparenting
            // removes the child from the template, so no child is picked twice and the second
            // waypoint draws from what remains.
            result[i]                               = addons.transform.GetChild(Mathf.RoundToInt(Random.value * (addons.transform.childCount - 1)));
            result[i].parent                        = rootTrans;
        }

        return result;
    }

    //stop zooming, follow target
    private void switchCamera()
    {
        // Runs one second after landing: the zoom-in ends and the camera follows Garrett.
        GameGraphics.MAIN_CAMERA.zoomToTarget = false;
        GameGraphics.MAIN_CAMERA.FollowTarget = true;
        GameGraphics.MAIN_CAMERA.switchToCruiser = true; //used to overwrite camera position varibable (it is changing after hero pause)
    }

    //activates runing garrett
    private void runGarrettRun()
    {
        // Two seconds after landing Garrett starts running and the garrettFire and garrettStrafe
        // objects are shown.
        GameGraphics.GAME_STAGE_COMPONENT.GarrettComponent.Run = true;
        GameGraphics.GAME_STAGE_COMPONENT.garrettFire.SetActive(true);
        GameGraphics.GAME_STAGE_COMPONENT.garrettStrafe.SetActive(true);
    }
}

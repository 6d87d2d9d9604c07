/*
 * Player ship that is steered by dragging with the mouse, kept inside a fixed play area, and shows
 * its armor and spare lives in the stage UI. The Armor setter decides how each hit lands. An
 * ordinary hit stores the value and grants a short immunity. A hit to zero while spare lives
 * remain starts a resurrection state instead. A second zero during that state ends it. Releasing
 * the mouse slows time and shows the extra controls, and pressing again restores normal speed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HeroShip : Ship
{
    public const string TAG = "HeroShip";
    public bool mouseEnabled = true;

    Vector3 movement;
    Vector3 offset;
    Vector3 clampedPosition;

    public int resurrections;

    Rigidbody rb;
    ControlShipButton controlShipButton;

    ParticleSystem leftEngine;
    ParticleSystem rightEngine;

    Color c;

    public Material bodyHull;
    public Material bodyEngine;

    public Material strokeHull;
    public Material strokeEngine;

    static float xLimit = 4.2f;
    static float zMin = -3.3f;
    public static float zMax = 10f;
    public static float repairTime = 3f;

    public bool startEngines
    {
        set
        {
            if (!value)
            {
                leftEngine.Stop();
                rightEngine.Stop();
            }
            else
            {
                leftEngine.Play();
                rightEngine.Play();
            }
        }
    }

    public override int Armor
    {
        get
        {
            return  armor;
        }

        set
        {
            GameGraphics.GAME_STAGE_COMPONENT.heroShipHpTextUI.text = value.ToString();

            // A zero hit while already resurrecting clears both lives and stored armor, and
            // reports the failed repair to the psToAvoid array if one exists.
            if (value == 0 && GameGraphics.GAME_STAGE_COMPONENT.isResurrection)
            {
                resurrections = base.Armor = 0;
                if (GameGraphics.GAME_STAGE_COMPONENT.psToAvoid != null)
                {
                    GameGraphics.GAME_STAGE_COMPONENT.psToAvoid.GetComponent<PSArray>().repairFail();
                }
            }
            else if (value == 0 && resurrections > 0)
            {
                // A first zero hit with lives left never stores zero, so base.Armor keeps its
                // previous value. The HP bar is shrunk to zero width, firing stops, the ship is
                // immune for four seconds and one life is consumed.
                GameGraphics.GAME_STAGE_COMPONENT.isResurrection = true;
                GameGraphics.GAME_STAGE_COMPONENT.heroShipHpUI.localScale = new Vector3(0, 1, 1);
                stopFire(false);
                briefImmunity(4f);
                Resurrections--;

                if (GameSound.WeaponsDisabled.isPlaying)
                {
                    GameSound.WeaponsDisabled.Stop();
                }
                GameSound.CriticalDamage.Play();
                GameGraphics.GAME_SOUND.Limit(GameSound.CriticalDamage, 0.5f);
            }
            else
            {
                base.Armor = value;
                briefImmunity();
            }

            // This runs after every branch, zero hits included. CancelInvoke restarts the
            // one-second timer, so a burst of hits keeps the damage overlay up until one second
            // after the latest hit.
            if (value < shipLoadout.HP)
            {
                CancelInvoke("hideDamage");
                GameGraphics.DAMAGE.SetActive(true);
                Invoke("hideDamage", 1f);
            }
        }
    }

    public int Resurrections
    {
        get { return resurrections; }
        set
        {
            resurrections = value;
            // Fades life icons from index 2 down to the new count. For example, a count of 1 fades
            // children 2 and 1 and leaves child 0 as it is, while a count of 3 fades nothing.
            for (int i = 2; i >= resurrections; i--)
            {
                GameGraphics.GAME_STAGE_COMPONENT.heroShipGravUI.GetChild(i).GetComponent<Image>().color = c;
            }           
        }
    }

    public bool MouseEnabled
    {
        get
        {
            return mouseEnabled;
        }

        set
        {
            // The collider is switched with the flag, so a disabled ship also stops receiving
            // mouse events.
            gameObject.GetComponent<MeshCollider>().enabled = value;
            mouseEnabled = value;
        }
    }
    #region Unity methods

    void Awake()
    {
        Renderer body = transform.Find("Body").GetComponent<Renderer>();
        Renderer engine = transform.Find("Engine").GetComponent<Renderer>();
        if (GameGraphics.GAME_STAGE_COMPONENT != null)
        {
            // The faded color is the first life icon's color at 0.2 alpha. Without a stage
            // component, c keeps its default value.
            Color orig = GameGraphics.GAME_STAGE_COMPONENT.heroShipGravUI.GetChild(0).GetComponent<Image>().color;
            c = new Color(orig.r,orig.g,orig.b,0.2f);
        }
        
        isEnemy = false;
        isField = true;
        castExplosion = true;
        if (armorUIenabled)
        {
            controlShipButton = GameGraphics.CONTROL_SHIP_UI.GetComponent<ControlShipButton>();
        }
        // Three lives match the icon indices 0 to 2 used by Resurrections.
        resurrections = 3;

        leftEngine = transform.Find("PSEnginesLeft").GetComponent<ParticleSystem>();
        rightEngine = transform.Find("PSEnginesRight").GetComponent<ParticleSystem>();

        // Slot 0 holds the fill material and slot 1 the stroke, read from the renderers' instanced
        // materials.
        bodyHull = body.materials[0];
        bodyEngine = engine.materials[0];

        strokeHull = body.materials[1];
        strokeEngine = engine.materials[1];

        ramOffset = new Vector3(0, 0, 9f);
    }

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        clampedPosition = new Vector3();
        baseRotation = transform.rotation;

        // The interrupted pose tilts x and z each by half of INTERUPTION_ROTATION away from the
        // starting rotation.
        interruptRotation = Quaternion.Euler(transform.rotation.eulerAngles.x - GameGraphics.INTERUPTION_ROTATION * 0.5f, 0, transform.rotation.eulerAngles.z - GameGraphics.INTERUPTION_ROTATION * 0.5f);

        if (armorUIenabled)
        {
            armorUI.armorUIObject.SetActive(false);
        }
    }
    #endregion Unity methods

    public void setLoadout(bool _customLaunch)
    {
        WeaponBallance center = ShipLoadout.getIndependentWeaponBallance(Memory.GAME_MEMORY.centerWeapon);
        WeaponBallance side = ShipLoadout.getIndependentWeaponBallance(Memory.GAME_MEMORY.sideWeapon);
        // The saved armor sets both current armor and shipLoadout.HP, which the Armor setter uses
        // as the full-health threshold for the damage flash.
        armor = shipLoadout.HP = Memory.GAME_MEMORY.armor;
        maneuverability = .15f;

        center.enhance();
        side.enhance();

        Weapons.Clear();
        // The center weapon goes on point 0, and the same side balance is mounted twice, on points
        // 1 and 2.
        addWeapon(center, WeaponPoints[0], isEnemy, _customLaunch);
        addWeapon(side, WeaponPoints[1], isEnemy, _customLaunch);
        addWeapon(side, WeaponPoints[2], isEnemy, _customLaunch);
    }

    void hideDamage()
    {
        GameGraphics.DAMAGE.SetActive(false);
    }

    public void briefImmunity(float _time)
    {
        immune = true;
        Invoke("cancelImmunity", _time);
    }
    public void briefImmunity()
    {
        immune = true;
        Invoke("cancelImmunity", 0.2f);
    }
    void cancelImmunity()
    {
        immune = false;
    }
    void FixedUpdate()
    {
        if (rb != null)
        {
            // Each physics step pins y to the spawn height, x to ±4.2, and z to between -3.3 and
            // zMax.
            clampedPosition.Set(Mathf.Clamp(rb.position.x, -xLimit, xLimit), GameGraphics.CURRENT_SPAWN_Y, Mathf.Clamp(rb.position.z, zMin, zMax));
            rb.position = clampedPosition;

            if (!isInterupted)
            {
                // The roll angle in degrees equals the sideways speed, so a velocity.x of 10 gives
                // a 10° bank.
                rb.rotation = Quaternion.Euler(0, 0, rb.velocity.x);
            }
        }
    }

    void OnMouseDrag()
    {
        if (mouseEnabled)
        {
            offset = Camera.main.WorldToScreenPoint(transform.position);
            // The target sits 120 pixels below the ship's screen point, and screen y is mapped
            // onto world z.
            offset.Set(offset.x, 0, offset.y - 120);

            movement.Set(Input.mousePosition.x, 0, Input.mousePosition.y);

            // Velocity is the pixel gap times maneuverability. For example, a 100 px gap times
            // 0.15 gives 15 units per second.
            rb.velocity = (movement - offset) * maneuverability;
        }
    }

    void OnMouseDown()
    {
        if (mouseEnabled)
        {
            Time.timeScale = 1;
            controlShipButton.active = false;
            GameGraphics.GAME_STAGE_COMPONENT.controlAdditionalUI(false);
        }
    }

    void OnMouseUp()
    {
        if (mouseEnabled)
        {
            // Scaling fixedDeltaTime by the same factor gives 0.004 game seconds per step, which
            // is still 0.02 real seconds, so physics keeps the same real-time step rate while
            // slowed.
            Time.timeScale = 0.2f;
            Time.fixedDeltaTime = Time.timeScale * 0.02f;
            controlShipButton.active = true;
            GameGraphics.GAME_STAGE_COMPONENT.controlAdditionalUI(true);
        }

    }
}

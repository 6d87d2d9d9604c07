/*
 * Makes a ground enemy that builds a one-weapon loadout on Start and begins firing when the hero
 * ship comes within range. Awake sets enemy flags and caches the hero ship, Start tunes the weapon
 * before calling setLoadout, and Update tracks the armor display, starts fire once and follows any
 * bind point.
 */
using UnityEngine;
using System.Collections.Generic;

public class Turret : Ship {

    float switchOnDistance;
    bool isFireStarted;
    GameObject heroShipLink;

    public Turret() {

    }

    public int turretBaseRotation {
        set {
            this.transform.localRotation = Quaternion.Euler(0, value, 0f);
        }
    }

    void Awake() {
        isEnemy = true;
        scoresWorth = 100;
        groundObject = true;
        switchOnDistance = 80;
        isFireStarted = false;
        heroShipLink = GameGraphics.GAME_STAGE_COMPONENT.heroShip;
    }

    void Start() {
        WeaponBallance newTurret = ShipLoadout.getIndependentWeaponBallance("Turret");
        Dictionary<string, WeaponBallance> weapons = new Dictionary<string, WeaponBallance>() {
                { "Turret", newTurret }
            };
        newTurret.life = 4;
        newTurret.speed = 20;
        newTurret.fireFrq = 0.3f;
        newTurret.repeat = 3;
        newTurret.forceFireFrq = true;
        setLoadout(SquadBalance.Squads[Squad.CURRENT_STAGE].level, null, weapons, true);
    }

    void Update() {
        armorUI.armorPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // isFireStarted latches so firing starts only once per enable; OnDisable clears it, so a
        // re-enabled turret starts again once the hero is within 80 units.
        if (!isFireStarted && !blockStartFire && !GameGraphics.GAME_STAGE_COMPONENT.isResurrection && heroShipLink != null && Vector3.Distance(transform.position, heroShipLink.transform.position) <= switchOnDistance) {
            startFire();
            isFireStarted = true;
        }
        if (bindPoint != null) {
            transform.position = bindPoint.position;
        }
        addonsUpdateMisc();
    }

    void OnDisable() {
        isFireStarted = false;
    }
}

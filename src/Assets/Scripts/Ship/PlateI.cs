/*
 * Enemy plate worth 100 points that keeps turning one degree around Y every 0.01 seconds and, on
 * loadout, replaces any requested weapons with a single tuned Pulse weapon.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlateI : Ship
{
    public PlateI()
    {

    }

    void Awake()
    {

        isEnemy = true;
        scoresWorth = 100;
    }

    void Start()
    {
        // Invoked by name, so renaming rotate stops the spin without an error.
        InvokeRepeating("rotate", 0f, 0.01f);
    }

    public override void setLoadout(int _shipLevel, string _focus = null, Dictionary<string, WeaponBallance> _Weapons = null, bool _customLaunch = false)
    {

        WeaponBallance p = ShipLoadout.getIndependentWeaponBallance("Pulse");
        p.useRepeatPatternDelay = false;
        p.repeatPatternDelay = 0;
        p.forceFireFrq = true;
        p.fireFrq = 0.15f;
        p.life = 7f;

        Dictionary<string, WeaponBallance> dict = new Dictionary<string, WeaponBallance>();
        dict.Add("Pulse", p);

        base.setLoadout(_shipLevel,_focus, dict, _customLaunch);
    }

    void rotate()
    {
        transform.Rotate(0, 1,0);
    }
}

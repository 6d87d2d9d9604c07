/*
 * Holds a weapons figure and a hit-point figure set by the constructor, alongside three constant
 * focus-label strings.
 */
using UnityEngine;

public class ShipBallance {

    public ShipBallance(float _w, float _hp) {
        weapons = _w;
        hp = _hp;
    }

    public const string DEFENCE_FOCUS = "defence focused";
    public const string ATTACK_FOCUS = "attack focused";
    public const string BALLANCE_FOCUS = "ballance focused";
    public float weapons;
    public float hp;
}

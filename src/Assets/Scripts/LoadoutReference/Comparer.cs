/*
 * Orders WeaponBallance items ascending by weaponPoints, so sorting with it puts the lowest-point
 * weapons first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Comparer : IComparer<WeaponBallance> {
    public Comparer() {

    }

    public int Compare(WeaponBallance x, WeaponBallance y) {
        return x.weaponPoints.CompareTo(y.weaponPoints);
    }

}

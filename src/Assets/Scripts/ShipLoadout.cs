/*
 * Builds an enemy ship's loadout from a points budget that grows with level. getLoadout splits the
 * budget between weapons and defence by focus and drops the weapons the weapon share cannot pay
 * for. It then clones one chosen weapon into WeaponsOutput and turns defence points into HP. The
 * points left over are split again by focus, and distributePoints spends them by lowering each
 * output weapon's fireFrq and adding HP. The static constructor fills the WEAPONS cost table that
 * cloneWeaponsList copies. WeaponNames is static, so each getLoadout call overwrites it for every
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipLoadout {

	public static Dictionary<string, WeaponBallance> WEAPONS;
	public const int BASE_POINTS = 50;
	public const int POINTS_PER_LEVEL = 15;
	public const float BASE_FIRE_FRQ = 0.5f;
	public const int FRQ_FIRE_POINTS = 5;
	public const float FRQ_FIRE_INCREMENT = 0.02f;
	public const float FRQ_FIRE_ONE_COST = 0.0039999997f;
	public const float FRQ_FIRE_MAX = 0.275f;
	public const float FRQ_FIRE_MIN = 0.65f;
	public const float BASE_FIRE_FRQ_ENEMY = 1.5f;
	public const int BASE_HP = 1;
	public const int HP_POINTS = 10;
	public const int HP_INCREMENT = 1;
	public const float HP_ONE_COST = 10;
	public const int HP_MIN = 1;
    public const int XP_BASE = 5;
	public const int XP_BASE_PER_LEVEL = 100;
	public const float XP_RAISE = 2f;
    public const float BASE_REPEAT_PATTERN = 1.5f;

    public static List<string> WeaponNames;
    public static string[] Focus;

    public int HP;
    public int xpWorth;
    public List<WeaponBallance> WeaponsOutput = new List<WeaponBallance>();

    static ShipBallance ballanced;
    static ShipBallance attacking;
    static ShipBallance defencive;

    int totalPoints;
    int weaponPoints;
    int defencePoints;
    string shipFocus;

    static ShipLoadout() {
        ballanced = new ShipBallance(0.5f, 0.5f);
        attacking = new ShipBallance(0.8f, 0.2f);
        defencive = new ShipBallance(0.4f, 0.6f);
        WEAPONS = new Dictionary<string, WeaponBallance>();
        WEAPONS.Add("Pulse", new WeaponBallance("Pulse", 20));
        WEAPONS.Add("Turret", new WeaponBallance("Turret", 30));
        WEAPONS.Add("Laser", new WeaponBallance("Laser", 50));
        WEAPONS.Add("Arc", new WeaponBallance("Arc", 70));
        WEAPONS.Add("Beam", new WeaponBallance("Beam", 90));
        Focus = new string[]{ ShipBallance.ATTACK_FOCUS, ShipBallance.BALLANCE_FOCUS, ShipBallance.DEFENCE_FOCUS };
    }

    public ShipLoadout() {
        HP = BASE_HP;
    }

	public static int getLoadoutPoints(int _lvl) {
		// Level 2 gives 50 + 15 * 2 = 80 points.
		return BASE_POINTS + POINTS_PER_LEVEL * _lvl;
	}

	public static int getHpPointsOver(int _hpAmount) {
		// Only HP above BASE_HP costs points: 3 HP costs (3 - 1) * 10 = 20.
		return (int)((_hpAmount - BASE_HP) * HP_ONE_COST);
	}

	public static int getFrqPointsOver(float _frq) {
		// One point is worth about 0.004 of fire frequency, so 0.1 becomes 25 points.
		return (int)Mathf.Round(_frq / FRQ_FIRE_ONE_COST);
	}

	public static int getXpAmountForLevel(int _level) {
		// Level 3 needs 100 * 3 + 2 * 200 = 700 XP.
		return XP_BASE_PER_LEVEL * _level + (_level - 1) * 200;
	}

	public static WeaponBallance getIndependentWeaponBallance(string _weaponType) {
		// Copies the whole table and returns the requested entry, so edits to it do not reach
		// WEAPONS; an unknown name throws KeyNotFoundException.
		return cloneWeaponsList()[_weaponType];
	}

	public static string[] getWeaponNamesArray(Dictionary<string, WeaponBallance> D) {
		string[] names = new string[D.Keys.Count];
		D.Keys.CopyTo(names, 0);
		return names;
	}

	public void getLoadout(int weaponsCount, int _level, string _shipFocus = null, Dictionary<string, WeaponBallance> _Ship_Weapons = null) {
        Dictionary<string, WeaponBallance> _Weapons;
		totalPoints = getLoadoutPoints(_level);
		xpWorth = XP_BASE * _level;
		// Random.value can be exactly 1, which would index past the array; the clamp keeps it on
		// the last focus.
		shipFocus = _shipFocus != null ? _shipFocus : Focus[Mathf.Clamp((int)(Random.value * Focus.Length), 0, Focus.Length - 1)];
		// A caller-supplied dictionary is used as is, so calculateAfford removes entries from it
		// in place.
		_Weapons = _Ship_Weapons != null ? _Ship_Weapons : cloneWeaponsList();
		WeaponNames = new List<string>(_Weapons.Keys);
		getPoints();
		calculateAfford(ref _Weapons);
		WeaponBallance weaponBallance;
		// With nothing affordable left, a single Pulse is used and the weapon budget is cleared.
		if (_Weapons.Count == 0) {
			weaponBallance = new WeaponBallance(WEAPONS["Pulse"].weaponType, WEAPONS["Pulse"].weaponPoints);
			weaponBallance.fireFrq = BASE_FIRE_FRQ_ENEMY + (weaponBallance.weaponPoints - weaponPoints) / FRQ_FIRE_ONE_COST;
			WeaponsOutput.Add(weaponBallance);
			weaponPoints = 0;
		}
		else {
			// weaponBallance is the dictionary entry itself, so the Laser changes below also stay
			// in _Weapons, and each output weapon is a clone of it.
			weaponBallance = _Weapons.Count <= 1 ? _Weapons[WeaponNames[0]] : _Weapons[WeaponNames[Random.Range(0, WeaponNames.Count)]];
			// Example: two Pulse (20 each) with 64 weapon points gives 40 - 64 = -24, so the base
			// rate is kept; a positive shortfall raises fireFrq by about 0.004 per missing point.
			int pointsLacking = weaponBallance.weaponPoints * weaponsCount - weaponPoints;
            float baseFireFrq = weaponBallance.forceFireFrq ? weaponBallance.fireFrq : BASE_FIRE_FRQ_ENEMY;
			float frqFireAdditions = pointsLacking <= 0 ? baseFireFrq : baseFireFrq + pointsLacking * FRQ_FIRE_ONE_COST;
			if (weaponBallance.weaponType == "Laser") {
				defencePoints -= HP_POINTS;
                weaponBallance.repeat = 3;
                xpWorth += 20;
                weaponBallance.speed = 30f;
			}
			for (int i = 0; i < weaponsCount; i++) {
				weaponBallance.fireFrq = frqFireAdditions;
				WeaponsOutput.Add(weaponBallance.clone());
				weaponPoints -= weaponBallance.weaponPoints;
			}
		}
		// Both operands are int, so 16 defence points give HP 1 + 1 = 2; the 10 points spent are
		// taken off below, leaving 6.
		HP = BASE_HP + (int)Mathf.Floor(defencePoints / HP_POINTS);
		defencePoints -= getHpPointsOver(HP);
		if (defencePoints < 0) {
			defencePoints = 0;
		}
		// The leftovers are pooled and split again by focus: with attack focus, 24 weapon and 6
		// defence points make 30, which splits back into 24 and 6.
		totalPoints = defencePoints + weaponPoints;
		getPoints();
		distributePoints();
	}

	/// <summary>
	/// Splits totalPoints by the focus's weapon share and gives the rest to defence, so attack
	/// focus on 80 points gives 64 and 16. A focus that matches no case leaves weaponPoints as it
	/// was.
	/// </summary>
	void getPoints() {
		switch (shipFocus) {
		case ShipBallance.ATTACK_FOCUS:
			weaponPoints = (int)Mathf.Floor(totalPoints * attacking.weapons);
			break;
		case ShipBallance.BALLANCE_FOCUS:
			weaponPoints = (int)Mathf.Floor(totalPoints * ballanced.weapons);
			break;
		case ShipBallance.DEFENCE_FOCUS:
			weaponPoints = (int)Mathf.Floor(totalPoints * defencive.weapons);
			break;
		}
		defencePoints = totalPoints - weaponPoints;
	}

	void distributePoints() {
		int i;
		int count = WeaponsOutput.Count;
		// Leftover weapon points are shared evenly: 24 points over 2 weapons lower each fireFrq by
		// 12 * 0.004 = 0.048, but never below FRQ_FIRE_MAX.
		float frqdiv = (float)weaponPoints / count * FRQ_FIRE_ONE_COST;
		int hpGained;
		if (frqdiv > 0f) {
			for (i = 0; i < count; i++) {
                WeaponBallance weaponBallance = WeaponsOutput[i];
				if (weaponBallance.fireFrq - frqdiv > FRQ_FIRE_MAX) {
					weaponBallance.fireFrq -= frqdiv;
				}
				else {
					weaponBallance.fireFrq = FRQ_FIRE_MAX;
				}
				// Weapons without useRepeatPatternDelay get repeatPatternDelay set to
				// FRQ_FIRE_MAX.
				if (weaponBallance.useRepeatPatternDelay && weaponBallance.repeatPatternDelay - frqdiv > FRQ_FIRE_MAX) {
					weaponBallance.repeatPatternDelay -= frqdiv;
				}
				else {
					weaponBallance.repeatPatternDelay = FRQ_FIRE_MAX;
				}
                if (weaponBallance.weaponType != "Laser") {
					weaponBallance.speed *= 0.8f;
                }
                if (weaponBallance.weaponType == "Beam") {
					// Compares the template Beam rate with this one. At half the template's
					// fireFrq the factor is 1, so life doubles, setupTime drops to zero, and
					// muteTime is whatever remains of life.
					float chargeCorrectionFactor = WEAPONS["Beam"].fireFrq / weaponBallance.fireFrq - 1;
                    weaponBallance.life += weaponBallance.life * chargeCorrectionFactor;
					weaponBallance.setupTime = Beam.CHARGE_TIME - chargeCorrectionFactor * Beam.CHARGE_TIME;
					weaponBallance.muteTime = weaponBallance.life - weaponBallance.setupTime;
				}
			}
			weaponPoints = 0;
		}
		// Leftover defence buys one HP per 10 points; fewer than 10 points are kept.
		if (defencePoints >= HP_ONE_COST) {
			hpGained = (int)Mathf.Floor(defencePoints / HP_ONE_COST);
			HP += hpGained;
			defencePoints = 0;
		}
	}

    /// <summary>
    /// Removes each weapon that the current weaponPoints cannot pay for once, and also Arc and
    /// Fighters whatever the budget; Turret is always kept. The integer division is below 1 exactly
    /// when the points are fewer than the cost. The loop walks a copy of the keys so that entries
    /// can be removed.
    /// </summary>
    void calculateAfford(ref Dictionary<string, WeaponBallance> A) {
        List<string> list = new List<string>(A.Keys);
		foreach (string item in list) {
			if (item != "Turret" && ((weaponPoints / A[item].weaponPoints < 1) || (item == "Fighters" || item == "Arc"))) {
				A.Remove(item);
				WeaponNames.Remove(item);
			}
		}
	}

	/// <summary>
	/// New entries are built from each template's type and cost only, so every other field holds
	/// whatever the WeaponBallance constructor sets.
	/// </summary>
	public static Dictionary<string, WeaponBallance> cloneWeaponsList() {
        Dictionary<string, WeaponBallance> clone = new Dictionary<string, WeaponBallance>();
        foreach (string key in ShipLoadout.WEAPONS.Keys) {
			clone.Add(key, new WeaponBallance(ShipLoadout.WEAPONS[key].weaponType, ShipLoadout.WEAPONS[key].weaponPoints));
		}
		return clone;
	}

	/// <summary>
	/// Returns the key's position in enumeration order, or the dictionary's Count when the key is
	/// absent.
	/// </summary>
	public static int indexOf(Dictionary<string, WeaponBallance> A, string search) {
		int index = 0;
        foreach (string key in A.Keys) {
			if (key == search) {
				break;
			}
			index++;
		}
		return index;
	}
}

/*
 * Per-weapon tuning data. The constructor presets the prefab sample, timing, speed, lifetime,
 * pattern and sound for each known weapon type, and keeps the field defaults for any other type.
 * enhance then adjusts these by Memory.GAME_MEMORY.fireFrqMod, enforces the frequency and
 * pattern-delay floors and records when a floor applies. clone makes a shallow copy, so sample and
 * the strings are shared.
 */
using UnityEngine;

public class WeaponBallance
{
	public const float FRQ_LIMIT = 0.1f;

	public const float PATTERN_DELAY_LIMIT = 0.2f;

	public int weaponPoints;

	public int afford;

	public string weaponType;

	public float fireFrq = 0.5f;

	public float life = 3.6f;

	public int repeat = 3;

	public float repeatPatternDelay = 1.5f;

	public float speed = 10f;

	public bool useRepeatPatternDelay = true;

	public string specialEffect = string.Empty;

	public bool forceFireFrq;

	public float setupTime;

	public float muteTime;

	public GameObject sample;

	public bool frqCapReached;

	public bool patternCapReached;

	public int soundId;

	public WeaponBallance(string _weaponType, int _points)
	{
		weaponPoints = _points;
		weaponType = _weaponType;
		switch (weaponType)
		{
		case "Laser":
			sample = GameGraphics.WEAPON_LASER;
			fireFrq = 0.3f;
			life = 1.8f;
			soundId = 12;
			break;
		case "Pulse":
			sample = GameGraphics.WEAPON_PULSE;
			fireFrq = 0.5f;
			speed = 5f;
			soundId = 11;
			break;
		case "Turret":
			sample = GameGraphics.WEAPON_TURRET;
			speed = 15f;
			life = 3f;
			repeatPatternDelay = 2f;
			repeat = 5;
			soundId = 11;
			break;
		case "Arc":
			sample = GameGraphics.WEAPON_ARC;
			fireFrq = 0.1f;
			speed = 0.1f;
			life = 1f;
			repeatPatternDelay = 1f;
			repeat = 3;
			specialEffect = "Wide range";
			soundId = 13;
			break;
		case "Beam":
			sample = GameGraphics.WEAPON_BEAM;
			speed = 0f;
			life = 2f;
			fireFrq = 6f;
			forceFireFrq = true;
			repeatPatternDelay = 0f;
			repeat = 0;
			setupTime = Beam.CHARGE_TIME;
			// The beam stays on for the rest of its life after charging: 2 - 0.6 = 1.4 s.
			muteTime = life - setupTime;
			specialEffect = "High damage, Strike through";
			soundId = 28;
			break;
		}
	}

	public void enhance()
	{
		float frqMod = Memory.GAME_MEMORY.fireFrqMod * -1f;
		// The factor grows as the frequency shortens; for a Beam with fireFrqMod 1, frqMod is -1
		// and the factor is 6/5 - 1 = 0.2, times 4 gives 0.8, so fireFrq becomes 5, life 3.6,
		// setupTime 0.12 and muteTime 3.48.
		float chargeCorrectionFactor = fireFrq / (fireFrq + frqMod) - 1f;
		switch (weaponType)
		{
		case "Laser":
			repeatPatternDelay = 0.5f + frqMod;
			repeat = 3;
			fireFrq += frqMod;
			break;
		case "Pulse":
			repeatPatternDelay = 0f;
			repeat = 0;
			fireFrq += frqMod;
			break;
		case "Arc":
			forceFireFrq = true;
			fireFrq = 0.1f + frqMod;
			repeatPatternDelay += frqMod;
			break;
		case "Beam":
			chargeCorrectionFactor *= 4f;
			fireFrq += frqMod;
			life += life * chargeCorrectionFactor;
			setupTime = Beam.CHARGE_TIME - chargeCorrectionFactor * Beam.CHARGE_TIME;
			muteTime = life - setupTime;
			break;
		}
		// Speed moves opposite to the fireFrq change by the same modifier and is floored at 0.
		speed += Memory.GAME_MEMORY.fireFrqMod;
		if (speed < 0f)
		{
			speed = 0f;
		}
		if (fireFrq < FRQ_LIMIT)
		{
			fireFrq = FRQ_LIMIT;
			frqCapReached = true;
		}
		// This also catches delays of 0, such as a Beam's or an enhanced Pulse's, and raises them
		// to 0.2.
		if (repeatPatternDelay < PATTERN_DELAY_LIMIT)
		{
			repeatPatternDelay = PATTERN_DELAY_LIMIT;
			patternCapReached = true;
		}
	}

	public WeaponBallance clone()
	{
		return (WeaponBallance)MemberwiseClone();
	}
}

/*
 * Contract for a squad wave: set up from a SquadBalanceItem, launch units, dismiss units.
 */
using UnityEngine;

public interface IWave
{
	void initWave(SquadBalanceItem _sb);

	void launchUnit();

	void dismissUnit();
}

using UnityEngine;
using System.Collections.Generic;

public class Wave : MonoBehaviour
{
	public const string RUSH_WAVE     = "RushWave"; //enemies come from one block - occupies half screen (15% - 85% width; 15% - 85% height)
	public const string TACTICAL_WAVE = "TacticalWave"; // enemies come from multiple blocks - occupies full- 100% - height; horizontal edges - unused
	public const string BLOCKADE_WAVE = "BlockadeWave"; //enemies come symmetrically from multiple blocks - occupies 100% width; half height;
	public const string CRUISER_WAVE  = "CruiserWave"; //bosships: enemies come from one block - occupies 100%-width and 100% height; ending November 2014;
	
	public const string LAUNCH_UNIT = "launchUnit";	
	public const string DISMISS_UNIT = "dismissUnit";
	public const string CAST_RAM = "castFlyOut";
	public const int RAM_TIME = 2;		
	
	public static int tacticalHangMultiplier = 2; // tactical is starting this times later
	
	public SquadBalanceItem sb; //custom wave - to be set to concrete instance when initialized	
	
	public bool isFinished; // wave has been completed
	public bool waveDeployed; // wave is deployed in place
	
	protected Ship unit; // temporary unit before assigned to the Units list
	protected GameObject unitGO; // just a link to a game object of the above unit
	
	public int xRes; // resultion of units grid: horizontal
	public int zRes; // resultion of units grid: vertical
	public int unitsCount; // actual targets of the wave = based on wave difficutly and wave type actual spawning amount of units
	public int unitsDefeated; // destroyed units
	public int unitsPassed; // units that escaped
	
	protected int currentUnit; // current amount of units from the wave that was to be spawned - needed for updating balance from the spawner -> move to local wave's update
	public bool isLast; // player reached target this wave - last Invoked wave
	public bool isChasing;
	protected bool move; // move back allowed
	protected float hangTime; // wait before backing
	protected float dismissRate; // speed of flying out
	
	public List <GameObject> Units = new List<GameObject> (); // active units
	public List <GameObject> Ships = new List<GameObject> (); // temporary storage of unit game objects - for rotation in (2D..for 3D no rotation & take objects before initializing?)		
	public List <Vector3> Grid = new List<Vector3> (); // temporary grid of possible future locations
	public List <Vector3[]> RawMoves = new List<Vector3[]> (); // temporary grid of possible ustis locations (tactical)
	
	protected Vector3 startPosition = new Vector3 (); // spawn bottom left position
	
	public float formationSpeed = 1.0f; // acceleration rate to reach constant units speed

	/// <summary>
	/// This property is set-only. Any assignment, true or false, stops the invokes and resets the
	/// counters; the value itself is ignored.
	/// </summary>
	public bool waveCompleted {
		set {
			stop ();
			currentUnit = 0;
			unitsDefeated = 0;
			unitsPassed = 0;
			unitsCount = 0;
			isFinished = true;
		}
	}
	
	public void getShipBodies (string[] pool) // set which game objects to pick into an Ships list
	{		
		for (int i = 0; i < pool.Length; i++) {
			// Prefabs are loaded by resource path. A name that is not found adds null.
			Ships.Add (Resources.Load (pool [i]) as GameObject);
		}	
	}
	
	/// <summary>
	/// Builds xRes * zRes cells row-major (index = row * xRes + column), centred in cells across x
	/// -7..7 and z 1..16. Example: xRes 3 and zRes 3 give x -4.67, 0, 4.67 and z 3.5, 8.5, 13.5.
	/// </summary>
	public void getGrid () // find all available units' idle positions
	{		
		float zStep = 15f / zRes;
		float xStep = 14f / xRes;
		
		Grid.Clear ();
		
		zHalf = zStep * 0.5f;
		xHalf = -7f + xStep * 0.5f;
		
		float save_xHalf = xHalf;
		// Incremented so the 1-based loops run xRes and zRes times. Both are restored below.
		xRes++;
		zRes++;
		for (uint z = 1; z < zRes; z++) { // skipping the first units
			for (uint x = 1; x < xRes; x++) {
				Grid.Add (new Vector3 (xHalf, GameGraphics.CURRENT_SPAWN_Y, zHalf + 1));
				xHalf += xStep;
				// Returns x to the left edge at the end of each row.
				if (x == xRes - 1) {
					xHalf = save_xHalf;
				}
			}
			zHalf += zStep;
		}
		xRes--;
		zRes--;
	}	

	public void cutRushGrid () // delete extras from the idle positions
	{
		int killQuantity = Grid.Count - unitsCount;
		for (int i = 0; i < killQuantity; i++) {
			// The clamp keeps the index in range when Random.value returns exactly 1.
			Grid.RemoveAt (Mathf.Clamp ((int)(Random.value * Grid.Count), 0, Grid.Count - 1)); // cut randomly
		}
		// Sorted by ascending z, so launchUnit fills cells from the lowest z up.
		Grid.Sort ((a, b) => a.z.CompareTo (b.z)); // bigger to the end = to the top from player's end
	}
	
	public void cutTacticalGrid () // also split full grid into rows presented as 2D grid for update function to later work only with units in action
	{
		List <Vector3> currentUnits = new List <Vector3> ();
		int leftEdge = 0;
		int rightEdge = xRes - 1; // skipping the first unit
		RawMoves.Clear ();
		for (int i = 0; i < zRes; i++) {
			// Int Random.Range excludes the max, hence the + 1 so the row's last cell can be
			// picked.
			int unitIndex = Random.Range (leftEdge, rightEdge + 1);	 			
			Vector3[] tempMoves = new Vector3[xRes];
			// Grid must still hold full rows of xRes cells, so this runs only on an uncut grid.
			Grid.CopyTo (leftEdge, tempMoves, 0, xRes);			
			RawMoves.Add (tempMoves);
			currentUnits.Add (Grid [unitIndex]);
			leftEdge += xRes;
			rightEdge += xRes;
		}
		// Grid is replaced rather than edited, so it now has zRes entries.
		Grid = currentUnits;
	}

	public void commandWaveAttitude (bool isUp)	
	{
		for (int i = 0; i < Units.Count; i++) {			
			GameObject unit = Units [i];
			if (unit != null) {
				Ship ship = unit.GetComponent<Ship> ();
				if (isUp) {
					ship.moveUp = true;
				} else {
					ship.moveDown = true;
				}
			}
		}	
	}	

	public virtual void commandWavePause (bool active, bool show = true, List <GameObject> _CustomUnits = null)	
	{	
		int	i;
		Ship ship;
		QueenSquad _queenSquad;
		
		// Recursive calls pass addon objects. Only the top-level call, with null, touches the wave
		// timers.
		List<GameObject> Targets = _CustomUnits == null ? Units : _CustomUnits;
		for (i = 0; i < Targets.Count; i++) {
			// Every target must be non-null and carry a Ship.
			ship = Targets[i].GetComponent<Ship> ();
			_queenSquad = Targets[i].GetComponent<QueenSquad> ();
			// Units flagged LastStanding do not resume firing.
			if (active && ! ship.LastStanding) {
				ship.startFire ();
			} else {
				ship.stopFire (false);
			}
			ship.enabled = active;
			if (ship.armorUI != null) {
				ship.armorUI.armorUIObject.SetActive (show);
			}
			if (ship.ramInd != null) { 
				ship.ramInd.SetActive (show);
			} else {// no ram indicator: cancel flying out
				CancelInvoke (CAST_RAM);
			}
			if (_queenSquad != null) {
				_queenSquad.commandSquadPause (active, show);
			}
			if (ship.AddonPoints.Length > 0) {
				List <GameObject> TargetsAddon = new List<GameObject> ();
				int x;
				foreach (string slots in ship.Addons.Keys) {
					for (x = 0; x < ship.Addons [slots].AddonGroup.Length; x++) {
						if (ship.Addons [slots].AddonGroup [x] != null) {
						TargetsAddon.Add (ship.Addons [slots].AddonGroup  [x].gameObject);
						}
					}
				}	
				commandWavePause (active, show, TargetsAddon);
			}
		}
		// Returning here ends addon recursion, so the timers are started or stopped only once.
		if (_CustomUnits != null) {
			return;
		}
		if (active) {
			// Resumes where the wave left off: fly-outs after a fresh hangTime delay, or the
			// remaining launches.
			if (waveDeployed) {
				InvokeRepeating (CAST_RAM, hangTime, dismissRate);
			} else {
				InvokeRepeating (LAUNCH_UNIT, 0, sb.comingRate);
			}
		} else {
			stop ();
		}
	}
	
	public void castFlyOut ()
	{	
		if (Units.Count != 0) {
			Ship unit = Units [0].GetComponent<Ship> (); // headmost unit
			if (!isChasing && unit.ramInd == null) { // when penetrating squad position there is no ram indicator, so to avoid stuff in front
				unit.ramInd = Instantiate (GameGraphics.RAM_INDICATOR);
				unit.ramInd.GetComponent<AlphaPulseMat> ().Animate = true;
			}
		}	
		// The headmost unit is dismissed RAM_TIME (2) s after its ram indicator appears.
		Invoke (DISMISS_UNIT, RAM_TIME);		
	}
	
	public virtual void dismissUnit () // override for units which are out the wave but still alive - ChaseWave - transferred into Support
	{
		// An empty list ends the wave through waveCompleted.
		if (Units.Count == 0) {
			waveCompleted = true;
			return;
		}
		unit = Units [0].GetComponent<Ship> (); // headmost unit  		
		
		unit.targetPosition.Set (unit.targetPosition.x, unit.targetPosition.y, -7); // fly behind player	

		if (!isChasing) {
			unit.flyOut = true;
			unit.stopFire (false);
			unit.groundObject = true;
			if (unit.alternateFlyOutSound) {
				if (! GameSound.FlyOutHeavy.isPlaying)
					GameSound.FlyOutHeavy.Play ();
			} else {
				if (! GameSound.FlyOut.isPlaying)
					GameSound.FlyOut.Play ();	
			}
			// A unit is removed only while others remain, so the last one stays at index 0.
			if (unit != null && Units.Count > 1) {
				Units.RemoveAt (0);
			}
		}
	}	
	
	public void stop ()
	{	
		CancelInvoke (LAUNCH_UNIT);
		CancelInvoke (CAST_RAM);
		CancelInvoke (DISMISS_UNIT);		
	}
	
	private void OnDestroy ()
	{
		stop ();
	}
	
	float zHalf;
	float xHalf;
	
	static System.Comparison<Vector3> depthComparison;
}

using UnityEngine;

// for fast spawning
// used to add details without extra prefabs for enemy spawn
public class FighterIQueen : MonoBehaviour {

	void Start () {
		// Sets four material slots so queens look different without prefabs.
		GetComponent<MeshRenderer>().materials = new Material[4] {GameGraphics.MAT_OCHRA, GameGraphics.MAT_RED, GameGraphics.MAT_OCHRA, GameGraphics.MAT_RED};
	}
	
	
}

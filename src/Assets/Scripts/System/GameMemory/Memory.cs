/*
 * Keeps a single GameMemory alive across scenes, and any later copy of this object destroys
 * itself.
 */
using UnityEngine;

public class Memory : MonoBehaviour {
	public static GameMemory GAME_MEMORY;

	private void Awake () {
		if (GAME_MEMORY != null) {
			DestroyImmediate (gameObject);
			return;
		}
		GAME_MEMORY = new GameMemory ();
		DontDestroyOnLoad (gameObject);
	}
}

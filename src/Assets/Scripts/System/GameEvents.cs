/*
 * Raises the static onWaveFinished event on every frame in which the current wave reports
 * finished, so handlers can run many times for one wave.
 */
using UnityEngine;

public class GameEvents : MonoBehaviour {
	public delegate void WaveFinished ();
	public static event WaveFinished onWaveFinished;

	private void Start () {
		// Static subscribers outlive the scene, so Start clears them.
		onWaveFinished = null;
	}

	private void Update () {
		if (GameGraphics.GAME_STAGE_COMPONENT.squadLink != null) {
			if (GameGraphics.GAME_STAGE_COMPONENT.squadLink.currentWave != null && GameGraphics.GAME_STAGE_COMPONENT.squadLink.currentWave.isFinished) {
				if (onWaveFinished != null)
					onWaveFinished ();
			}
		}
	}
}

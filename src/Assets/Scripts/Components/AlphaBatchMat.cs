/*
 * Once Animate is set, the renderer's materials are fetched a single time and one shared alpha
 * drops by speed per second until it reaches zero, where the animation stops. Clearing Animate
 * midway pauses the fade.
 */
using UnityEngine;

// fades all materials of the renderer out once animated
public class AlphaBatchMat : MonoBehaviour {
	public float speed = 1f;
	public bool Animate;
	
	private Material[] Materials;
	private float alpha = 1f;
	
	void Update() {
		if(Animate) {
			if(Materials == null) {
				Materials = GetComponent<Renderer>().materials;
			}
			alpha -= speed * Time.deltaTime;
			if(alpha <= 0f) {
				alpha = 0f;
				Animate = false;
			}
			for(int i = 0; i < Materials.Length; i++) {
				Color c = Materials[i].color;
				c.a = alpha;
				Materials[i].color = c;
			}
		}
	}
}

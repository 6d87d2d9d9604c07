using UnityEngine;

/*
 * This class created for the modal windows.
 * When the window opens, its children grow in one after another.
 */
public class CanvasCascade : MonoBehaviour {

	public float speed = 10f;

	/// <summary>
	/// -1 means idle. runAnimation sets it to 0, and Update stops after the last child.
	/// </summary>
	private int current = -1;
	private float scale;

	public void runAnimation(){
		for(int i = 0; i < transform.childCount; i++){
			transform.GetChild(i).localScale = Vector3.zero;
		}
		current = 0;
		scale = 0;
	}

	private void Update(){
		if(current >= 0 && current < transform.childCount){
			scale += speed * Time.deltaTime;
			// Clamped to exactly 1 so the equality check below moves on. At speed 10 each child
			// takes about 0.1 s.
			if(scale >= 1f){
				scale = 1f;
			}
			transform.GetChild(current).localScale = new Vector3(scale, scale, scale);
			if(scale == 1f){
				current++;
				scale = 0;
			}
		}
	}

}

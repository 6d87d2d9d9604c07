using UnityEngine;

/// <summary>
/// Unity still calls the empty Start and Update, since both are declared.
/// </summary>
public class Resurrection : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {	
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}

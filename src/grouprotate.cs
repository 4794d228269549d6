using UnityEngine;

public class grouprotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Parented again every frame, so the object always follows curved_wall; a missing
		// curved_wall makes Find return null.
		transform.parent = GameObject.Find ("curved_wall").transform;	
	}
}

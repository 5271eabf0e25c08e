using UnityEngine;

public class destroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The object destroys itself 1.5 seconds after it starts, so the effect never outlives
		// that time.
		Destroy(gameObject, 1.5f);
	}

	void Update () {
	}
	
}

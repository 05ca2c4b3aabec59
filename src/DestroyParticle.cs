using UnityEngine;

public class DestroyParticle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The particle object removes itself 1.5 seconds after it appears.
		Destroy(this.gameObject, 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

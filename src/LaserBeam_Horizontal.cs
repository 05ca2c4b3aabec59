/*
 * Moves a beam along its local x axis at speed units per second, leftward for direction 1 and
 * rightward for -1, and destroys it past 1500 either side.
 */
using UnityEngine;

public class LaserBeam_Horizontal : MonoBehaviour {

    public int direction;
    public float speed;

	// Update is called once per frame
	void Update () {
        transform.Translate(Vector2.right * (-1) * direction * speed * Time.deltaTime);
        if (transform.localPosition.x >= 1500 || transform.localPosition.x <= -1500)
        {
            Destroy(gameObject);
        }
    }
}

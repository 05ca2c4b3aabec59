/*
 * Moves a beam along its local y axis at speed units per second, downward for direction 1 and
 * upward for -1, and destroys it past 2000 either way.
 */
using UnityEngine;

public class LaserBeam_Vertical : MonoBehaviour
{

    public int direction;
    public float speed;

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.up * (-1) * direction * speed * Time.deltaTime);
        if (transform.localPosition.y >= 2000 || transform.localPosition.y <= -2000)
        {
            Destroy(gameObject);
        }

    }
}

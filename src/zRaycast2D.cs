/*
 * While the left mouse button is held, casts a 2D ray from just outside this object's circle
 * collider toward the pointer's world position. It logs the first collider hit and draws the ray
 * in the Scene view.
 */
using UnityEngine;

public class zRaycast2D : MonoBehaviour
{
    public CircleCollider2D col;

    public Vector2 RayCast_EndPos;
    public Vector2 RayCast_StartPos;
    public Vector2 RayCast_Direction;
    public float RayCast_size;
    public float RayCast_distance = 5f;
    void Start()
    {
        col = GetComponent<CircleCollider2D>();
        // The offset from the centre is half the collider's world width plus 0.2. For a width of 1
        // the ray starts 0.7 units out, past this object's own circle.
        RayCast_size = col.bounds.size.x / 2;
        RayCast_size += 0.2f;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            RayCast_EndPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RayCast_Direction = RayCast_EndPos - new Vector2(this.transform.position.x, this.transform.position.y);
            RayCast_StartPos = new Vector2(this.transform.position.x, this.transform.position.y) + RayCast_Direction.normalized * RayCast_size;
            RaycastHit2D hit = Physics2D.Raycast(RayCast_StartPos, RayCast_Direction.normalized, RayCast_distance);
            Debug.DrawRay(RayCast_StartPos, RayCast_Direction.normalized * RayCast_distance, Color.green);
            if (hit.collider != null)
            {
                Debug.Log(hit.collider.name + hit.point);
            }
        }
    }
}

/*
 * Places a trajectory dot at the world position captured in Start, mirroring it back inside when
 * it passes the left, right or top limit. It applies localScale only while that scale's x is at
 * most 1.
 */
using UnityEngine;

public class Dot01 : MonoBehaviour {

	public Transform canvas;
	public Vector3 worldPos;

	float limitPosX = 4.875f;
	float limitPosY = 6.140625f;

	public Vector3 localScale;

	// Use this for initialization
	void Start () {
		canvas = GameObject.FindWithTag("Canvas").transform;
		worldPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (worldPos.x <= -limitPosX)
        {
            // Reflection across the wall: a worldPos.x of -5.875 is 1 past -4.875 and lands at
            // -3.875.
            transform.localPosition
			= canvas.InverseTransformPoint( (-limitPosX-(worldPos.x+limitPosX)), worldPos.y, 90f );
		}
        else if (worldPos.x >= limitPosX)
        {
			transform.localPosition
			= canvas.InverseTransformPoint(  (limitPosX-(worldPos.x-limitPosX)) , worldPos.y , 90f); 
		}else if (worldPos.y >= limitPosY)
        {
			transform.localPosition
			= canvas.InverseTransformPoint(  worldPos.x , (limitPosY-(worldPos.y-limitPosY)) , 90f); 
		}
		else
        {			
			transform.position = worldPos;
		}

		if(localScale.x <= 1f)
		{
			transform.localScale = localScale;
		}
	}
}

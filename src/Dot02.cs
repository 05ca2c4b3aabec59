using UnityEngine;

public class Dot02 : MonoBehaviour {

	public UnityEngine.UI.Image img;
	CircleCollider2D col;

	public Transform canvas;
	public Vector3 worldPos;

	float limitPosX = 4.875f;
	float limitPosY = 6.140625f;

	public Vector3 localScale;

	public int Index;

	// Use this for initialization
	void Start () {
		col = GetComponent<CircleCollider2D>();
		img = GetComponentInChildren<UnityEngine.UI.Image>();
		canvas = GameObject.FindWithTag("Canvas").transform;
		worldPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (worldPos.x <= -limitPosX)
        {
            // Same mirroring as Dot01, but set straight in world space with z fixed at 90.
            transform.position = new Vector3( (-limitPosX-(worldPos.x+limitPosX)), worldPos.y, 90f );
		}
        else if (worldPos.x >= limitPosX)
        {
			transform.position = new Vector3(  (limitPosX-(worldPos.x-limitPosX)) , worldPos.y , 90f); 
		}else if (worldPos.y >= limitPosY)
        {
			transform.position = new Vector3(  worldPos.x , (limitPosY-(worldPos.y-limitPosY)) , 90f); 
		}
		else
        {			
			transform.position = worldPos;
		}

		// Only scales of 0.5 or less reach the image.
		if(localScale.x <= 0.5f)
		{
			img.transform.localScale = localScale;
		}

		// The line's mask selects layer 9; a dot overlapping that layer is flagged hidden at its
		// Index in the shared line.
		if(col.IsTouchingLayers(TrajectoyLine02.instance.layer))
		{
			TrajectoyLine02.instance.isHide[Index] = true;
			// The line is reloaded every frame for every dot, whether or not its state changed.
			TrajectoyLine02.instance.ReloadDotLine();
		}
		else
		{
			TrajectoyLine02.instance.isHide[Index] = false;
			TrajectoyLine02.instance.ReloadDotLine();
		}
	}

	public void SetStateImg(bool _bool)
	{
		img.enabled = _bool;
	}
}

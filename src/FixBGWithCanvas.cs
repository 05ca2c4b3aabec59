using UnityEngine;

public class FixBGWithCanvas : MonoBehaviour {

	public GameObject BG916;
	public GameObject BG34;
	
	public float sizeBG;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame so a resolution or orientation change switches the background.
		sizeBG = (float)Screen.width / Screen.height;
		// Width/height between 0.55 and 0.6 covers 9:16 (0.5625); every other ratio gets the 3:4
		// background.
		if(sizeBG < 0.6f && sizeBG >= 0.55f ){
			BG34.SetActive(false);
			BG916.SetActive(true);
		}else{
			BG34.SetActive(true);
			BG916.SetActive(false);
		}
	}
}

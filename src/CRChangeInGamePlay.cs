/*
 * Shows the chosen character's sprite on this object's UI Image, set once in Start. The ID comes
 * from CharacterSave.instance.ChooseID when an object named CRController exists, and falls back to
 * 1 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CRChangeInGamePlay : MonoBehaviour {

	public int ID;
	public Sprite[] CR = new Sprite[12];

	// Use this for initialization
	void Start (){
		// Find returns null when no active object has that name, and Unity's bool conversion then
		// takes the else branch, so a scene without the controller still gets an ID.
		if( GameObject.Find("CRController") ){
			ID = CharacterSave.instance.ChooseID;
		}else{
			ID = 1;
		}
		// Each ID n maps to CR[n - 1], so ID 3 shows CR[2]; an ID with no case, such as 0, shows
		// CR[0].
		switch (ID)
        {
            case 1:
                GetComponent<Image>().sprite = CR[0];
                break;
            case 2:
                GetComponent<Image>().sprite = CR[1];
                break;
            case 3:
                GetComponent<Image>().sprite = CR[2];
                break;
            case 4:
                GetComponent<Image>().sprite = CR[3];
                break;
            case 5:
                GetComponent<Image>().sprite = CR[4];
                break;
            case 6:
                GetComponent<Image>().sprite = CR[5];
                break;
            case 7:
                GetComponent<Image>().sprite = CR[6];
                break;
            case 8:
                GetComponent<Image>().sprite = CR[7];
                break;
            case 9:
                GetComponent<Image>().sprite = CR[8];
                break;
            case 10:
                GetComponent<Image>().sprite = CR[9];
                break;
            case 11:
                GetComponent<Image>().sprite = CR[10];
                break;
            case 12:
                GetComponent<Image>().sprite = CR[11];
                break;
            case 13:
                GetComponent<Image>().sprite = CR[12];
                break;
			case 14:
                GetComponent<Image>().sprite = CR[13];
                break;
            default:
                GetComponent<Image>().sprite = CR[0];
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

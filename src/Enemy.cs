/*
 * Runs a UI block whose hit counter, life, is shown in its text and picks its sprite tier. Each
 * rise in GamePlayController.score_int slides the block 150 units down its local y and re-enables
 * the first skill button when it arrives. Hits from clone objects reduce life by one or set it to
 * zero; at zero Update spawns an explosion and removes the block, while touching DeadLine ends the
 * game through Lose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {
	
	public int life = 1;

	public int rangeRandomMax = 5 ;
	public int rangeRandomMin = 2 ;

	public Image image;
	RectTransform rectTransform;

	public int temp;
	public int Type;

	public Text text;
	
	public Sprite sprite1;
	public Sprite sprite2;
	public Sprite sprite3;
	public Sprite sprite4;
	public Sprite sprite5;
	public Sprite sprite6;
	public Sprite sprite7;

	public GameObject explosion;
	public AudioClip minuslife;

	public Vector3 vec_temp;
	public bool isDownY = false;

	public bool isResume;

	void Start () {	
		// Resumed blocks keep the life they already hold; only the sprite is refreshed.
		if(!isResume){
			rectTransform = GetComponent<RectTransform>();
			// Starting one below the score makes the first Update see a rise, so a new block steps
			// down 150 units at once.
			temp = GamePlayController.instance.score_int - 1;
			rangeRandomMin = GamePlayController.instance.rangeRandomMin;
			rangeRandomMax = GamePlayController.instance.rangeRandomMax;
			life = UnityEngine.Random.Range(rangeRandomMax,rangeRandomMin);
			ChangeSprite();
		}else{
			rectTransform = GetComponent<RectTransform>();
			temp = GamePlayController.instance.score_int - 1;
			ChangeSprite();
		}
	}

	// Update is called once per frame
	void Update () {
		text.text = life.ToString();
		if(life <= 0 ){
			GameObject ins_explosion = Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(ins_explosion,2f);
        	Destroy(gameObject);	
		}

		if( temp < GamePlayController.instance.score_int ){
			vec_temp = new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y-150f,rectTransform.localPosition.z);
			isDownY = true;
			temp = GamePlayController.instance.score_int;
		}

		if(isDownY){
			rectTransform.localPosition = Vector3.MoveTowards(rectTransform.localPosition,vec_temp, 5f);
			// Exact equality is reached because MoveTowards returns the target once it is within a
			// 5-unit step, so a 150-unit drop takes 30 frames.
			if(rectTransform.localPosition.y == vec_temp.y){
				Skill.instance.btn_Skill01.GetComponent<Button>().interactable = true;
				isDownY = false;
			}
		}
	}

	void OnCollisionEnter2D(Collision2D target)
	{
		if(target.gameObject.tag == "Clone")
		{
			life -- ;
			ChangeSprite();
			BeingAttackEffect();
			AudioSource.PlayClipAtPoint(minuslife, transform.position);
		}
	}

	void OnTriggerEnter2D(Collider2D target)
	{
		// CloneBoom and CloneSkill01 set life to zero outright, while CloneLaser triggers and
		// Clone collisions subtract one.
		if(target.tag == "DeadLine")
		{
			GamePlayController.instance.Lose();
			Destroy(gameObject);		
		}
		else if(target.tag == "CloneBoom")
		{			
			life = 0;
			ChangeSprite();
			BeingAttackEffect();
			AudioSource.PlayClipAtPoint(minuslife, transform.position);

		}else if(target.tag == "CloneLaser")
		{			
			life -- ;
			ChangeSprite();
			BeingAttackEffect();
			AudioSource.PlayClipAtPoint(minuslife, transform.position);

		}else if(target.tag == "CloneSkill01")
		{			
			life = 0;
			ChangeSprite();
			BeingAttackEffect();
			AudioSource.PlayClipAtPoint(minuslife, transform.position);
		}
	}

	void BeingAttackEffect(){
		StartCoroutine(ienum_BeingAttackEffect());
	}
	IEnumerator ienum_BeingAttackEffect()
	{
		GetComponent<Image>().color = hexToColor("C8C8C8FF");
        yield return new WaitForSeconds(0.1f);
        GetComponent<Image>().color = Color.white;
	}

	/// <summary>
	/// Strips 0x and # and then parses hex pairs as RGB with an optional fourth alpha pair, so
	/// #FF8000 gives (255, 128, 0, 255). Fewer than six digits throw from Substring, and non-hex
	/// digits throw from byte.Parse.
	/// </summary>
	public static Color hexToColor(string hex)
    {
        hex = hex.Replace ("0x", ""); 
        hex = hex.Replace ("#", "");  

        byte a = 255;  
        byte r = byte.Parse (hex.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse (hex.Substring (2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse (hex.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);

        if (hex.Length == 8)
        {
            a = byte.Parse (hex.Substring (6, 2), System.Globalization.NumberStyles.HexNumber);
        }
        return new Color32 (r, g, b, a);
    }

	/// <summary>
	/// Tiers: up to 5 uses sprite1, 6 to 10 sprite2, 11 to 15 sprite3 and 16 to 20 sprite4, all
	/// with black text; 21 to 25 sprite5, 26 to 35 sprite6 and above 35 sprite7 use white text.
	/// </summary>
	void ChangeSprite(){
		if(life <= 5){
			image.sprite = sprite1;
			text.color= Color.black;
		}else if(life <= 10){
			image.sprite = sprite2;
			text.color= Color.black;
		}else if (life <= 15){
			image.sprite = sprite3;
			text.color= Color.black;
		}else if (life <= 20){
			image.sprite = sprite4;
			text.color= Color.black;
		}else if (life <= 25){
			image.sprite = sprite5;
			text.color= Color.white;
		}else if (life <= 35){
			image.sprite = sprite6;
			text.color= Color.white;
		}else{
			image.sprite = sprite7;
			text.color= Color.white;
		}
	}
}

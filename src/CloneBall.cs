/*
 * Moves a ball steered entirely by direction: each frame the rigidbody velocity is set to
 * direction clamped to limitvelocity. Hitting Ground, Enemy or Prevent reflects direction, a
 * BounceItem trigger sends it upward with a brief speed boost, and while isCallBack is set it
 * homes on the player and destroys itself after 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloneBall : MonoBehaviour {
	public GameObject player;
	public Rigidbody2D mrigid;
	public Vector2 direction;
	public bool IsCollision = false;
	public bool moveTowardToPlayer = false;
	public bool isCallBack = false;
	public Vector2 temp;

	float limitvelocity = 12f;
	float countCallBack = 0.2f;

	float timeOnCollision;

	void Start () {
		Physics2D.IgnoreLayerCollision(8,8);
		limitvelocity = 12f;
		timeOnCollision = 0;

		player = Player.instance.gameObject;
		mrigid = GetComponent<Rigidbody2D>();
		mrigid.isKinematic = false;
		direction = Player.instance.takeDirection();
	}
	
	void Update () {

		// ClampMagnitude keeps the heading but caps the length, so a direction of (0, 500) becomes
		// a velocity of (0, 12).
		mrigid.velocity = Vector2.ClampMagnitude(direction, limitvelocity);

		if(moveTowardToPlayer){
			this.transform.position = Vector2.MoveTowards(this.transform.position, player.transform.position, 0.5f);
		}

		update_CallBack();
	}

	void update_CallBack(){
		if(isCallBack){
			countCallBack -= Time.deltaTime;
		}
		if(isCallBack)
		{
			this.transform.position = Vector2.MoveTowards(this.transform.position, player.transform.position, 1f);
		}
		if(isCallBack && countCallBack <= 0)
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D collision)
    {
		if(collision.tag == "BounceItem"){
			float randomX = UnityEngine.Random.Range(-5f,5f);
			// A randomX of 5 gives (500, 500), which the boosted cap of 17 turns into about
			// (12.02, 12.02).
			direction = new Vector2(randomX*100f ,500f);

			StartCoroutine(BounceEffect());
		}
	}

	IEnumerator BounceEffect()
	{
		limitvelocity = 17f;
		yield return new WaitForSeconds(0.3f);
		limitvelocity = 12f;
	}

    void OnCollisionEnter2D(Collision2D target)
    {
		if(target.gameObject.tag == "Ground" || target.gameObject.tag == "Enemy")
		{
			if(IsCollision == false ){
				IsCollision = true;
			}
		 	// Only the first contact normal is used; a direction of (3, -4) hitting a floor with
		 	// normal (0, 1) becomes (3, 4).
		 	direction =  Vector2.Reflect(direction, target.contacts[0].normal);
		}
		else if(target.gameObject.tag == "Prevent")
		{
			direction =  Vector2.Reflect(direction, target.contacts[0].normal);
		}
    }

	void OnCollisionStay2D(Collision2D target)
	{		
		if(target.gameObject.tag == "Ground" || target.gameObject.tag == "Enemy" || target.gameObject.tag == "Prevent")
		{	
			timeOnCollision += Time.deltaTime;
			// After 0.1 s of unbroken contact the body is switched out of and back into simulation
			// and the timer restarts; leaving the contact resets the timer.
			if(timeOnCollision >= 0.1f){
				timeOnCollision = 0;
				mrigid.simulated = false;
			 	mrigid.simulated = true;
			}			
		}
	}

	void OnCollisionExit2D(Collision2D target){
		if(target.gameObject.tag == "Ground" || target.gameObject.tag == "Enemy" || target.gameObject.tag == "Prevent")
		{	
			timeOnCollision = 0;		
		}
	}
}

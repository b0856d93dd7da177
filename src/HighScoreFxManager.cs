/*
 * Marks the saved best score as an x position in the world and plays an effect as the player
 * reaches it. SetForSession places the object at x = Score when Score is at least 15. Once the
 * player is within 20 units, FixedUpdate starts the particles and the flashing best sprite. The
 * trigger launches a second body, and EndAction stops it once it is more than 16 units ahead of
 * the player. InitHsFX resets all of this for a new run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HighScoreFxManager : MonoBehaviour {

		/// <summary>
		/// Set in Start to the last instance that ran it.
		/// </summary>
		public static HighScoreFxManager instance;
		public BoxCollider2D hsCollider;
		public Rigidbody2D hsRigidBody2D;
		public SpriteRenderer bestSprite;
		public Collider2D thisCol;
		public Transform _player;
		public ParticleSystem[] zoneParticle;
		public GameObject _Destroyer;
		public float hsColSpeed;
		public float fxEndtTime;
		public float distancePlayerHsCol;
		public float bestFxTime;
		public bool inSession;
		public bool actionCompleted;
		public bool hsColFired;
		public bool isParticlesPlaying;

	// Use this for initialization
	void Start () {
		instance = this;
		// Replaces any inspector value with this object's BoxCollider2D.
		thisCol = GetComponent<BoxCollider2D>();
		bestSprite.enabled = false;
		InitHsFX();
	}
	
	void FixedUpdate () {
		if(inSession){
			if(!actionCompleted){



				// isParticlesPlaying keeps the particles and the coroutine from starting more than
				// once per session.
				if(Mathf.Abs(transform.position.x - _player.position.x) < 20 && !isParticlesPlaying && GameManager.GameState == GameManager.GameStateManager.PLAYING){
						isParticlesPlaying = true;
						PlayParticleSystem(true);
						StartCoroutine(BestFx());
				}

				// Positive while the launched body is ahead of the player on x.
				distancePlayerHsCol = hsCollider.transform.position.x - _player.position.x;
				
				

				if(hsColFired){
					if(distancePlayerHsCol > 16)
					EndAction();
				}
			}
		}
	}

	public void InitHsFX(){
		// Puts the launched body back at its parent's origin before the next session.
		hsRigidBody2D.transform.localPosition = Vector2.zero;

			PlayParticleSystem(true);

			hsCollider.enabled = false;
			thisCol.enabled = true;

			

			actionCompleted = false;
			hsColFired = false;
			isParticlesPlaying = false;

			bestSprite.color = new Color(1f,1f,1f,1f);

		// Clears objects left under _Destroyer from the last run.
		DestroyRigids();
		
		SetForSession();

	

	}

	private void SetForSession(){
		float temp;

		// Example: Score 40 puts the marker at (40, 0) and opens a session, while Score 10 parks
		// it at (0, 20) with no session.
		if(PlayerPrefs.GetInt("Score")< 15){
			inSession = false;
			temp = PlayerPrefs.GetInt("Score");
			Vector2 tempPos = new Vector2(0,20);
			transform.position = tempPos;
		}else{
			temp = PlayerPrefs.GetInt("Score");
			Vector2 tempPos = new Vector2(temp,0);
			transform.position = tempPos;
			inSession = true;
		}

	

	}

	private void PlayParticleSystem(bool _play){
		if(_play){
			for(int i=0; i<zoneParticle.Length; i++){
				zoneParticle[i].enableEmission=true;
				zoneParticle[i].Play();
			}
		}else{
			for(int i=0; i<zoneParticle.Length; i++){
				zoneParticle[i].enableEmission=false;
				zoneParticle[i].Stop();
			}
		}
	}

	private void FireHsCol(){

		// Launched at 15 units per second along x.
		hsRigidBody2D.velocity = new Vector2(15,0);
		
	}

	private void EndAction(){
		hsRigidBody2D.isKinematic = true;
		hsRigidBody2D.velocity = new Vector2(0,0);
		hsCollider.enabled = false;
		PlayParticleSystem(false);
		actionCompleted = true;
		inSession = false;
	}

	/// <summary>
	/// Fires once per session, because this trigger disables itself and hands over to hsCollider.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col){
		FireHsCol();
		thisCol.enabled = false;
		hsColFired = true;
		hsCollider.enabled = true;
	}


	IEnumerator BestFx(){
		float fx_time = bestFxTime;
		float tempTime = 0;
		// opak starts false, so the first step hides the sprite.
		bool opak = false;
		bestSprite.enabled = true;

		// Each 0.2 s wait adds 0.2 to the counter, so the flash lasts about bestFxTime; a value
		// of 3 gives about 3 s, or 15 toggles.
		while(tempTime < fx_time){
			
			tempTime += 0.2f;

			if(opak){
				bestSprite.color = new Color(1f,1f,1f,1f);
				opak=false;
				
			}else{
				bestSprite.color = new Color(1f,1f,1f,0f);
				opak=true;
			}
			

			yield return new WaitForSeconds(0.2f);
		}
		// The flash always ends with the sprite hidden and transparent.
		bestSprite.enabled = false;
		bestSprite.color = new Color(1f,1f,1f,0f);
	}

	public void DestroyRigids(){
		int total = _Destroyer.transform.childCount;

		for(int i=0; i<total; i++){
			// Destroy takes effect at the end of the frame, so childCount and the child indices
			// stay valid through the loop.
			Destroy(_Destroyer.transform.GetChild(i).gameObject);
		}


	}


}

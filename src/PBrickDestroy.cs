/*
 * A breakable brick goal. Wrecking-ball hits lower damage, which starts at 1, by impact speed
 * divided by 5. Update picks one of three crack sprites from the current value. Once damage drops
 * below zero, the brick becomes a non-solid, invisible trigger, shows its explosion, plays a sound
 * and marks the goal solved.
 */
using UnityEngine;

public class PBrickDestroy : CCGoal {

	private tk2dSprite brick;
	public GameObject explosion;
	private float damage = 1f;
	private bool isActive = true;
	private AudioSource expl;
	public bool isBig = true;

	// Use this for initialization
	void Awake () {
		expl = gameObject.GetComponent<AudioSource>();
		brick = gameObject.GetComponent<tk2dSprite>();	
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive) {
			if(damage >= .66f) {
				if(isBig) {
					brick.SetSprite("Bricks_Big/0");
				}
				else {
					brick.SetSprite("Bricks_Small/0");
				}
			}
			if(damage >= .33f && damage < .66f) {
				if(isBig) {
					brick.SetSprite("Bricks_Big/1");
				}
				else {
					brick.SetSprite("Bricks_Small/1");
				}
			}
			if(damage >= 0 && damage < .33f) {
				if(isBig) {
					brick.SetSprite("Bricks_Big/2");
				}
				else {
					brick.SetSprite("Bricks_Small/2");
				}
			}
			if(damage < 0) {
				GetComponent<Collider2D>().isTrigger = true;
				brick.color = Color.clear;
				// Clearing isActive stops all further sprite updates and ignores later hits.
				isActive = false;
				solved = true;
				explosion.SetActive(true);
				if(GameManager.Instance.useSound) {
					expl.Play();
				}
			}
		}
	}

	void OnCollisionEnter2D(Collision2D collision) {
		// Only the first contact's collider is checked for the tag.
		if(collision.contacts[0].collider.gameObject.tag == "WreckingBall" && isActive) {
			// For example, a hit at relative speed 2.5 removes 0.5, taking a fresh brick from 1 to
			// 0.5 (middle sprite) and playing the slam at volume 0.75.
			float val = collision.relativeVelocity.magnitude / 5f;
			damage -= val;
			if(GameManager.Instance.useSound) {
				SoundManager.Instance().setVolume("Slam", val * 1.5f);
				SoundManager.Instance().PlayAudio("Slam");
			}
		}
	}
}

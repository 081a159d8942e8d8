/*
 * Makes a tk2d sprite or sliced sprite on this object pulse by rewriting only its alpha every
 * frame while keeping its current RGB.
 */
using UnityEngine;

public class AlphaPulse : MonoBehaviour {

	private tk2dSprite sprite;
	private tk2dSlicedSprite slicedSprite;
	private Color tempc;
	
	// Use this for initialization
	void Awake () {

		sprite = GetComponent<tk2dSprite>();
		slicedSprite = GetComponent<tk2dSlicedSprite>();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(sprite != null) {
			tempc = sprite.color;
		}
		// If both sprite kinds are present, the sliced sprite's colour is the one kept.
		if(slicedSprite != null) {
			tempc = slicedSprite.color;
		}

		// Alpha swings between -0.05 and 0.45, one full cycle every 2π/10 ≈ 0.63 seconds.
		SetAlpha(Mathf.Sin(Time.time * 10)/4 + .2f);
	}

	private void SetAlpha(float a) {

		if(sprite != null) {
			sprite.color = new Color(tempc.r, tempc.g, tempc.b, a);
		}

		if(slicedSprite != null) {
			slicedSprite.color = new Color(tempc.r, tempc.g, tempc.b, a);
		}
	}
}

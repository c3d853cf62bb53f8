/*
 * A collectible the player can hold. Grabbing slows the fall by speedAlter and starts a 6 or 7
 * second timer. Releasing gives back all of speedAlter once the timer has run out, or otherwise a
 * share of it in proportion to the time left.
 */
using UnityEngine;

[System.Serializable]
public class Grabbable : Collectible {

	public float timer;
	public float origTimer;
	public bool grabbed;
	public int speedAlter;
	
	public int removeMax;
	
	public bool isSpecial;
	
	public Grabbable() {
		speedAlter = 4;
		removeMax = 4;
	}
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		timer = Random.Range(6, 8);
		origTimer = timer;
	}
	
	public override void onGrabbed(Player p) {
		player = p;
		grabbed = true;
		timer = Random.Range(6, 8);
		origTimer = timer;
		gm.speed -= speedAlter;
		
	}
	
	public virtual void onReleased(Player p) {
		print ("HELLO");
		player = null;
		grabbed = false;
		if (timer <= 0) {
			gm.speed += speedAlter;
			print ("BIRD YO");
		} else {
			// For example, releasing with 3.5 of 7 seconds left returns 2 of the default 4.
			gm.speed += speedAlter*(timer/origTimer);
		}
	}
	
	public override void move() {
		if(grabbed==false)
			base.move();
	}
	
	
	
	
}

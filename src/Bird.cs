/*
 * A grabbable that flies sideways while it is free. Once held, it counts down and turns angry and
 * red in its last three seconds. When the timer runs out, it makes the player drop grabbables and
 * costs 5 money.
 */
using UnityEngine;

[System.Serializable]
public class Bird : Grabbable {

	public float birdSpeed;

	public Animator animator;

	public Color startColor;
	public Color origStartColor;
	public float duration=3.0F;
	public float t;

	public bool angryBird;

	// Use this for initialization
	public override void Start () {
		base.Start();
		removeMax = 2;
		// A bird spawned right of the origin flies left.
		if (transform.position.x > 0)
			birdSpeed *= -1;
		animator = (Animator) GetComponent("Animator");
		startColor = renderer.material.color;
		origStartColor = renderer.material.color;
	}
	
	public override void move() {
		if (!grabbed) {
			animator.SetInteger("birdState",1);
			transform.Translate(birdSpeed*Time.deltaTime,speed*Time.deltaTime,0);
			angryBird = false;
			renderer.material.color = Color.white;
		}
		else {
			animator.SetInteger("birdState",2);
			decrementTimer();
			if (timer <= 3)
				angryBird = true;
		}
	
		if (angryBird) {
			animator.SetInteger("birdState",3);
			// t rises by 1 every duration seconds and Lerp clamps at 1, so with duration 3 the
			// bird is fully red three seconds after turning angry.
			t += Time.deltaTime / duration;
			renderer.material.color = Color.Lerp(startColor,Color.red,t);
		}
			
	}
	
	public virtual void decrementTimer() {
		timer -= Time.deltaTime;
		if (timer <= 0) {
			print("HI");
			// The ceiling of a random fraction of removeMax picks up to removeMax grabbables to
			// drop (2 for birds).
			player.removeRandomGrabbables((int)Mathf.Ceil((Random.value*removeMax)), true);
			gm.increaseMoney(-5);
		}
	}
}

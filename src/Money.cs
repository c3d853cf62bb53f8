/*
 * Money sways sideways by a random but bounded amount while rising. Grabbing it adds 100 money and
 * destroys it.
 */
using UnityEngine;

[System.Serializable]
public class Money : Collectible {
	public float moneyShake;
	public float moneyShakeRate;
	
	
	public override void onGrabbed(Player p) {
		
		gm.increaseMoney(100);
		Destroy(gameObject);
	}
	
	public override void move() {
		if (Random.value < 0.1f) {
			moneyShakeRate = Random.value*0.5f;
			if (Random.value < 0.5f)
				moneyShakeRate *= -1;
		}
		
		// The sway reverses once it passes 10 in either direction, which keeps it bounded.
		if (Mathf.Abs(moneyShake) > 10)
			moneyShakeRate *= -1;
		
		moneyShake += moneyShakeRate;
		
		transform.Translate(moneyShake*Time.deltaTime,speed*Time.deltaTime,0);
		transform.Rotate(0,rotation*Time.deltaTime, rotation*Time.deltaTime);
	}
}

/*
 * Base class for falling items. Each frame the item's speed is the game speed plus a random offset
 * fixed per item. The item climbs and spins, and it is destroyed once it passes the top of the
 * stage by a margin.
 */
using UnityEngine;

[System.Serializable]
public class Collectible : MonoBehaviour {

	public Player player;
	public float speed;
	public GameManager gm;
	
	public int speedChange = 5;
	
	public float rotation;

	// Use this for initialization
	public virtual void Start () {
		gm = (GameManager) GameObject.Find ("GameManager").GetComponent(typeof(GameManager));
		// Replaces the inspector value with a random int in [-speedChange, speedChange). The
		// default 5 gives -5 to 4.
		speedChange = Random.Range(-1*speedChange, speedChange);
		rotation = Random.Range(200, 300);
		if (Random.value < 0.5f)
			rotation *= -1;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		speed = gm.speed + speedChange;
		move();
		
		if (Random.value < 0.001f)
			rotation *= -1;
		
		// stageDimensions.y is the y of the bottom-right screen corner, so its negation is the top
		// edge. Items spawn at the bottom and rise.
		if (transform.position.y > -1*gm.stageDimensions.y+20) {
			Destroy(gameObject);
		}
	}
	
	public virtual void move() {
		transform.Translate(0, speed*Time.deltaTime,0);
		transform.Rotate(0,0,rotation*Time.deltaTime);
	}
	
	public virtual void onGrabbed(Player p) {
		player = p;
	}
	
	public virtual void setSpeed(int val) {
		speed = val;
	}
}

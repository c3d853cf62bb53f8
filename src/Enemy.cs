/*
 * An enemy that wanders toward random stage points and sometimes lunges at the player with extra
 * speed. After a lifetime that shrinks as the game speeds up, it heads far offscreen and is
 * destroyed. Update counts down the attack, retarget and lifetime timers, then move steers toward
 * targetSpot.
 */
using UnityEngine;

[System.Serializable]
public class Enemy : MonoBehaviour {

	
	private Player target;
	public float attackTimer;
	private float origAttackTimer;
	private bool attacking;
	public float moveChangeTimer;
	private float origMoveChangeTimer;
	public float existenceTimer;
	Vector2 targetSpot;
	public float speed;
	public float attackBonus;
	
	bool exists =true;
	
	GameManager gm;
	
	// Use this for initialization
	public virtual void Start () {
		gm = (GameManager) GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		target = (Player) GameObject.Find("playerplaceholder").GetComponent(typeof(Player));
		
		// Lifetime runs from 15 seconds at zero speed down to 11 at maxSpeed. For example, speed
		// 15 of 30 gives 13.
		existenceTimer = 15-4*(gm.speed/gm.maxSpeed);
		origMoveChangeTimer = moveChangeTimer;
		origAttackTimer = attackTimer;
		
		targetSpot = getNewTarget();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		attackTimer -= Time.deltaTime;
		moveChangeTimer -= Time.deltaTime;
		existenceTimer -= Time.deltaTime;
		
		
		
		// Once the lifetime has expired, exists stays false and the offscreen point is reassigned
		// every frame, so attacks and retargeting stop.
		if (existenceTimer <= 0) {
			exists = false;
			targetSpot = getOffscreenSpot();
		}
		
		if (exists) {
			if (attackTimer <= 0) {
				attacking=true;
				attackTimer = origAttackTimer;
				targetSpot = getAttackSpot();
			}
			
			if (moveChangeTimer <= 0) {
				moveChangeTimer = origMoveChangeTimer;
				targetSpot = getNewTarget();
			}
		}
		move();
	}
	
	public virtual void move() {
		float mySpeed = speed;
		if (attacking)
			mySpeed += attackBonus;
		Vector2 direction = new Vector2(-transform.position.x + targetSpot.x, -transform.position.y + targetSpot.y);
		direction.Normalize();
		transform.Translate(direction.x*mySpeed*Time.deltaTime, direction.y*mySpeed*Time.deltaTime,0);
		// The offscreen point at y 2000 lies far past this bound, so a retiring enemy is destroyed
		// on the way.
		if (transform.position.y > gm.stageDimensions.y + 30)
			Destroy(gameObject);
		// Arriving within 2 units ends any attack and picks a new wander point.
		if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), targetSpot) <= 2) {
			if (attacking)
				attacking = false;
			targetSpot = getNewTarget();
		}
	}
	
	public virtual Vector2 getAttackSpot() {
		Vector2 returnVec = new Vector2(target.transform.position.x, target.transform.position.y);
		// Attack aim scatters up to 20 units at maxSpeed and not at all at zero speed.
		Vector2 random = Random.insideUnitCircle*20*(gm.speed/gm.maxSpeed);
		returnVec.x += random.x;
		returnVec.y += random.y;
		return returnVec;
	}
	
	
	
	public virtual Vector2 getNewTarget() {
		Vector3 dimensions = gm.stageDimensions;
		return new Vector2(Random.Range(-dimensions.x, dimensions.x), Random.Range(-dimensions.y, dimensions.y));
	}
	
	public virtual Vector2 getOffscreenSpot() {
		return new Vector2(0, 2000);
	}
}

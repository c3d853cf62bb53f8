/*
 * Shakes the camera each physics step, in proportion to the game's fall speed. Steps alternate
 * between a random offset from the current position and a snap back to the start position.
 */
using UnityEngine;

[System.Serializable]
public class CameraController : MonoBehaviour {

	public float shakeFactor;
	GameManager gm;
	Vector3 origin;
	bool returnPhase;
	// Use this for initialization
	public virtual void Start () {
		gm = (GameManager) GameObject.Find ("GameManager").GetComponent("GameManager");
		origin = transform.position;
		returnPhase = false;
	}
	
	public virtual void FixedUpdate () {
		if (!returnPhase)
			camera.transform.position = camera.transform.position + new Vector3(Random.Range(-gm.speed*shakeFactor,gm.speed*shakeFactor), Random.Range(-gm.speed*shakeFactor,gm.speed*shakeFactor));
		else
			camera.transform.position = origin;
		// Toggling keeps offsets from building up, because every other step restores the origin.
		returnPhase = !returnPhase;
	}
}

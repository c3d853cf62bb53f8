/*
 * Drops the character at 10 units per second until y reaches -2.5. It then fires the animator
 * trigger "s" or "d" plus triggerNum each frame, depending on survival.
 */
using UnityEngine;

[System.Serializable]
public class EndGameCharacter : MonoBehaviour {

	public bool survives;
	public int triggerNum;
	
	
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (transform.position.y > -2.5f)
			transform.Translate(0,-10*Time.deltaTime,0);
		else {
			if (survives)
				((Animator) GetComponent(typeof(Animator))).SetTrigger("s"+triggerNum);
			else
				((Animator) GetComponent(typeof(Animator))).SetTrigger("d"+triggerNum);
		}
	}
}

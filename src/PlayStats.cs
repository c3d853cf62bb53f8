/*
 * Holds the results of a run. Awake keeps it alive through the load into the ending scene.
 */
using UnityEngine;

[System.Serializable]
public class PlayStats : MonoBehaviour {

	public int money;
	public bool savedFriend;
	public bool savedGrandpa;
	public bool savedPanda;
	public bool survived;
	
	public virtual void Awake() {
		DontDestroyOnLoad(transform.gameObject);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}

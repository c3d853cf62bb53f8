/*
 * Scrolls the background layers as the game's altitude changes. It keeps last frame's altitude so
 * that it can work out each frame's change.
 */
using UnityEngine;

[System.Serializable]
public class Background : MonoBehaviour {

	public GameObject[] parallaxObjects;
	public float[] parallaxFactors;
	float previousAltitude;
	GameManager gm;

	// Use this for initialization
	public virtual void Start () {
		gm = (GameManager) GameObject.Find ("GameManager").GetComponent(typeof(GameManager));
		previousAltitude = gm.altitude;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		for (var a = 0; a < parallaxObjects.Length; a++) {
			// Falling altitude gives a positive offset, so the layers rise. For example, a drop of
			// 2 with factor 0.5 and a vertical scale of 1 moves a layer up 1.
			parallaxObjects[a].transform.position += new Vector3(0, -(gm.altitude - previousAltitude) * parallaxFactors[a])*transform.localScale.y;
		}
		previousAltitude = gm.altitude;
	}
}

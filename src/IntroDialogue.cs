/*
 * Shows the intro's lines in a box that starts dialogueSize units below its placed position and
 * eases up while speaking. Space moves to the next line. OnGUI draws the current line in a
 * rectangle taken from two marker transforms.
 */
using UnityEngine;

[System.Serializable]
public class IntroDialogue : MonoBehaviour {

	public Transform textTopLeft;
	public Transform textBottomRight;
	
	public string[] dialogueList;
	
	int currentDialogueIndex;
	
	float dialogueSize = 10;
	float timer;
	
	string currentDialogue;
	
	[HideInInspector]
	public bool isSpeaking;
	
	Vector3 restingPosition;
	Vector3 speakingPosition;
	
	int fixedSizeX;
	int fixedSizeY;

	// Use this for initialization
	public virtual void Start () {
		currentDialogueIndex = 0;
		
		// The placed position is where the box settles while speaking.
		restingPosition = new Vector3(transform.position.x, transform.position.y - dialogueSize);
		speakingPosition = new Vector3(transform.position.x, transform.position.y);
		
		transform.position = new Vector3(transform.position.x, transform.position.y - dialogueSize);
		
		timer = 0;
		
		isSpeaking = false;
		
		if (dialogueList.Length > 0)
			say(dialogueList[0]);
			
		fixedSizeX = fixedSizeY = 0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if (Input.GetKeyDown(KeyCode.Space)) {
			advanceDialogue();
		}
		
		if (isSpeaking) {
			// Lerp with deltaTime*5 closes a fixed share of the gap each frame, so the box slows
			// as it arrives.
			transform.position = Vector3.Lerp(transform.position, speakingPosition, Time.deltaTime*5.0f);
		}
		
	}
	
	public virtual bool isFinished() {
		return (currentDialogueIndex == dialogueList.Length-1);
	}
	
	void advanceDialogue() {
		// Stops at the last line, so further Space presses do nothing.
		if (currentDialogueIndex < dialogueList.Length-1) {
			currentDialogueIndex++;
			say(dialogueList[currentDialogueIndex]);
		}
	}
	
	Rect getTextRect() {
		
		// Marker y is negated so that WorldToScreenPoint gives GUI's top-down y for a camera
		// centered on the origin.
		Vector3 topLeft = Camera.main.WorldToScreenPoint(new Vector3(textTopLeft.position.x,-textTopLeft.position.y,textTopLeft.position.z));
		Vector3 bottomRight = Camera.main.WorldToScreenPoint(new Vector3(textBottomRight.position.x,-textBottomRight.position.y,textBottomRight.position.z));
		
		// The size is measured on the first draw and then reused, even if the markers move later.
		if (fixedSizeX == 0 || fixedSizeY == 0) {
			fixedSizeX = (int)(bottomRight.x - topLeft.x);
			fixedSizeY = (int)(bottomRight.y - topLeft.y);
		}
		
		return new Rect(topLeft.x, topLeft.y, fixedSizeX, fixedSizeY);
	}
	
	public virtual void OnGUI() {
		if (isSpeaking) {
			
			GUIStyle textStyle = new GUIStyle(GUI.skin.label);
			textStyle.normal.textColor = Color.black;
			textStyle.alignment = TextAnchor.UpperLeft;
			textStyle.fontSize = 20;
			GUI.Label(getTextRect(), currentDialogue, textStyle);
			
		}
	}
	
	public virtual void say(string text) {
		// Each new line restarts the slide from the resting position.
		transform.position = restingPosition;
		currentDialogue = text;
		isSpeaking = true;
	}

}

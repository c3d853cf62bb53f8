/*
 * Runs the character-select intro. Players are placed at preset positions and disabled, and the
 * one under the mouse is highlighted and labelled. After a click, the other players fly outward
 * while this object grows. Once its scale passes 8.5, the chosen player is enabled and the intro
 * removes itself.
 */
using UnityEngine;

[System.Serializable]
public class Intro : MonoBehaviour {

	public Sign sign;
	public IntroDialogue dialogue;
	public Transform[] playerPositions;
	public Player[] players;
	
	int phase;
	
	Player targetPlayer;
	
	bool mouseDown;
	bool isChosen;

	// Use this for initialization
	public virtual void Start () {
		phase = 0;
		sign.enter();
		
		// Only as many players as there are positions are placed and disabled.
		for (int a = 0; a < playerPositions.Length && a < players.Length; a++) {
			players[a].disable();
			players[a].transform.position = playerPositions[a].position;
		}
		
		mouseDown = false;
		targetPlayer = null;
		isChosen = false;
	}
	
	public virtual void OnGUI() {
		if (targetPlayer != null) {
			float x;
			float y;
			Vector3 v;
			GUIStyle label;
			x = targetPlayer.transform.position.x;
			y = targetPlayer.transform.position.y;
			// Negating world y makes WorldToScreenPoint give GUI's top-down y for a camera
			// centered on the origin. The added half height puts the point at the sprite's top
			// edge.
			v = new Vector3(x, -(y+(((SpriteRenderer)targetPlayer.GetComponent(typeof(SpriteRenderer))).bounds.size).y/2));
			v = Camera.main.WorldToScreenPoint(v);
			label = GUI.skin.GetStyle("Label");
			label.alignment = TextAnchor.UpperCenter;
			label.fontSize = 16;
			
			GUI.Label(new Rect(v.x-50,v.y-20,100,100),targetPlayer.playerName, label);
			
		}
		
	}
	
	
	
	// Update is called once per frame
	public virtual void Update () {
		if (!isChosen) {
			getInput();
			var collideFinder = new Collider2D[1];
			// Takes the first 2D collider under the mouse. If that object has no Player component,
			// targetPlayer ends up null.
			var numFound = Physics2D.OverlapPointNonAlloc(Camera.main.ScreenToWorldPoint(Input.mousePosition), collideFinder);
			if (numFound > 0) {
				targetPlayer = (Player) collideFinder[0].gameObject.GetComponent(typeof(Player));
			}
			else
				targetPlayer = null;
			
			foreach (var p in players) {
				SpriteRenderer sprite = (SpriteRenderer) p.gameObject.GetComponent(typeof(SpriteRenderer));
				if (p == targetPlayer) {
					sprite.color = Color.white;
				}
				else {
					sprite.color = new Color(1,1,1,0.5f);
				}
			}
			
			// GameManager's Update does nothing while gameOver is true, so clearing it here starts
			// the fall.
			if (Input.GetMouseButtonDown(0) && targetPlayer != null) {
				sign.exit();
				((GameManager) GameObject.Find("GameManager").GetComponent(typeof(GameManager))).gameOver=false;
				((GameManager) GameObject.Find("GameManager").GetComponent(typeof(GameManager))).animator.SetTrigger("startGame");
				isChosen = true;
			}
		}
		else {
			foreach (var p in players) {
				if (p != targetPlayer) {
					p.transform.eulerAngles = p.transform.eulerAngles + new Vector3(0,0,2);
					// Each unchosen player spins 2 degrees and moves 0.2 units per frame outward,
					// following the signs of its coordinates.
					p.transform.position += new Vector3(Mathf.Sign(p.transform.position.x)*0.2f, Mathf.Sign(p.transform.position.y)*0.2f, 0);
					
				}
			}
			
			dialogue.isSpeaking = false;
			
			dialogue.transform.position = new Vector3(dialogue.transform.position.x, dialogue.transform.position.y-0.2f, dialogue.transform.position.z);
			transform.localScale = transform.localScale + new Vector3(0.07f,0.07f);
			// Scale grows 0.07 per frame, so from scale 1 this is reached after about 108 frames.
			if (transform.localScale.x >8.5f) {
				foreach (var p in players) {
					if (p != targetPlayer)
						Destroy(p);
				}
				targetPlayer.enable();
				Destroy(this.gameObject);
				
			}
			
			
			
		}
	}
	
	void getInput() {
		mouseDown = Input.GetMouseButton(0);
		
	}
}

/*
 * Central state for the fall. Each frame, altitude drops by speed, and pickups and grabs change
 * that speed. Update switches music by altitude, spawns the special grabbables at set altitudes,
 * maps speed to a danger state and fall animation, and spawns collectibles on a timer that scales
 * with speed. At zero altitude it stores the results in PlayStats and loads the ending scene.
 * Other components find it by name and read speed, altitude and stageDimensions.
 */
using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour {

	public int money;
	public float altitude;
	public float speed;
	float origSpeed;
	int origAltitude;
	public int maxSpeed = 30;
	public int minSpeed = 4;
	public Player player;
	
	public Vector3 stageDimensions;
	
	public Money moneyCollectible;
	public Grabbable grabbable;
	public Bird bird;
	
	public float timer = 3;	
	public float origTimer = 3;
	
	public UnityEngine.UI.Slider altitudeSlider;
	public UnityEngine.UI.Text cashText;
	
	public Animator animator;
	public Animator hostDialog;
	public SpriteRenderer dangerImage;
	
	public Grabbable[] specialGrabbables;
	public int specialCounter;
	float specialGrabMarker = 0.75f;
	
	
	public bool gameOver;
	public UnityEngine.UI.Text endMoneyUI;
	public UnityEngine.UI.Button endMenuButton;
	
	public PlayStats playStats;
	
	//Host Dialog
	public UnityEngine.UI.Text hostText;
	public UnityScript.Lang.Array hostDialogs;
	
	//SOUND
	public SoundManager soundManager;
	
	public bool playingDanger;
	
	public bool startedHighSky;
	public bool startedLowSky;

	// Use this for initialization
	
	
	public virtual void Start () {
		hostDialogs = new UnityScript.Lang.Array();
		
		// hostDialogs holds one line per special grabbable, indexed by specialCounter when that
		// item spawns.
		hostDialogs[0] = "It's Carmen, your... friend? Girlfriend? " +
		"You're both in an awful lot of facebook pictures together. "+
		"You two need to figure out your official status before you list " +
		"her as your emergency contact.";
		hostDialogs[1] = "Since you never visit him at the home, we figured it'd be great to reunite you with your Grandfather! Aren't we thoughtful?";
		hostDialogs[2] = "Mei Ling is the prize panda at the San Diego zoo. Will you risk your own life to save " +
			"an endangered creature that has virtually no survival instinct?";
		
		origAltitude = (int) altitude;
		origSpeed = speed;
		// Bottom-right screen corner in world units. x serves as the horizontal spawn half-width
		// and y as the spawn height.
		stageDimensions = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
		
		
		soundManager.loopSound("BGM04 Decisions", 0.2f);
	}
	
	public virtual void increaseMoney(int val) {
		money += val;
		// Every call, including negative amounts such as a bird's penalty, also speeds up the fall
		// by 0.1.
		speed += 0.1f;
		cashText.text = "$" + money;
		soundManager.playSound("SFX MONEY", 0.2f);
	}
	
	public virtual void createCollectible(string type) {
		Collectible newGrab = null;
		if (type=="money")
			newGrab = moneyCollectible;
		else if (type=="grabbable")
			newGrab = grabbable;
		else if (type=="bird")
			newGrab = bird;
		else if (type=="special")
			newGrab = specialGrabbables[specialCounter];
			
		Quaternion rotation = Quaternion.identity;
		if (type!="bird") {
			int randomZRotation = Random.Range(0,360);
			rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, randomZRotation);
			
		}
		newGrab = (Collectible) Instantiate(newGrab, new Vector3(Random.Range(-stageDimensions.x, stageDimensions.x), stageDimensions.y ,0), rotation);
		if (type != "special")
			newGrab.setSpeed((int)speed);
		else
			newGrab.setSpeed(1);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		//Quit application
		if (Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}
		
		if (gameOver)
			return;
		
		// Runs once, on the first frame that gameOver is false.
		if (!startedHighSky) {
			startedHighSky = true;
			soundManager.stopLoop("BGM04 Decisions");
			soundManager.loopSound("BGM02 High Skies", 0.2f);
		}
		
		if (altitude < 300 && !startedLowSky) {
			startedLowSky = true;
			soundManager.stopLoop("BGM02 High Skies");
			soundManager.loopSound("BGM03 Low Skies", 0.2f);
		}
	
		// Markers start at 0.75 of the starting altitude and drop by 0.25, so with a start of 1000
		// the specials spawn at 750, 500 and 250. One spawns per array entry.
		if (specialGrabbables.Length > specialCounter && altitude < specialGrabMarker*origAltitude) {
			print ("HEOIHOIFJHSEIOF");
			hostDialog.SetTrigger("hostAnnouncement");
			soundManager.playSound("SFX Announcement", 0.45f);
			createCollectible("special");
			specialGrabMarker -= 0.25f;
			hostText.text = (string) hostDialogs[specialCounter];
			
			specialCounter++;
		}
		
		// Below 9 is calm, 9 to under 13 is fast, and 13 or more is danger. Danger loops start and
		// stop only when dangerImage changes, so they are not restarted every frame.
		if (speed < 9) {
			if (dangerImage.enabled == true) {
				soundManager.stopLoop("SFX DANGER_DANGER");
				soundManager.stopLoop("SFX DANGER_CAREFUL");
				soundManager.stopLoop("SFX DANGER_WATCH OUT");
			}
			
			dangerImage.enabled = false;
			animator.SetInteger("fallState",1);
		}
		else if (speed < 13) {
			if (dangerImage.enabled == true) {
				soundManager.stopLoop("SFX DANGER_DANGER");
				soundManager.stopLoop("SFX DANGER_CAREFUL");
				soundManager.stopLoop("SFX DANGER_WATCH OUT");
			}
			dangerImage.enabled = false;
			animator.SetInteger("fallState",2);
			
		}
		else {
			if (dangerImage.enabled == false) {
				soundManager.loopSound("SFX DANGER_DANGER");
				soundManager.loopSound("SFX DANGER_CAREFUL");
				soundManager.loopSound("SFX DANGER_WATCH OUT");
			}
			dangerImage.enabled = true;
			animator.SetInteger("fallState",3);
		}
			
		
		
		// The clamp runs after the danger check, so a speed below minSpeed still shows as calm for
		// this frame.
		if (speed < minSpeed) {
			speed = minSpeed;
		}
		updateCollectibleTimer();
		altitude -= (speed)*Time.deltaTime;
		if (altitude <= 0) {
			endGame();
		}
		altitudeSlider.value = altitude*1.0f/origAltitude;
	}
	
	public virtual void updateCollectibleTimer() {
		timer -= Time.deltaTime;
		if (timer <= 0) {
			// The spawn interval shrinks linearly with speed. origTimer 3 at speed 15 of 30 gives
			// 1.5 seconds.
			timer = (origTimer - origTimer*(speed/maxSpeed));
			float value = Random.Range(0.0f, 10.0f);
				// Of a roll in [0,10), 40% spawns money and 1.7% spawns a bird, and the rest spawn
				// nothing.
				if (value < 4) {
					createCollectible("money");
				} else if (value < 4.17f) {
					print (value);
					createCollectible("bird");
				}
				
		}
	}
	
	public virtual void endGame() {
		playStats.money = money;
		
		// A special counts as saved if its clone still exists in the scene when altitude reaches
		// zero.
		GameObject GirlFriend = GameObject.Find("Girl_friend(Clone)");
		GameObject PandaFriend = GameObject.Find("Panda_friend(Clone)");
		GameObject Gramps = GameObject.Find("Grandpa_friend(Clone)");
		
		playStats.savedFriend = (GirlFriend != null);
		playStats.savedGrandpa = (Gramps != null);
		playStats.savedPanda = (PandaFriend != null);
		
		// Survival uses the same threshold of 13 as the danger state.
		if (speed >= 13)
			playStats.survived = false;
		else
			playStats.survived = true;
		
		Application.LoadLevel(3);
	}
}

// The engine's part: the four scenes built in code as their scene files would be, and the frames
// run with the keys held. Art is a blank sprite; audio clips are named placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	static readonly string[] soundNames = { "BGM01 Showtime Part 2", "BGM02 High Skies", "BGM03 Low Skies", "BGM04 Decisions",
		"SFX MONEY", "SFX Announcement", "SFX DANGER_DANGER", "SFX DANGER_CAREFUL", "SFX DANGER_WATCH OUT" };

	/// Registers the levels by ui_buttons' indices: 0 title, 1 credits, 2 game, 3 end.
	public static void register() {
		Engine.levels[0] = title;
		Engine.levels[1] = () => make("Credits", 0, 0, typeof(ui_buttons));
		Engine.levels[2] = game;
		Engine.levels[3] = end;
	}

	/// Runs the frames holding these keys, down in the first of them.
	public static void run(int frames, params KeyCode[] keys) {
		Input.Hold(keys);
		for (int i = 0; i < frames && !Engine.quit; i++)
			Engine.Frame();
		Input.Hold();
	}

	static GameObject make(string name, float x, float y, params Type[] components) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y);
		foreach (Type t in components)
			o.AddComponent(t);
		return o;
	}

	static T make<T>(string name, float x, float y, params Type[] others) where T : Component {
		GameObject o = make(name, x, y, others);
		return o.AddComponent<T>();
	}

	static SoundManager sounds(GameObject o) {
		SoundManager manager = o.AddComponent<SoundManager>();
		manager.sounds = Array.ConvertAll(soundNames, n => new AudioClip(n));
		return manager;
	}

	static void title() {
		GameObject o = make("Title", 0, 0, typeof(ui_buttons));
		sounds(o);
		o.AddComponent<sound_menu>();
	}

	static T prefab<T>(string name) where T : Collectible {
		T c = make<T>(name, 0, 0, typeof(SpriteRenderer), typeof(Collider2D));
		c.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		c.gameObject.SetActive(false);
		return c;
	}

	static Player player(string name, string playerName, KeyCode left, KeyCode right, KeyCode up, KeyCode down, KeyCode releaseNormal, KeyCode releaseSpecial) {
		Player p = make<Player>(name, 0, 0, typeof(SpriteRenderer), typeof(Collider2D));
		p.playerName = playerName;
		p.leftKey = left;
		p.rightKey = right;
		p.upKey = up;
		p.downKey = down;
		p.releaseNormalKey = releaseNormal;
		p.releaseSpecialKey = releaseSpecial;
		p.maxGrabbables = 3;
		p.maxSpeedX = p.maxSpeedY = 0.3f;
		p.accelerationX = p.accelerationY = 0.05f;
		p.deceleration = 0.02f;
		p.grabbableContacts = new Transform[3];
		for (int i = 0; i < 3; i++) {
			p.grabbableContacts[i] = new GameObject("contact").transform;
			p.grabbableContacts[i].parent = p.transform;
			p.grabbableContacts[i].localPosition = new Vector3(i * 0.5f - 0.5f, -0.7f);
		}
		return p;
	}

	static void game() {
		Camera camera = make<Camera>("Main Camera", 0, 0);
		camera.transform.position = new Vector3(0, 0, -10);
		camera.gameObject.AddComponent<CameraController>().shakeFactor = 0.01f;

		// The stats kept from an earlier round carry this one's too.
		GameObject stats = GameObject.Find("PlayStats") ?? make("PlayStats", 0, 0, typeof(PlayStats));

		GameManager gm = make<GameManager>("GameManager", 0, 0);
		gm.gameOver = true;
		gm.altitude = 400;
		gm.speed = 6;
		gm.playStats = stats.GetComponent<PlayStats>();
		gm.soundManager = sounds(gm.gameObject);
		gm.animator = gm.gameObject.AddComponent<Animator>();
		gm.hostDialog = make<Animator>("HostDialog", 0, 4);
		gm.cashText = make<Text>("cashText", 0, 0);
		gm.cashText.text = "$0";
		gm.hostText = make<Text>("hostText", 0, 0);
		gm.altitudeSlider = make<Slider>("altitudeSlider", 0, 0);
		gm.altitudeSlider.value = 1;
		gm.dangerImage = make<SpriteRenderer>("DangerImage", 0, 0);
		gm.dangerImage.enabled = false;
		gm.moneyCollectible = prefab<Money>("Money");
		gm.grabbable = prefab<Grabbable>("Grabbable");
		gm.bird = prefab<Bird>("Bird");
		gm.bird.gameObject.AddComponent<Animator>();
		gm.bird.birdSpeed = 2;
		gm.specialGrabbables = new Grabbable[3];
		string[] friends = { "Girl_friend", "Grandpa_friend", "Panda_friend" };
		for (int i = 0; i < 3; i++) {
			gm.specialGrabbables[i] = prefab<SpecialGrabbable>(friends[i]);
			gm.specialGrabbables[i].isSpecial = true;
		}

		Sign sign = make<Sign>("Sign", 0, 3);
		Player[] players = {
			player("playerplaceholder", "Ann", KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S, KeyCode.Q, KeyCode.E),
			player("player2", "Bob", KeyCode.J, KeyCode.L, KeyCode.I, KeyCode.K, KeyCode.U, KeyCode.O)
		};

		IntroDialogue dialogue = make<IntroDialogue>("IntroDialogue", 0, -3);
		dialogue.dialogueList = new[] { "Welcome to the show!", "Pick a contestant with the mouse.", "Catch what you can on the way down." };
		dialogue.textTopLeft = make("textTopLeft", 0, 0).transform;
		dialogue.textBottomRight = make("textBottomRight", 0, 0).transform;
		dialogue.textTopLeft.parent = dialogue.textBottomRight.parent = dialogue.transform;
		dialogue.textTopLeft.localPosition = new Vector3(-6, 1.5f);
		dialogue.textBottomRight.localPosition = new Vector3(6, -1.5f);

		Intro intro = make<Intro>("Intro", 0, 0);
		intro.sign = sign;
		intro.dialogue = dialogue;
		intro.players = players;
		intro.playerPositions = new[] { make("position1", -3, 0).transform, make("position2", 3, 0).transform };

		Background background = make<Background>("Background", 0, 0);
		background.parallaxObjects = new[] { make("Sky", 0, 0, typeof(SpriteRenderer)), make("Clouds", 0, 0, typeof(SpriteRenderer)) };
		background.parallaxFactors = new[] { 0.1f, 0.5f };

		Enemy enemy = make<Enemy>("Enemy", 0, 3, typeof(SpriteRenderer));
		enemy.speed = 2;
		enemy.attackBonus = 3;
		enemy.attackTimer = 5;
		enemy.moveChangeTimer = 2;
	}

	static void end() {
		EndGame endGame = make<EndGame>("EndGame", 0, 0, typeof(ui_buttons));
		endGame.moneyText = make<Text>("moneyText", 0, 0);
		EndGameCharacter[] characters = new EndGameCharacter[4];
		string[] names = { "panda", "friend", "gramps", "player" };
		for (int i = 0; i < 4; i++) {
			characters[i] = make<EndGameCharacter>(names[i], i * 3 - 4.5f, 3, typeof(Animator));
			characters[i].triggerNum = i + 1;
		}
		endGame.panda = characters[0];
		endGame.friend = characters[1];
		endGame.gramps = characters[2];
		endGame.player = characters[3];
	}
}

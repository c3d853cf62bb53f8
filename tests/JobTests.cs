/*
 * Drives the game's scenes frame by frame through test helpers and checks behaviour against
 * recorded engine state: played sounds, GUI labels, animator values and the loaded level. Each
 * test loads a level with Game.level, advances frames with Scenes.run while optionally holding
 * keys, and then reads the result. The assertions show level 0 as the title, 1 as the credits, 2
 * as the fall and 3 as the end screen. Tests that move or grab call p.enable() first, and fall
 * tests call Game.choose() before running frames.
 */
using UnityEngine;
using Xunit;

public class JobTests {

	[Fact]
	public void title_buttons_load_their_levels_and_the_title_plays_its_music() {
		// The title plays its music on load, and each button press is followed by one frame before
		// the loaded level is checked.
		Game.level(0);
		Assert.Contains("BGM01 Showtime Part 2", AudioSource.played);
		Game.one<ui_buttons>().Credits();
		Scenes.run(1);
		Assert.Equal(1, Application.loadedLevel);
		Game.one<ui_buttons>().GoBack();
		Scenes.run(1);
		Assert.Equal(0, Application.loadedLevel);
		Game.one<ui_buttons>().Play();
		Scenes.run(1);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void the_player_under_the_mouse_is_lit_named_and_picked_by_a_click() {
		Game.level(2);
		Player ann = Game.player(), bob = Game.player("player2");
		// Puts the mouse over ann in screen space, so after one frame the hovered player is at
		// full alpha, the other at half, and ann's name is drawn as a label.
		Input.mousePosition = Camera.main.WorldToScreenPoint(ann.transform.position);
		Scenes.run(1);
		Assert.Equal(1, ann.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0.5f, bob.GetComponent<SpriteRenderer>().color.a);
		Assert.Contains("Ann", GUI.labels);

		// Clicking on the hovered player starts the game: the manager's startGame and the sign's
		// exit triggers are set while gameOver stays false.
		Scenes.run(1, KeyCode.Mouse0);
		GameManager gm = Game.one<GameManager>();
		Assert.False(gm.gameOver);
		Assert.Equal(true, gm.animator.values["startGame"]);
		Assert.Equal(true, GameObject.Find("Sign").GetComponent<Animator>().values["exit"]);

		// After 120 frames the intro is gone and the unchosen player has lost its Player
		// component, while D still moves the chosen one right.
		Scenes.run(120);
		Assert.Null(GameObject.Find("Intro"));
		Assert.Null(bob.gameObject.GetComponent<Player>());
		float x = ann.transform.position.x;
		Scenes.run(3, KeyCode.D);
		Assert.True(ann.transform.position.x > x);
	}

	[Fact]
	public void the_host_says_the_first_line_slides_up_and_space_advances_to_the_last() {
		Game.level(2);
		IntroDialogue host = Game.one<IntroDialogue>();
		// At load only the first line is labelled, and 60 frames later the host sits at y -3 to
		// one decimal.
		Assert.Equal(new[] { host.dialogueList[0] }, GUI.labels);
		Scenes.run(60);
		Assert.Equal(-3, host.transform.position.y, 1);
		Scenes.run(1, KeyCode.Space);
		Assert.Equal(new[] { host.dialogueList[1] }, GUI.labels);
		// The loop presses space once per line, which is more presses than lines remain, so the
		// extra presses check that the last line stays shown and the dialogue reports finished.
		for (int i = 0; i < host.dialogueList.Length; i++)
			Scenes.run(1, KeyCode.Space);
		Assert.Equal(new[] { host.dialogueList[host.dialogueList.Length - 1] }, GUI.labels);
		Assert.True(host.isFinished());
	}

	[Fact]
	public void a_player_is_clamped_reverses_quicker_slows_along_its_heading_and_stays_in_view() {
		Game.level(2);
		Player p = Game.player();
		p.enable();
		// Keys read in a frame's Update move the player from the next frame's FixedUpdate on.
		Vector3 lastStep(int frames, params KeyCode[] keys) {
			// Only the final frame's displacement is returned, so the earlier frames build up
			// speed and the result is the velocity of one step.
			Scenes.run(frames - 1, keys);
			Vector3 before = p.transform.position;
			Scenes.run(1, keys);
			return p.transform.position - before;
		}
		// Acceleration 0.05 a step reaches the 0.3 clamp on each axis.
		Assert.Equal(0.3f, lastStep(8, KeyCode.D, KeyCode.W).x, 3);
		// No key: speed 0.424 drops by 0.02 along the heading, so x is 0.404 / sqrt 2.
		Assert.Equal(0.2859f, lastStep(2).x, 3);
		// One more coasting step to 0.2717, then left takes acceleration and deceleration off.
		Assert.Equal(0.2017f, lastStep(2, KeyCode.A).x, 3);
		// Held right, it stops at the view's edge: 5 × 16/9 less half its width.
		lastStep(100, KeyCode.D);
		// Worked: 5 × 16/9 is 8.889, and taking off a half width of 0.5 gives 8.389.
		Assert.Equal(8.389f, p.transform.position.x, 3);
	}

	[Fact]
	public void a_touched_grabbable_is_held_until_released_money_pays_and_a_full_player_takes_no_more() {
		Game.level(2);
		GameManager gm = Game.one<GameManager>();
		Player p = Game.player();
		p.enable();
		// Speed is set to 10 so the grab shows as exactly 10 minus the item's speedAlter, and the
		// release brings it back to 10.
		gm.speed = 10;
		Grabbable item = Game.spawn<Grabbable>("grabbable", p.transform.position);
		Scenes.run(1);
		Assert.Equal(1, p.getGrabbableCount());
		// A grabbed item's collider is switched off, and after 30 frames the item sits on the
		// player's first contact point.
		Assert.False(item.GetComponent<Collider2D>().enabled);
		Assert.Equal(10 - item.speedAlter, gm.speed);
		Scenes.run(30);
		Assert.Equal(0, Vector3.Distance(item.transform.position, p.grabbableContacts[0].position), 2);
		Scenes.run(2, p.releaseNormalKey);
		Assert.Equal(0, p.getGrabbableCount());
		Assert.Equal(10, gm.speed, 3);
		// A release pressed in a frame that a second frame follows before the physics step.
		Game.spawn<Grabbable>("grabbable", p.transform.position);
		Scenes.run(1);
		// Two Updates run before one FixedUpdate, and the second has no key held, so the release
		// must still take effect after the key is gone.
		Input.Hold(p.releaseNormalKey);
		p.Update();
		Input.Hold();
		p.Update();
		p.FixedUpdate();
		Assert.Equal(0, p.getGrabbableCount());

		// Touching money sets the cash text to $100 and destroys the money object.
		Game.spawn<Money>("money", p.transform.position);
		Scenes.run(1);
		Assert.Equal("$100", gm.cashText.text);
		Assert.Empty(Object.FindObjectsOfType<Money>());

		// Spawns maxGrabbables plus one items at once, and the count stops at maxGrabbables, so
		// the extra item is refused.
		for (int i = 0; i <= p.maxGrabbables; i++)
			Game.spawn<Grabbable>("grabbable", p.transform.position);
		Scenes.run(1);
		Assert.Equal(p.maxGrabbables, p.getGrabbableCount());
	}

	[Fact]
	public void the_fall_announces_companions_warns_of_danger_and_lands_on_the_end_screen() {
		Game.level(2);
		GameManager gm = Game.one<GameManager>();
		Game.choose();
		float altitude = gm.altitude;
		Scenes.run(1);
		// Altitude drops by speed times the frame time, and the slider shows altitude divided by
		// 400.
		Assert.Equal(altitude - gm.speed * Time.deltaTime, gm.altitude, 3);
		Assert.Equal(gm.altitude / 400, gm.altitudeSlider.value, 3);

		// At altitude 299 a Girl_friend clone appears and the host text announces her.
		gm.altitude = 299;
		Scenes.run(1);
		Assert.NotNull(GameObject.Find("Girl_friend(Clone)"));
		Assert.StartsWith("It's Carmen", gm.hostText.text);

		// Speed 13 turns on the danger image and adds three danger loops over the music, and speed
		// 5 clears both.
		gm.speed = 13;
		Scenes.run(1);
		Assert.True(gm.dangerImage.enabled);
		Assert.Equal(new[] { "BGM03 Low Skies", "SFX DANGER_DANGER", "SFX DANGER_CAREFUL", "SFX DANGER_WATCH OUT" }, Game.playing());
		gm.speed = 5;
		Scenes.run(1);
		Assert.False(gm.dangerImage.enabled);
		Assert.Equal(new[] { "BGM03 Low Skies" }, Game.playing());

		// Landing at speed 13 loads level 3, recording a lost run with the friend saved and the
		// panda not.
		gm.speed = 13;
		gm.altitude = 0.1f;
		Scenes.run(1);
		Assert.Equal(3, Application.loadedLevel);
		PlayStats stats = Game.one<PlayStats>();
		Assert.False(stats.survived);
		Assert.True(stats.savedFriend);
		Assert.False(stats.savedPanda);

		// The stats reference from the first run is checked again, so the second landing writes
		// into that same instance, and speed 12 counts as survived where 13 did not.
		Game.level(2);
		Game.choose();
		gm = Game.one<GameManager>();
		gm.speed = 12;
		gm.altitude = 0.1f;
		Scenes.run(1);
		Assert.True(stats.survived);

		Game.level(2);
		// Escape quits the game.
		Scenes.run(1, KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void a_held_bird_turns_angry_then_knocks_items_off_and_costs_five() {
		Game.level(2);
		GameManager gm = Game.one<GameManager>();
		Player p = Game.player();
		p.enable();
		Game.spawn<Grabbable>("grabbable", p.transform.position);
		Bird bird = Game.spawn<Bird>("bird", p.transform.position);
		Scenes.run(1);
		Assert.Equal(2, p.getGrabbableCount());
		// With the timer at 3.05, five frames later the held bird is angry, its animator state is
		// 3 and its colour has lost some green.
		bird.timer = 3.05f;
		Scenes.run(5);
		Assert.True(bird.angryBird);
		Assert.Equal(3, bird.animator.values["birdState"]);
		Assert.True(bird.renderer.material.color.g < 1);
		// A nearly spent timer makes the angry bird knock at least one item off and takes 5 from
		// the money.
		bird.timer = 0.01f;
		Scenes.run(1);
		Assert.True(p.getGrabbableCount() < 2);
		Assert.Equal(-5, gm.money);
	}

	[Fact]
	public void a_companion_rises_at_speed_one_and_is_removed_once_grabbed() {
		Game.level(2);
		Player p = Game.player();
		p.enable();
		SpecialGrabbable friend = Game.spawn<SpecialGrabbable>("special", new Vector3(5, -4));
		// The companion rises one unit, from y -4 to -3, over 50 frames.
		Scenes.run(50);
		Assert.Equal(-3, friend.transform.position.y, 3);
		// Moving it onto the player grabs it, and it is removed on the next frame.
		friend.transform.position = p.transform.position;
		Scenes.run(1);
		Assert.Null(GameObject.Find("Girl_friend(Clone)"));
	}

	[Fact]
	public void the_enemy_wanders_attacks_the_players_spot_and_leaves() {
		Game.level(2);
		GameManager gm = Game.one<GameManager>();
		Enemy enemy = Game.one<Enemy>();
		Vector3 start = enemy.transform.position;
		Scenes.run(1);
		// While wandering, the enemy covers exactly speed times the frame time in one frame.
		Assert.Equal(enemy.speed * Time.deltaTime, Vector3.Distance(start, enemy.transform.position), 3);

		// At fall speed 0 the attack spot is the player's own.
		gm.speed = 0;
		start = enemy.transform.position = new Vector3(5, 3);
		// A nearly expired attackTimer makes the next frame an attack step, longer by attackBonus
		// and aimed at the player, which the test checks by comparing slopes.
		enemy.attackTimer = 0.01f;
		Scenes.run(1);
		Vector3 step = enemy.transform.position - start, toPlayer = Game.player().transform.position - start;
		Assert.Equal((enemy.speed + enemy.attackBonus) * Time.deltaTime, Vector3.Distance(step, new Vector3()), 3);
		Assert.Equal(toPlayer.y / toPlayer.x, step.y / step.x, 3);

		// Once existenceTimer runs out, the enemy's step is vertical, since its y part equals the
		// whole length, and the enemy is gone one frame after being placed at y 26.
		enemy.existenceTimer = 0.01f;
		start = enemy.transform.position;
		Scenes.run(1);
		step = enemy.transform.position - start;
		Assert.Equal(1, step.y / Vector3.Distance(step, new Vector3()), 2);
		enemy.transform.position = new Vector3(0, 26);
		Scenes.run(1);
		Assert.Empty(Object.FindObjectsOfType<Enemy>());
	}

	[Fact]
	public void background_layers_shift_against_the_altitude_change_by_their_factors() {
		Game.level(2);
		Background background = Game.one<Background>();
		// Lowering altitude by 10 leaves each layer at a y of 10 times its own factor.
		Game.one<GameManager>().altitude -= 10;
		Scenes.run(1);
		Assert.Equal(10 * background.parallaxFactors[0], background.parallaxObjects[0].transform.position.y, 3);
		Assert.Equal(10 * background.parallaxFactors[1], background.parallaxObjects[1].transform.position.y, 3);
	}

	[Fact]
	public void the_camera_shakes_by_the_fall_speed_and_is_back_every_other_step() {
		Game.level(2);
		Vector3 origin = new Vector3(0, 0, -10);
		// The first frame leaves the camera at the origin, and the second displaces it by more
		// than zero and at most 6 × 0.01 × 1.5 = 0.09.
		Scenes.run(1);
		Assert.Equal(origin, Camera.main.transform.position);
		Scenes.run(1);
		Assert.InRange(Vector3.Distance(origin, Camera.main.transform.position), 0.0001f, 6 * 0.01f * 1.5f);
	}

	[Fact]
	public void the_end_screen_shows_the_kept_stats_and_each_character_fires_its_trigger() {
		Game.level(2);
		GameManager gm = Game.one<GameManager>();
		gm.money = 300;
		gm.speed = 5;
		// After ending with 300 money at speed 5, two frames later the end screen uses the
		// manager's own PlayStats, showing $300 with the player surviving and the panda not.
		gm.endGame();
		Scenes.run(2);
		Assert.Same(gm.playStats, Game.one<PlayStats>());
		EndGame end = Game.one<EndGame>();
		Assert.Equal("$300", end.moneyText.text);
		Assert.True(end.player.survives);
		Assert.False(end.panda.survives);
		// After 60 more frames, each character has fired its trigger: s4 for the surviving player
		// and d1 for the panda.
		Scenes.run(60);
		Assert.Equal(true, end.player.GetComponent<Animator>().values["s4"]);
		Assert.Equal(true, end.panda.GetComponent<Animator>().values["d1"]);
	}

	[Fact]
	public void sounds_play_once_and_loop_until_stopped_by_name() {
		Game.level(0);
		SoundManager sounds = Game.one<SoundManager>();
		// A looped sound is still playing after a frame, while the one-shot appears only in the
		// played record.
		sounds.loopSound("BGM02 High Skies");
		sounds.playSound("SFX MONEY", 0.2f);
		Scenes.run(1);
		Assert.Equal(new[] { "BGM02 High Skies" }, Game.playing());
		Assert.Contains("SFX MONEY", AudioSource.played);
		// A danger loop that was never started is stopped first, then the music loop by name,
		// after which nothing is playing.
		sounds.stopLoop("SFX DANGER_DANGER");
		sounds.stopLoop("BGM02 High Skies");
		Scenes.run(1);
		Assert.Empty(Game.playing());
	}
}

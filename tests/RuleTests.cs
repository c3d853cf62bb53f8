/*
 * Tests two player rules in level 2: random removal of held items that skips an excluded type, and
 * how releasing an item changes game speed depending on its remaining timer.
 */
using UnityEngine;
using Xunit;

public class RuleTests {

	[Fact]
	public void removing_random_items_skips_the_excluded_type_and_stops_when_only_it_is_left() {
		Game.level(2);
		Player p = Game.player();
		p.enable();
		Game.spawn<Bird>("bird", p.transform.position);
		Game.spawn<Grabbable>("grabbable", p.transform.position);
		// After this run both spawned items must be held, since removing one still leaves a count
		// of one.
		Scenes.run(1);
		Assert.Equal(1, p.removeRandomGrabbables(2, true, typeof(Bird)));
		Assert.IsType<Bird>(p.getGrabbable(0));
		Assert.Equal(0, p.removeRandomGrabbables(1, true, typeof(Bird)));
		Assert.Equal(1, p.getGrabbableCount());
	}

	[Fact]
	public void a_release_gives_back_the_share_of_hold_time_left_and_all_once_it_ran_out() {
		Game.level(2);
		GameManager gm = Game.one<GameManager>();
		Player p = Game.player();
		p.enable();
		gm.speed = 10;
		Grabbable early = Game.spawn<Grabbable>("grabbable", p.transform.position);
		Grabbable late = Game.spawn<Grabbable>("grabbable", p.transform.position);
		Scenes.run(1);
		Assert.Equal(2, gm.speed);
		// With half its timer left, releasing early raises speed from 2 to 4. Once late's timer is
		// zero, releasing it raises speed from 4 to 8.
		early.timer /= 2;
		p.removeGrabbable(early, true);
		Assert.Equal(4, gm.speed, 3);
		late.timer = 0;
		p.removeGrabbable(late, true);
		Assert.Equal(8, gm.speed, 3);
	}
}

using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Drives the example's scenes as the example's host does.
static class Game {
	static Game() {
		Scenes.register();
	}

	/// Loads the level and runs its first frame, with a fixed seed and no input.
	public static void level(int index) {
		Random.InitState(7);
		Engine.quit = false;
		Input.mousePosition = new Vector3(0, 0);
		AudioSource.played.Clear();
		Engine.Load(index);
		Scenes.run(1);
	}

	public static T one<T>() {
		return Object.FindObjectsOfType<T>().Single();
	}

	public static Player player(string name = "playerplaceholder") {
		return GameObject.Find(name).GetComponent<Player>();
	}

	/// Clicks the first player and runs the intro's zoom to its end.
	public static Player choose() {
		Player p = player();
		Input.mousePosition = Camera.main.WorldToScreenPoint(p.transform.position);
		Scenes.run(1, KeyCode.Mouse0);
		Scenes.run(120);
		return p;
	}

	/// Spawns through GameManager and puts the new item at a place.
	public static T spawn<T>(string type, Vector3 at) where T : Collectible {
		one<GameManager>().createCollectible(type);
		T item = Object.FindObjectsOfType<T>().Last();
		item.transform.position = at;
		return item;
	}

	public static string[] playing() {
		return Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name).ToArray();
	}
}

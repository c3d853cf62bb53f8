// Runs the game in the engine stand-in: loads the title, then reads commands a line at a time and
// prints what the current scene shows after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main() {
		Scenes.register();
		Engine.Load(0);
		Scenes.run(1);
		Console.WriteLine("commands: N [KEY ...] | mouse X Y | click Play|Credits|GoBack\n" + status());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string error = command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			Console.WriteLine(error ?? status());
		}
		if (Engine.quit)
			Console.WriteLine("quit");
	}

	/// Carries out one command; returns an error, or null.
	static string command(string[] words) {
		if (words.Length == 3 && words[0] == "mouse" && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y)) {
			Input.mousePosition = new Vector3(x, y);
			return null;
		}
		if (words.Length == 2 && words[0] == "click") {
			ui_buttons buttons = UnityEngine.Object.FindObjectsOfType<ui_buttons>().FirstOrDefault();
			if (buttons == null || !new[] { "Play", "Credits", "GoBack" }.Contains(words[1]))
				return "error: no button " + words[1] + " here";
			typeof(ui_buttons).GetMethod(words[1]).Invoke(buttons, null);
			// One frame loads the level, the next starts it.
			Scenes.run(2);
			return null;
		}
		KeyCode[] keys = new KeyCode[words.Length > 0 ? words.Length - 1 : 0];
		if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 0
			|| words.Skip(1).Select((w, i) => char.IsLetter(w[0]) && Enum.TryParse(w, true, out keys[i])).Contains(false))
			return "error: expected N [KEY ...], mouse X Y or click NAME";
		Scenes.run(frames, keys);
		return null;
	}

	static string status() {
		var s = new System.Text.StringBuilder($"level {Application.loadedLevel} frame {Time.frameCount}\n");
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			s.Append($"  text {t.gameObject.name}: {t.text}\n");
		foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
			s.Append($"  slider {slider.gameObject.name}: {slider.value:0.000}\n");
		foreach (Animator a in UnityEngine.Object.FindObjectsOfType<Animator>().Where(a => a.values.Count > 0))
			s.Append($"  animator {a.gameObject.name}: {string.Join(", ", a.values.Select(v => v.Key + "=" + v.Value))}\n");
		foreach (string label in GUI.labels)
			s.Append($"  label: {label}\n");
		var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name);
		s.Append($"  sounds playing: {string.Join(", ", playing)}; played: {string.Join(", ", AudioSource.played)}\n");
		AudioSource.played.Clear();
		foreach (Player p in UnityEngine.Object.FindObjectsOfType<Player>()) {
			bool enabled = (bool) typeof(Player).GetField("isEnabled", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(p);
			s.Append($"  player {p.playerName} at {p.transform.position} {(enabled ? "enabled" : "disabled")}, holds {p.getGrabbableCount()}\n");
		}
		if (Camera.main != null)
			s.Append($"  camera at {Camera.main.transform.position}; background layers at {string.Join(", ", UnityEngine.Object.FindObjectsOfType<Background>().SelectMany(b => b.parallaxObjects).Select(o => o.transform.position))}\n");
		foreach (MonoBehaviour m in UnityEngine.Object.FindObjectsOfType<Collectible>().Cast<MonoBehaviour>().Concat(UnityEngine.Object.FindObjectsOfType<Enemy>()))
			s.Append($"  {m.gameObject.name} at {m.transform.position}\n");
		return s.ToString().TrimEnd();
	}
}

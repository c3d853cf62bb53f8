using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SoundManager : MonoBehaviour {

	// Every clip the game plays, found by its name.
	public AudioClip[] sounds;
	
	AudioSource oneShotSource;
	Dictionary<string, AudioSource> loops = new Dictionary<string, AudioSource>();
	
	AudioClip findSound(string name) {
		foreach (AudioClip clip in sounds) {
			if (clip.name == name)
				return clip;
		}
		return null;
	}
	
	public virtual void playSound(string name) {
		playSound(name, 1);
	}
	
	public virtual void playSound(string name, float volume) {
		if (oneShotSource == null)
			oneShotSource = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		oneShotSource.PlayOneShot(findSound(name), volume);
	}
	
	public virtual void loopSound(string name) {
		loopSound(name, 1);
	}
	
	// Each loop plays on an AudioSource of its own, so several can play at once and each stops by
	// its name.
	public virtual void loopSound(string name, float volume) {
		AudioSource source = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		source.clip = findSound(name);
		source.loop = true;
		source.volume = volume;
		source.Play();
		loops[name] = source;
	}
	
	// A name that is not looping is left alone.
	public virtual void stopLoop(string name) {
		if (loops.ContainsKey(name)) {
			loops[name].Stop();
			Destroy(loops[name]);
			loops.Remove(name);
		}
	}
}

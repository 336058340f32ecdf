/*
 * Plays one AudioSource of this object at a time, indexed in component order, and reports which
 * one is playing.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	private AudioSource[] gameMusic;
	
	void Awake () {
		gameMusic = this.gameObject.GetComponents<AudioSource>();
	}
	
	void stopAllMusic () {
		foreach(AudioSource track in gameMusic){
			track.Stop();
			track.time = 0;
		}
	}
	
	public void playTrack (int trackIndex, bool loop) {
		// Every track is stopped and rewound first, so the chosen one starts from the beginning
		// and plays alone.
		stopAllMusic();
		gameMusic[trackIndex].loop = loop;
		gameMusic[trackIndex].Play();
		gameMusic[trackIndex].pitch = 1;
	}
	
	/// <summary>
	/// Returns the first playing source in component order, or null with a warning when nothing is
	/// playing.
	/// </summary>
	public AudioSource getCurrentPlayingTrack () {
		foreach(AudioSource track in gameMusic){
			if(track.isPlaying){
				return track;
			}
		}
		Debug.LogWarning("failed to recognise any audio playing");
		return null;
	}
}

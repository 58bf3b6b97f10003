/*
 * Holds an audio clip and the volume to play it at, both set once in the constructor.
 */
using UnityEngine;

namespace scene{
public class AudioData {

	private AudioClip clip;
	private float volume;


	public AudioData(AudioClip clip, float volume) {
		this.clip = clip;
		this.volume = volume;
	}

	public AudioClip getClip(){
		return this.clip;
	}
	public float getVolume(){
		return this.volume;
	}
}

}

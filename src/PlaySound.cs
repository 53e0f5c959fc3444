using UnityEngine;

/// <summary>
/// Plays and stops its object's AudioSource.
/// </summary>
public class PlaySound : MonoBehaviour {
	public void Play(){
		GetComponent<AudioSource>().Play();
	}
	public void Stop(){
		GetComponent<AudioSource>().Stop();
	}
}

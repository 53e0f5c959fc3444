using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy's health. A hit flashes the mrList meshes; a hit that leaves no health calls OnDie,
/// leaves ArtOfDie where the NPC stood and destroys it.
/// </summary>
public class NPCControl : MonoBehaviour {
	public float Health = 100;
	public bool isBoss;
	public System.Action<GameObject> OnDie;
	public List<MeshRenderer> mrList = new List<MeshRenderer>();
	// No flash starts while the mesh list is being swapped.
	public bool isChangeMat;
	public bool isSplash;
	public Collision LastHit;
	public GameObject ArtOfDie;
	public float SplashTime = 0.1f;
	void OnCollisionEnter(Collision collision){
		LastHit = collision;
	}
	/// <summary>
	/// OnDie is called on every hit that leaves Health at or below zero, so it can come more than
	/// once.
	/// </summary>
	public void DoDamage(DmgPar dmg){
		Health -= dmg.Damage;
		if(!isChangeMat && !isSplash){
			StartCoroutine(Splash());
		}
		if(Health <= 0){
			if(OnDie != null){
				OnDie(gameObject);
			}
			if(ArtOfDie){
				Instantiate(ArtOfDie, transform.position, transform.rotation);
			}
			Destroy(gameObject);
		}
	}
	IEnumerator Splash(){
		isSplash = true;
		foreach(var mr in mrList){
			mr.enabled = false;
		}
		yield return new WaitForSeconds(SplashTime);
		foreach(var mr in mrList){
			mr.enabled = true;
		}
		isSplash = false;
	}
}

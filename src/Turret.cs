using System.Collections;
using UnityEngine;

/// <summary>
/// Fires its Bullet every Delay seconds while its object is active and it is enabled.
/// TimeForShooting is how long a boss keeps it on.
/// </summary>
public class Turret : MonoBehaviour {
	public GameObject Bullet;
	public float Delay = 1;
	public PlaySound BurstSound;
	public float TimeForShooting = 3;
	public float AnimTime = 0.5f;
	private float _reload;
	private bool _isStoped;
	public void OnEnable(){
		_isStoped = false;
	}
	/// <summary>
	/// Public so that a boss can re-arm it: the reload starts again.
	/// </summary>
	public void Start(){
		_reload = 0;
	}
	void Update(){
		if(_isStoped){
			return;
		}
		_reload += Time.deltaTime;
		if(_reload >= Delay){
			_reload = 0;
			if(BurstSound){
				BurstSound.Play();
			}
			Instantiate(Bullet, transform.position, transform.rotation);
		}
	}
	/// <summary>
	/// Stops firing until the turret is enabled again; with hide it waits its hide animation out.
	/// </summary>
	public IEnumerator DeActivate(bool hide){
		_isStoped = true;
		if(hide){
			yield return new WaitForSeconds(AnimTime);
		}
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// While active it throws its coins out of Source one after another, then removes its own object.
/// </summary>
public class FontainOfCoins : MonoBehaviour {
	public static bool isWork;
	public Transform Source;
	public GameObject Coin;
	public int Count = 10;
	public float Delay = 0.1f;
	void Start(){
		StartCoroutine(Throw());
	}
	IEnumerator Throw(){
		for(int i = 0; i < Count; i++){
			Instantiate(Coin, Source.position, Source.rotation);
			yield return new WaitForSeconds(Delay);
		}
		Destroy(gameObject);
	}
}

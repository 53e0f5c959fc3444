using System.Collections;
using UnityEngine;

/// <summary>
/// Waits its seconds of unscaled time, so it ends while the game is stopped.
/// </summary>
public class WaitForUnscaledSeconds : IEnumerator {
	private float _end;
	public WaitForUnscaledSeconds(float seconds){
		_end = Time.unscaledTime + seconds;
	}
	public object Current {
		get { return null; }
	}
	public bool MoveNext(){
		return Time.unscaledTime < _end;
	}
	public void Reset(){
	}
}

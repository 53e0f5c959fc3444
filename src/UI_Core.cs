using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A core slot: the points of each core it holds.
/// </summary>
public class UI_Core : MonoBehaviour {
	public List<int> core = new List<int>();
}

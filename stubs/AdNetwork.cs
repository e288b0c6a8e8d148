// A plain stand-in for the ad networks, services that can't be reached here: showing an ad logs
// it and keeps its network and kind.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ads shown, in order, as "network kind".
/// </summary>
public static class AdNetwork
{
	public static List<string> shown = new List<string> ();

	public static void Show (string network, string kind)
	{
		Debug.Log ("Ad shown: " + network + " " + kind);
		shown.Add (network + " " + kind);
	}
}

using UnityEngine;

/// <summary>
/// A bullet fired by an enemy at its player target.
/// </summary>
public class Projectile : MonoBehaviour {

	public GameObject playerTarget;
	public float damage;
	public float destructionTime;

}

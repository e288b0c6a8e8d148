using UnityEngine;

/// <summary>
/// An enemy's health; the brains read Isdead to make the enemy die.
/// </summary>
public class EnemyHealth : MonoBehaviour {

	public bool Isdead;

}

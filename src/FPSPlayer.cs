using UnityEngine;

/// <summary>
/// The player; EnemyBrain reads Playerisdead from its Target to stand down.
/// </summary>
public class FPSPlayer : MonoBehaviour {

	public bool Playerisdead;

}

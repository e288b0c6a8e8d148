using UnityEngine;

/// <summary>
/// Held by the object tagged "GameManager": the player's position index, which EnemyBrain's aim
/// follows.
/// </summary>
public class playerPositionHoldar : MonoBehaviour {

	public int PlayerPosIndex;

}

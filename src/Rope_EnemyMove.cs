using UnityEngine;

/// <summary>
/// An enemy's rope movement; the brains disable it when the enemy dies.
/// </summary>
public class Rope_EnemyMove : MonoBehaviour {

}

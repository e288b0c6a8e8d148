// Does the host's part: builds in code the scene that Unity would load, runs it
// frame by frame and prints what the scripts did.
using System;
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The object tagged "GameManager" with the player's position index, and the player.
	/// </summary>
	public static GameObject Player (int positionIndex, Vector3 position)
	{
		GameObject manager = new GameObject ();
		manager.tag = "GameManager";
		manager.AddComponent<playerPositionHoldar> ().PlayerPosIndex = positionIndex;
		GameObject player = new GameObject ();
		player.transform.position = position;
		// Main later finds this component with GetComponent to set Playerisdead.
		player.AddComponent<FPSPlayer> ();
		return player;
	}

	/// <summary>
	/// An enemy with brain T that walks the waypoints, its muzzle 1.5 above the last one and a
	/// bare bullet prefab.
	/// </summary>
	public static T Enemy<T> (GameObject player, int shootPoint, int hidePoint, params Vector3[] waypoints) where T : MonoBehaviour, new ()
	{
		GameObject enemy = new GameObject ();
		// Every new GameObject puts itself into Engine.scene in its constructor, so the enemy, its
		// muzzle and its prefab are all live scene objects from here on.
		enemy.AddComponent<splineMove> ().points = waypoints;
		enemy.AddComponent<MoveAnimator> ();
		// Only Shoot gets a clip length; GetCurrentAnimatorStateInfo reports 0 for any state
		// missing from clipLengths.
		enemy.AddComponent<Animator> ().clipLengths["Shoot"] = 1f;
		enemy.AddComponent<EnemyHealth> ();
		enemy.AddComponent<Rope_EnemyMove> ();
		Rigidbody body = enemy.AddComponent<Rigidbody> ();
		// Main's last printout reads both flags after Isdead is set, to show whether they moved
		// from these starting values.
		body.useGravity = false;
		body.isKinematic = true;
		GameObject muzzle = new GameObject ();
		// The muzzle is its own object with no parent, placed 1.5 above the final waypoint:
		// waypoints ending at (-5, 0, 5) put it at (-5, 1.5, 5), and it does not follow the enemy.
		muzzle.transform.position = waypoints[waypoints.Length - 1] + new Vector3 (0, 1.5f, 0);
		// AddComponent wakes the brain at once, so its Awake sees the five components added above
		// but none of the fields set below; those are in place by its Start, which first runs on
		// Engine.Frame.
		T brain = enemy.AddComponent<T> ();
		// Set as the scene's inspector would; both brains have these fields.
		dynamic fields = brain;
		// The dynamic binding is resolved at run time, so a T lacking any of these members throws
		// here rather than failing to compile.
		fields.ShootPoint = shootPoint;
		fields.HidePoint = hidePoint;
		fields.Player = player;
		fields.Target = player;
		// This bare prefab sits in the scene but holds no Projectile, so it never adds to Frame's
		// bullet count.
		fields.BulletPrfabe = new GameObject ();
		fields.BulletInstantePoint = muzzle;
		return brain;
	}

	/// <summary>
	/// Order here fixes each enemy's number in Name.
	/// </summary>
	static MonoBehaviour[] enemies;
	/// <summary>
	/// The last state line printed for each enemy, so Frame prints only changes.
	/// </summary>
	static Dictionary<MonoBehaviour, string> states = new Dictionary<MonoBehaviour, string> ();
	/// <summary>
	/// How many Projectiles have been printed so far; also the index of the first unprinted one in
	/// Frame.
	/// </summary>
	static int bullets;

	static void Main ()
	{
		GameObject player = Player (1, new Vector3 (0, 0, 30));
		// Two of each brain: the first pair has ShootPoint 1 and HidePoint 0, the second pair the
		// reverse, printed as enemies 1 to 4.
		enemies = new MonoBehaviour[]
		{
			Enemy<EnemyBrain> (player, 1, 0, new Vector3 (-10, 0, 0), new Vector3 (-5, 0, 5)),
			Enemy<EnemyBrain_new> (player, 1, 0, new Vector3 (10, 0, 0), new Vector3 (5, 0, 5)),
			Enemy<EnemyBrain> (player, 0, 1, new Vector3 (-10, 0, 10), new Vector3 (-12, 0, 12)),
			Enemy<EnemyBrain_new> (player, 0, 1, new Vector3 (10, 0, 10), new Vector3 (12, 0, 12)),
		};
		GameObject ads = new GameObject ();
		// AdsScript is added first, so AdsScriptIns is already set when AddTest is woken.
		ads.AddComponent<AdsScript> ();
		AddTest buttons = ads.AddComponent<AddTest> ();

		// Runs 0.1 s frames until Frame has printed six Projectiles.
		while (bullets < 6)
			Frame ();
		Console.WriteLine ("-- game paused (timeScale 0) for 3 s");
		// With timeScale 0, Engine.Frame gives scripts a deltaTime of 0 while realtimeSinceStartup
		// still advances, so the printed time keeps moving.
		Time.timeScale = 0;
		Frames (3);
		Console.WriteLine ("-- game resumed; bullets so far: " + bullets);
		Time.timeScale = 1;
		Frames (1);
		Console.WriteLine ("-- the player dies");
		player.GetComponent<FPSPlayer> ().Playerisdead = true;
		Frames (3);
		Console.WriteLine ("-- each enemy's EnemyHealth.Isdead is set");
		foreach (MonoBehaviour enemy in enemies)
			enemy.GetComponent<EnemyHealth> ().Isdead = true;
		// One frame lets the scripts' Update see Isdead before the flags are printed.
		Frame ();
		foreach (MonoBehaviour enemy in enemies)
		{
			Rigidbody body = enemy.GetComponent<Rigidbody> ();
			Console.WriteLine (Name (enemy) + " dead: path paused " + enemy.GetComponent<splineMove> ().paused + ", Rope_EnemyMove enabled " + enemy.GetComponent<Rope_EnemyMove> ().enabled + ", useGravity " + body.useGravity + ", isKinematic " + body.isKinematic);
		}
		Frames (3);
		Console.WriteLine ("-- 3 s later; bullets so far: " + bullets);

		Console.WriteLine ("-- the six ad test buttons");
		buttons.ShowBanner ();
		buttons.ShowInterstitial ();
		buttons.UnityAdd ();
		buttons.Chartboost ();
		buttons.showStartApp ();
		buttons.ShowRewardedVedio ();
	}

	static void Frames (float seconds)
	{
		// Gives seconds × 10 frames: 3 runs 30 frames, 1 runs 10.
		for (int i = 0; i < seconds * 10; i++)
			Frame ();
	}

	/// <summary>
	/// Runs a frame of 0.1 s and prints each enemy's state that changed and each new bullet.
	/// </summary>
	static void Frame ()
	{
		Engine.Frame (0.1f);
		string time = Time.realtimeSinceStartup.ToString ("F1") + " s ";
		foreach (MonoBehaviour enemy in enemies)
		{
			dynamic brain = enemy;
			Animator animator = enemy.GetComponent<Animator> ();
			// GetBool filters the four names down to those set true, giving for example "Fire
			// False, Idle False, run True; Animator: Run".
			string state = "Fire " + brain.Fire + ", Idle " + brain.Idle + ", run " + brain.run + "; Animator:" + string.Concat (new[] { "Run", "Sit", "Shoot", "Isdead" }.Where (animator.GetBool).Select (b => " " + b));
			if (!states.ContainsKey (enemy) || states[enemy] != state)
				Console.WriteLine (time + Name (enemy) + ": " + state);
			states[enemy] = state;
		}
		// Components come back in scene order and new objects are appended to the scene, so
		// bullets already printed stay at the front.
		Projectile[] fired = UnityEngine.Object.FindObjectsOfType<Projectile> ();
		// Prints only the Projectiles from index bullets onward, advancing the count past each
		// one.
		for (; bullets < fired.Length; bullets++)
		{
			Vector3 velocity = fired[bullets].GetComponent<Rigidbody> ().velocity;
			// Speed is the velocity's length, taken as its distance from the origin.
			Console.WriteLine (time + "bullet from " + fired[bullets].transform.position + ", velocity " + velocity + ", speed " + Vector3.Distance (velocity, new Vector3 (0, 0, 0)).ToString ("F0"));
		}
	}

	static string Name (MonoBehaviour enemy)
	{
		// Numbers each enemy by its 1-based place in enemies.
		return "enemy " + (Array.IndexOf (enemies, enemy) + 1) + " (" + enemy.GetType ().Name + ")";
	}
}

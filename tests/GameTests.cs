/*
 * Checks the ad buttons and the two enemy brains in scenes built with Program.Player and
 * Program.Enemy, driving Engine.Frame in 0.1 s steps. Each test first clears the static scene and
 * clock through Engine.NewScene. Run advances by a span of time, while RunUntil advances until a
 * condition holds and fails after 200 frames. Bullets counts every Projectile component in the
 * scene, so a prefab that carries one counts as well. The assertions compare the brains' flags,
 * the Animator's bools and the bullets' positions and velocities against numbers traced from the
 * scene's layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

// The engine's scene and clock are static, as Unity's are: one test at a time, each in a new scene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	static readonly Vector3 start = new Vector3 (0, 0, 0);
	static readonly Vector3 stop = new Vector3 (0, 0, 5);
	/// <summary>
	/// Where Program.Enemy places the muzzle for this path: stop raised by 1.5.
	/// </summary>
	static readonly Vector3 muzzle = new Vector3 (0, 1.5f, 5);

	static GameObject Scene (int positionIndex)
	{
		Engine.NewScene ();
		// The player stands 25 units down z from stop.
		return Program.Player (positionIndex, new Vector3 (0, 0, 30));
	}

	static void Run (float seconds)
	{
		// The end is fixed once, and the 0.01 margin absorbs drift from adding 0.1 repeatedly:
		// Run(0.5) runs 5 frames even if the clock reads 0.4999999 after the fifth.
		for (float end = Time.realtimeSinceStartup + seconds; Time.realtimeSinceStartup < end - 0.01f; )
			Engine.Frame (0.1f);
	}

	static void RunUntil (Func<bool> done)
	{
		// The condition is checked before each frame, so a condition already true runs none; 200
		// frames equal 20 s.
		for (int frame = 0; !done (); frame++)
		{
			Assert.True (frame < 200, "nothing happened in 20 s");
			Engine.Frame (0.1f);
		}
	}

	static List<Projectile> Bullets ()
	{
		return UnityEngine.Object.FindObjectsOfType<Projectile> ().ToList ();
	}

	/// <summary>
	/// One enemy of each brain on its ShootPoint, each having fired once.
	/// </summary>
	static MonoBehaviour[] FiringEnemies ()
	{
		GameObject player = Scene (1);
		MonoBehaviour[] enemies = { Program.Enemy<EnemyBrain> (player, 1, 0, start, stop), Program.Enemy<EnemyBrain_new> (player, 1, 0, start, stop) };
		// Only the total count is awaited, not which enemy fired.
		RunUntil (() => Bullets ().Count == 2);
		return enemies;
	}

	static void AssertAlong (Vector3 actual, Vector3 direction, float speed)
	{
		// The direction is normalized and scaled by speed, and each axis must match to 2 decimals:
		// (0, 0, 25) at speed 1 gives (0, 0, 1).
		System.Numerics.Vector3 expected = System.Numerics.Vector3.Normalize (new System.Numerics.Vector3 (direction.x, direction.y, direction.z)) * speed;
		Assert.Equal (expected.X, actual.x, 2);
		Assert.Equal (expected.Y, actual.y, 2);
		Assert.Equal (expected.Z, actual.z, 2);
	}

	[Fact]
	public void Each_ad_test_button_shows_its_own_ad ()
	{
		Engine.NewScene ();
		// shown is static and outlives scenes, so it is cleared first.
		AdNetwork.shown.Clear ();
		GameObject ads = new GameObject ();
		ads.AddComponent<AdsScript> ();
		AddTest buttons = ads.AddComponent<AddTest> ();
		buttons.ShowBanner ();
		buttons.ShowInterstitial ();
		buttons.UnityAdd ();
		buttons.Chartboost ();
		buttons.showStartApp ();
		buttons.ShowRewardedVedio ();
		Assert.Equal (new[] { "default banner", "default interstitial", "Unity Ads video", "Chartboost interstitial", "StartApp ad", "Unity Ads rewarded video" }, AdNetwork.shown);
	}

	[Fact]
	public void Enemies_run_while_they_move ()
	{
		GameObject player = Scene (1);
		EnemyBrain brain = Program.Enemy<EnemyBrain> (player, 1, 0, start, stop);
		EnemyBrain_new brainNew = Program.Enemy<EnemyBrain_new> (player, 1, 0, start, stop);
		// Five frames at splineMove's 5 units a second cover 2.5 of the 5 units to stop, so both
		// enemies are still mid-walk.
		Run (0.5f);
		Assert.True (brain.run && brain._Animator.GetBool ("Run"));
		Assert.True (brainNew.run && brainNew._Animator.GetBool ("Run"));
	}

	[Fact]
	public void EnemyBrain_on_its_ShootPoint_faces_the_player_and_fires_each_Shoot_clip_length ()
	{
		GameObject player = Scene (1);
		EnemyBrain brain = Program.Enemy<EnemyBrain> (player, 1, 0, start, stop);
		// Set before any frame, so the brain's Start already sees the 2 s clip.
		brain.GetComponent<Animator> ().clipLengths["Shoot"] = 2f;
		RunUntil (() => brain.Fire);
		// From stop at (0, 0, 5) to the player at (0, 0, 30), the expected facing is (0, 0, 1).
		AssertAlong (brain.transform.forward, player.transform.position - stop, 1);
		// The first trigger comes from Run, not Shoot: no bullet yet.
		Assert.Empty (Bullets ());

		List<float> times = new List<float> ();
		for (int shot = 1; shot <= 3; shot++)
		{
			RunUntil (() => Bullets ().Count == shot);
			times.Add (Time.realtimeSinceStartup);
		}
		Assert.Equal (2f, brain.ShootInterval);
		// Bullets are noticed only at 0.1 s frame boundaries, so each gap may exceed 2 s by a
		// couple of frames.
		Assert.InRange (times[1] - times[0], 2f, 2.25f);
		Assert.InRange (times[2] - times[1], 2f, 2.25f);

		// RandVal runs 1, 2, 0: right of the player, left of them, then at them.
		float[] sides = { 3, -3, 0 };
		List<Projectile> bullets = Bullets ();
		for (int shot = 0; shot < 3; shot++)
		{
			Rigidbody body = bullets[shot].GetComponent<Rigidbody> ();
			Assert.Equal (muzzle, bullets[shot].transform.position);
			Assert.Same (player, bullets[shot].playerTarget);
			Assert.Equal (0, bullets[shot].damage);
			Assert.Equal (0.5f, bullets[shot].destructionTime);
			Assert.False (body.useGravity);
			// The first shot aims at (3, 0.5, 30) − (0, 1.5, 5) = (3, −1, 25), scaled to length
			// 170.
			AssertAlong (body.velocity, player.transform.position + new Vector3 (sides[shot], 0.5f, 0) - muzzle, 170);
		}
	}

	[Fact]
	public void EnemyBrain_outside_position_index_1_to_10_keeps_the_muzzle_rotation_and_the_prefab_components ()
	{
		GameObject player = Scene (0);
		EnemyBrain brain = Program.Enemy<EnemyBrain> (player, 1, 0, start, stop);
		brain.BulletInstantePoint.transform.rotation = Quaternion.LookRotation (new Vector3 (1, 0, 1));
		brain.BulletPrfabe.AddComponent<Projectile> ();
		// With its own Projectile, the prefab counts in Bullets, so a count of 2 means one fired
		// copy.
		brain.BulletPrfabe.AddComponent<Rigidbody> ().isKinematic = true;
		RunUntil (() => Bullets ().Count == 2);

		// The prefab is excluded to pick the fired copy.
		Projectile bullet = Bullets ().Single (p => p.gameObject != brain.BulletPrfabe);
		Rigidbody body = bullet.GetComponent<Rigidbody> ();
		// Instantiate clones each component with MemberwiseClone, so the copy keeps the prefab's
		// kinematic flag.
		Assert.True (body.isKinematic);
		Assert.False (body.useGravity);
		Assert.Equal (0.5f, bullet.destructionTime);
		// (1, 0, 1) is the direction the muzzle was turned to face.
		AssertAlong (body.velocity, new Vector3 (1, 0, 1), 170);
	}

	[Theory]
	[InlineData (0f, true)]
	[InlineData (1f, false)]
	public void EnemyBrain_new_fires_at_once_then_each_1_5_s_reaimed_only_when_the_heights_differ (float playerHeight, bool reaimed)
	{
		GameObject player = Scene (1);
		player.transform.position = new Vector3 (0, playerHeight, 30);
		EnemyBrain_new brain = Program.Enemy<EnemyBrain_new> (player, 1, 0, start, stop);
		RunUntil (() => brain.Fire);
		Assert.Single (Bullets ());
		float first = Time.realtimeSinceStartup;
		RunUntil (() => Bullets ().Count == 2);
		Assert.InRange (Time.realtimeSinceStartup - first, 1.5f, 1.75f);

		Vector3 velocity = Bullets ()[0].GetComponent<Rigidbody> ().velocity;
		// At height 0 the expected aim is (0, 1, 30) − (0, 1.5, 5) = (0, −0.5, 25); at height 1 it
		// is straight down z.
		AssertAlong (velocity, reaimed ? player.transform.position + new Vector3 (0, 1, 0) - muzzle : new Vector3 (0, 0, 1), 90);
	}

	[Fact]
	public void Enemies_on_their_HidePoint_take_cover ()
	{
		GameObject player = Scene (1);
		EnemyBrain brain = Program.Enemy<EnemyBrain> (player, 0, 1, start, stop);
		EnemyBrain_new brainNew = Program.Enemy<EnemyBrain_new> (player, 0, 1, start, stop);
		// The walk to stop takes about 1 s at 5 units a second, leaving roughly a second on the
		// HidePoint.
		Run (2);
		Assert.True (brain.Idle && brain._Animator.GetBool ("Sit"));
		Assert.True (brainNew.Idle && brainNew._Animator.GetBool ("Sit"));
		Assert.Empty (Bullets ());
	}

	[Fact]
	public void Enemies_die_when_Isdead_is_set_and_fire_no_more ()
	{
		MonoBehaviour[] enemies = FiringEnemies ();
		foreach (MonoBehaviour enemy in enemies)
			enemy.GetComponent<EnemyHealth> ().Isdead = true;
		Run (3);

		// Still only the two bullets fired before death.
		Assert.Equal (2, Bullets ().Count);
		foreach (MonoBehaviour enemy in enemies)
		{
			Assert.True (enemy.GetComponent<Animator> ().GetBool ("Isdead"));
			Assert.True (enemy.GetComponent<splineMove> ().paused);
			Assert.False (enemy.GetComponent<Rope_EnemyMove> ().enabled);
			Assert.True (enemy.GetComponent<Rigidbody> ().useGravity);
			Assert.False (enemy.GetComponent<Rigidbody> ().isKinematic);
		}
	}

	[Fact]
	public void EnemyBrain_stands_down_when_the_player_is_dead ()
	{
		GameObject player = Scene (1);
		EnemyBrain brain = Program.Enemy<EnemyBrain> (player, 1, 0, start, stop);
		// Waits for the first bullet, so the player dies while EnemyBrain is firing.
		RunUntil (() => Bullets ().Count == 1);
		player.GetComponent<FPSPlayer> ().Playerisdead = true;
		Run (3);

		Assert.False (brain.Fire);
		Assert.False (brain._Animator.GetBool ("Shoot"));
		Assert.False (brain._Animator.GetBool ("Run"));
		Assert.Single (Bullets ());
	}

	[Fact]
	public void A_paused_game_changes_no_enemy_and_fires_nothing ()
	{
		MonoBehaviour[] enemies = FiringEnemies ();
		// Reads each brain's flags and Shoot state through dynamic, since the two brains share no
		// base type.
		Func<string> states = () => string.Join (";", enemies.Select (e => { dynamic b = e; return "" + b.Fire + b.Idle + b.run + b.Shoot + b._Animator.GetCurrentAnimatorStateInfo (0).IsName ("Shoot"); }));
		string before = states ();
		// Frames now give a deltaTime of 0; NewScene restores timeScale 1 for the next test.
		Time.timeScale = 0;
		Run (3);

		Assert.Equal (before, states ());
		Assert.Equal (2, Bullets ().Count);
	}
}

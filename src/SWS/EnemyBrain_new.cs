/*
 * Moves one enemy between firing, crouching, running and dying, based on its spline stop,
 * MoveAnimator speed and EnemyHealth, as EnemyBrain does, and fires BulletShoot on a fixed
 * real-time cooldown. Update first sets the Fire, Idle and run flags and then maps them to
 * Animator bools. It then applies the physics fall on every frame the enemy is dead. BulletShoot
 * re-aims only when the player's height differs strongly from the muzzle's.
 */
using UnityEngine;

namespace SWS
{
/// <summary>
/// This script controls the Enemy Movement.
/// Simpler version of EnemyBrain: fixed 1.5 s fire cooldown, no player-death handling and no
/// position-based aim spread.
/// </summary>
public class EnemyBrain_new : MonoBehaviour {

		public splineMove _SplineMove;
		public int HidePoint=0;
		public int ShootPoint=0;
		public string Path1_name;
		public string Path2_name;
		public GameObject Target;


		public bool Fire;
		public Animator _Animator;
		private MoveAnimator _AnimatorMoveScript;
		public GameObject Player;
		public GameObject BulletPrfabe;
		public GameObject BulletInstantePoint;
		public float TimetoshootStart=0 , ShootInterval=0;
		public bool Shoot = true;
		public bool Idle;
		public bool run;
		public bool deadOnce;
		public EnemyHealth _enemyHealthScript;
		public Rope_EnemyMove RopeMove;

		void Start () 
		{	
			// Player is not looked up here, so it must be assigned before Update runs.
			_SplineMove = this.gameObject.GetComponent<splineMove>();
			_AnimatorMoveScript = this.gameObject.GetComponent<MoveAnimator>();
			_Animator = this.gameObject.GetComponent<Animator>();
			_enemyHealthScript = this.gameObject.GetComponent<EnemyHealth>();
			RopeMove = this.gameObject.GetComponent<Rope_EnemyMove>();
		}
		
		// Update is called once per frame
		void Update () 
		{
			// A stopped enemy at a waypoint other than ShootPoint or HidePoint keeps the flags
			// from the previous frame.
			if(_AnimatorMoveScript.speed==0 && Time.timeScale!=0 && !_enemyHealthScript.Isdead)
			{
				if(_SplineMove.currentPoint == ShootPoint)
				{
					this.transform.LookAt(Player.transform);
					Fire = true;
					Idle = false;
					run = false;

				}
				else if(_SplineMove.currentPoint == HidePoint)
				{
					Fire = false;
					Idle = true;
					run = false;
				}
			}
			else if(_AnimatorMoveScript.speed>0 && !_enemyHealthScript.Isdead)
			{
				Fire = false;
				Idle = false;
				run = true;
			}
			else if(_enemyHealthScript.Isdead && !deadOnce)
			{
				deadOnce = true;
				_Animator.SetBool("Isdead",true);
				Debug.Log("Damage Method in in Dead");
				_SplineMove.Pause(0);
				if(RopeMove.enabled = true) RopeMove.enabled=false;
			}

	        

			if(Fire && Time.timeScale!=0 && !Idle && !run)
			{
				// A bullet is spawned every time the cooldown is armed, not only during the Shoot
				// animation. The next shot then waits until more than 1.5 s of real time has
				// passed; for example, a shot at 20.0 s re-arms on the first frame after 21.5 s.
				if(Shoot && !_enemyHealthScript.Isdead)
				{
					TimetoshootStart = Time.realtimeSinceStartup;
					Shoot = false;
					BulletShoot ();
					_Animator.SetBool("Sit",false);
					_Animator.SetBool("Run",false);
					_Animator.SetBool("Shoot",true);
				}
				else if(Time.realtimeSinceStartup - TimetoshootStart > 1.5f && !_enemyHealthScript.Isdead)
				{
					
					Shoot = true;
				}
			}
			else if(!Fire && Idle && !run && !_enemyHealthScript.Isdead)
			{
				_Animator.SetBool("Sit",true);
				_Animator.SetBool("Run",false);
				_Animator.SetBool("Shoot",false);
			}
			else if(!Fire && !Idle && run && !_enemyHealthScript.Isdead)
			{
				_Animator.SetBool("Sit",false);
				_Animator.SetBool("Run",true);
				_Animator.SetBool("Shoot",false);
			}
			else if(_enemyHealthScript.Isdead && !deadOnce)
			{
				deadOnce = true;
				_Animator.SetBool("Isdead",true);
				_SplineMove.Pause(0);
				if(RopeMove.enabled = true) RopeMove.enabled=false;
			}


			// Unlike EnemyBrain, Sit stays false after death. The body needs a Rigidbody, which is
			// made non-kinematic with gravity so it falls.
			if(_enemyHealthScript.Isdead)
			{
				Fire = false;
				run = false;
				Shoot = false;
				_Animator.SetBool("Sit",false);
				_Animator.SetBool("Run",false);
				_Animator.SetBool("Shoot",false);
				_SplineMove.Pause(0);
				if(RopeMove.enabled = true) RopeMove.enabled=false;
				this.gameObject.GetComponent<Rigidbody>().useGravity=true;
				this.gameObject.GetComponent<Rigidbody>().isKinematic=false;
			}

		}

		public void BulletShoot()
		{
			GameObject newBullet = Instantiate(BulletPrfabe,BulletInstantePoint.transform.position,BulletInstantePoint.transform.rotation) as GameObject;
			if(!(newBullet.GetComponent<Projectile>()))
			{
				newBullet.AddComponent<Projectile>();
			}
			if(!(newBullet.GetComponent<Rigidbody>()))
			{
				newBullet.AddComponent<Rigidbody>();
			}
			newBullet.GetComponent<Rigidbody>().useGravity = false;
			Projectile _projectileScript = newBullet.GetComponent<Projectile>();

			_projectileScript.playerTarget = Player;
			_projectileScript.damage = 0;
			_projectileScript.destructionTime = 0.5f;

			// Re-aims at one unit above the player only when the player's y exceeds 1.5 times the
			// muzzle's y, or the muzzle's y exceeds twice the player's. For example, muzzle y 2
			// and player y 4 give 4 > 3, so it re-aims. With both at y 2 neither test holds, so
			// the bullet keeps the spawn point's rotation.
			if((Player.transform.position.y > newBullet.transform.position.y*1.5f) || (Player.transform.position.y*2f < newBullet.transform.position.y))
			{
				newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,1f,0));
			}
		    // Launch speed is 90 units per second along forward, slower than EnemyBrain's 170.
		    newBullet.GetComponent<Rigidbody>().velocity = newBullet.transform.forward * 90;
		}

	}
}

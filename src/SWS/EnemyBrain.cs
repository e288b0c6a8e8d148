/*
 * Each frame, Update reads the spline stop, the MoveAnimator speed, EnemyHealth and FPSPlayer to
 * set the Fire, Idle and run flags. A second if-chain then turns those flags into Animator bools
 * and a fire cooldown. BulletShoot spawns a projectile, points it at the player with a sideways
 * offset picked from RandVal and playerPositionHoldar.PlayerPosIndex, and launches it. The flags
 * carry over between frames, so the second chain acts on whatever the first chain last set. A
 * final block runs on every frame the enemy is dead and hands the body to physics.
 */
using UnityEngine;

namespace SWS
{
		/// <summary>
		/// This script controls the Enemy.
		/// Drives one enemy from its spline position, health and the player's state, choosing
		/// between firing, crouching in cover, running and dying.
		/// </summary>
	public class EnemyBrain : MonoBehaviour {

		/// <summary>
		/// Start overwrites this and the other component references it looks up, so values set in
		/// the inspector for them are replaced.
		/// </summary>
		public splineMove _SplineMove;
		/// <summary>
		/// Waypoint indices on the spline. Stopping at ShootPoint makes the enemy face the player
		/// and fire, and stopping at HidePoint makes it crouch. A stop at any other waypoint leaves
		/// the previous flags as they were.
		/// </summary>
		public int HidePoint=0;
		public int ShootPoint=0;
		public string Path1_name;
		public string Path2_name;
		/// <summary>
		/// Must carry an FPSPlayer component, because Start reads it from here and Update
		/// dereferences it every frame.
		/// </summary>
		public GameObject Target;
		public FPSPlayer _FPSPlayer;


		public bool Fire;
		public Animator _Animator;
		private MoveAnimator _AnimatorMoveScript;
		/// <summary>
		/// Used both as the target the enemy turns to face and as the aim point for bullets.
		/// </summary>
		public GameObject Player;
		public GameObject BulletPrfabe;
		public GameObject BulletInstantePoint;
		/// <summary>
		/// TimetoshootStart holds the real time of the last shot. ShootInterval is overwritten with
		/// the Shoot animation's state length whenever that state is playing.
		/// </summary>
		public float TimetoshootStart=0 , ShootInterval=0;
		/// <summary>
		/// Armed flag for the fire cooldown: true means the next Fire frame starts a shot, and
		/// false means it is waiting for ShootInterval to pass.
		/// </summary>
		public bool Shoot = true;
		public bool Idle;
		public bool run;
		/// <summary>
		/// Set once the death trigger has been sent, so the trigger is not repeated.
		/// </summary>
		public bool deadOnce;
		public EnemyHealth _enemyHealthScript;
		public Rope_EnemyMove RopeMove;
		public playerPositionHoldar _playerPositionHoldar;

		/// <summary>
		/// Cycles 1, 2, 0 across successive shots to pick the aim offset in BulletShoot.
		/// </summary>
		private int RandVal=0;

		void Start () 
		{	
			_SplineMove = this.gameObject.GetComponent<splineMove>();
			_AnimatorMoveScript = this.gameObject.GetComponent<MoveAnimator>();
			_Animator = this.gameObject.GetComponent<Animator>();
			_enemyHealthScript = this.gameObject.GetComponent<EnemyHealth>();
			RopeMove = this.gameObject.GetComponent<Rope_EnemyMove>();
			_FPSPlayer = Target.GetComponent<FPSPlayer>();
			// Requires a GameObject tagged GameManager that carries playerPositionHoldar; without
			// that object this line throws.
			_playerPositionHoldar = GameObject.FindGameObjectWithTag("GameManager").GetComponent<playerPositionHoldar>();
		}
		
		// Update is called once per frame
		void Update () 
		{  
			// Keeps the cooldown equal to the length of the shoot clip on layer 0, so re-arming
			// follows the animation. Until that state has played once, ShootInterval keeps its
			// initial value.
			if(_Animator.GetCurrentAnimatorStateInfo(0).IsName("Shoot"))
			{
			   ShootInterval = _Animator.GetCurrentAnimatorStateInfo(0).length;
			}


			// First chain, which decides the flags. A stopped, living enemy, with a living player
			// and a running game, picks its mode from the waypoint it stopped on.
			if(_AnimatorMoveScript.speed==0 && Time.timeScale!=0 && !_enemyHealthScript.Isdead && !_FPSPlayer.Playerisdead)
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
			else if(_AnimatorMoveScript.speed>0 && !_enemyHealthScript.Isdead && !_FPSPlayer.Playerisdead)
			{
				Fire = false;
				Idle = false;
				run = true;
			}
			else if(_enemyHealthScript.Isdead && !deadOnce && !_FPSPlayer.Playerisdead)
			{
				deadOnce = true;
				_Animator.SetBool("Isdead",true);
				_SplineMove.Pause(0);
				if(RopeMove.enabled = true) RopeMove.enabled=false;
			}

	        else if(_FPSPlayer.Playerisdead)
			{
				Fire = false;
				Idle = true;
				run = false;

				_Animator.SetBool("Sit",false);
				_Animator.SetBool("Run",false);
				_Animator.SetBool("Shoot",false);

			}


			// Second chain, which turns the flags into animator bools. Fire also requires a
			// nonzero timeScale, so a paused game neither fires nor re-arms.
			if(Fire && Time.timeScale!=0 && !Idle && !run)
			{
				// Starting a shot spawns a bullet only if the animator is already in the Shoot
				// state. The first pass after arriving therefore only sets the Shoot bool, and the
				// first bullet comes on the next re-arm.
				if(Shoot && !_enemyHealthScript.Isdead)
				{
					TimetoshootStart = Time.realtimeSinceStartup;
					Shoot = false;
					if(_Animator.GetCurrentAnimatorStateInfo(0).IsName("Shoot"))
					{
						BulletShoot ();
					}
					_Animator.SetBool("Sit",false);
					_Animator.SetBool("Run",false);
					_Animator.SetBool("Shoot",true);
				}
				else if(Time.realtimeSinceStartup - TimetoshootStart > ShootInterval && !_enemyHealthScript.Isdead)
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


			// Runs on every frame while dead. It clears all pose bools, then sets Sit back to true
			// alongside Isdead. It also makes the Rigidbody non-kinematic with gravity so the body
			// falls, which means the GameObject must have a Rigidbody.
			if(_enemyHealthScript.Isdead)
			{
				Fire = false;
				run = false;
				Shoot = false;
				_Animator.SetBool("Sit",false);
				_Animator.SetBool("Run",false);
				_Animator.SetBool("Shoot",false);

				_Animator.SetBool("Sit",true);
				_SplineMove.Pause(0);
				if(RopeMove.enabled = true) RopeMove.enabled=false;
				this.gameObject.GetComponent<Rigidbody>().useGravity=true;
				this.gameObject.GetComponent<Rigidbody>().isKinematic=false;
			}
		}

		public void BulletShoot()
		{
			// RandVal advances before spawning, so from its start at 0 the shots use offsets 1, 2,
			// 0, 1 and so on. Projectile and Rigidbody are added if the prefab lacks them. Gravity
			// is turned off so the bullet flies straight, and the projectile gets zero damage and
			// a 0.5 s destruction time.
			RandVal++;
			if(RandVal==3)
			{
				RandVal=0;
			}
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

			// Each PlayerPosIndex from 1 to 10 has its own table mapping RandVal to an aim point
			// half a unit above the player, shifted by 0 or ±3 units on world X. Any other index
			// leaves the bullet at the spawn point's rotation. For example, index 1 with RandVal 2
			// aims at the player position plus (-3, 0.5, 0).
			if(_playerPositionHoldar.PlayerPosIndex == 1) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(-3f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				}
			}

			else if(_playerPositionHoldar.PlayerPosIndex == 2) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				}
			}

			else if(_playerPositionHoldar.PlayerPosIndex == 3) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(-3f,0.5f,0));
					break;
				}
			}		

			else if(_playerPositionHoldar.PlayerPosIndex == 4) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(-3f,0.5f,0));
					break;
				}
			}		

			else if(_playerPositionHoldar.PlayerPosIndex == 5) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(-3f,0.5f,0));
					break;
				}
			}


			else if(_playerPositionHoldar.PlayerPosIndex == 6) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(-3f,0.5f,0));
					break;
				}
			}

			else if(_playerPositionHoldar.PlayerPosIndex == 7) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(3f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(-3f,0.5f,0));
					break;
				}
			}

			else if(_playerPositionHoldar.PlayerPosIndex == 8) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(-3f,0.5f,0));
					break;
				}
			}

			else if(_playerPositionHoldar.PlayerPosIndex == 9) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(-3f,0.5f,0));
					break;
				}
			}

			else if(_playerPositionHoldar.PlayerPosIndex == 10) 
			{
				switch ( RandVal ) {

				case 0:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 1:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 2:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(0f,0.5f,0));
					break;
				case 3:
					newBullet.transform.LookAt(Player.transform.position + new Vector3(-3f,0.5f,0));
					break;
				}
			}
		    // Launch speed is 170 units per second along the bullet's forward axis after aiming.
		    newBullet.GetComponent<Rigidbody>().velocity = newBullet.transform.forward * 170;
		}

	}
}

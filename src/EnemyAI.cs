/*
 * Drives a NavMeshAgent soldier that walks between waypoints until the static alert flag is set,
 * then runs to a cover point and fires at target. Update picks Patroling or Attack each frame from
 * alert, which is shared by every instance. Attack sets shooting once the soldier is within 1 unit
 * of cover, and FixedUpdate uses that flag to fire shots through EnemyGunShots. Shoot switches
 * between firing and reloading phases on timers, and every animation method sets the Walk, Idle,
 * Run and Attack bools so that only one is true.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {

	public GameObject []waypoints;
	public GameObject target;
	public GameObject shootSound;
	public GameObject bulletInstantiate;

	private int currentFrame;
	public int currentindex;
	private float variableIdleTimer;
	private float distanceToPlayer;
	private int muzzleCurrentFrame;
	public bool shooting;
	private bool isAttacking;
	public bool reloading;
	private float varShootingTime;
	private float varReloadTime;

	public Animator soldierAnim;
	public Transform rayCastEmitter;
	public Transform muzzleFlash;
	public Transform aimPoint;
	public GameObject coverPoint;
	public RaycastHit hit;
	
	private NavMeshAgent agent;

	/// <summary>
	/// A shot fires when currentFrame is 0, then the next 12 calls only count down, so with 12
	/// there is one shot every 13 calls.
	/// </summary>
	public int shootFrames = 12;
	/// <summary>
	/// With 3, the flash shows for one call and then stays hidden for the next 3.
	/// </summary>
	private int muzzleShootFrames = 3;

	public float idleTimer = 3f;
	public float dmgAmt = 5f;
	[HideInInspector]
	public Color muzzleFlashColor = new Color(1f, 1f, 1f, 0f);
	public float shootingDelayTimer = 1f;
	public float attackTimer = 5f;
	public float shootingTime = 4f;
	public float reloadTime = 2f;
	
	// Initialize vars
	public static bool alert = false;
	
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
		variableIdleTimer = idleTimer;
		muzzleFlash.GetComponent<Renderer>().enabled = false;
		varReloadTime = reloadTime;
		varShootingTime = shootingTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(!alert)
			Patroling();
		else
			Attack();
	}

	void FixedUpdate()
	{
		// This delay is counted down only while shooting and is not reset in this class, so once
		// it reaches zero a shot attempt runs every physics step unless the soldier is reloading.
		if(shooting)
		{
			shootingDelayTimer -= Time.deltaTime;
			if(shootingDelayTimer <= 0 && !reloading)
			{
				EnemyGunShots();
			}
		}
		if(!shooting)
		{
			muzzleFlash.GetComponent<Renderer>().enabled = false;
		}
	}

	void ApplyDamageToPlayer()
	{
		// Determines the direction for rayCastEmitter
		Vector3 forward = rayCastEmitter.transform.TransformDirection(Vector3.forward*100);

		// Determines if rayCast hits the target of FPS Player
		if(Physics.Raycast(rayCastEmitter.transform.position, forward, out hit)){
			Debug.Log("Hitting " +hit);
			// Damage applies only when the hit collider's GameObject has an FPSPlayer component.
			if(hit.collider.gameObject.GetComponent<FPSPlayer>()){
				Debug.DrawRay(rayCastEmitter.transform.position, Vector3.forward, Color.red);
				hit.collider.gameObject.GetComponent<FPSPlayer>().ApplyDamage(dmgAmt);
			}

		}
	}

	void EnemyGunShots()
	{
		if(currentFrame == 0)
		{
			// Instantiate sound prefab
			Instantiate(shootSound, this.transform.position, this.transform.rotation);
			// Instantiate bullets prefab
			Instantiate(bulletInstantiate, aimPoint.transform.position, aimPoint.transform.rotation);
			
			ApplyDamageToPlayer();
			// The emitter is aimed after the raycast, so this aim is used by the next shot.
			rayCastEmitter.gameObject.transform.LookAt(target.transform.position);
			currentFrame = shootFrames;
		}else
		{
			currentFrame --;
		}
		
		// Muzzle flash renderer
		if(muzzleCurrentFrame == 0 && shooting == true)
		{
			muzzleFlash.GetComponent<Renderer>().enabled = true;
			muzzleFlashColor = muzzleFlash.GetComponent<Renderer>().material.GetColor("_TintColor");
			muzzleCurrentFrame = muzzleShootFrames;
		}else
		{
			
			muzzleCurrentFrame --;
			muzzleFlash.GetComponent<Renderer>().enabled = false;
		}
	}

	public void Patroling()
	{
		agent.SetDestination(waypoints[currentindex].transform.position);
		// Two separate checks split on the 1 unit threshold, so each frame calls exactly one of
		// Walk or Idle.
		if(agent.remainingDistance > 1f)
			Walk();
		if(agent.remainingDistance <= 1f)
			Idle();
	}

	public void Attack()
	{
		float distanceFromCover = Vector3.Distance(transform.position, coverPoint.transform.position);
		// The soldier runs only until shooting is set. Nothing in this class clears shooting, so
		// it then stays in the firing and reloading cycle.
		if(distanceFromCover > 1 && !shooting)
			Run();
		if(distanceFromCover < 1)
		{
			shooting = true;
			Shoot();
		}
													
	}

	public void Walk()
	{
		soldierAnim.SetBool ("Walk", true);
		soldierAnim.SetBool("Idle", false);
		soldierAnim.SetBool("Run", false);
		soldierAnim.SetBool ("Attack", false);
		agent.speed = 3.1f;
		agent.stoppingDistance = 0f;
	}

	public void Idle()
	{
		soldierAnim.SetBool ("Walk", false);
		soldierAnim.SetBool("Idle", true);
		soldierAnim.SetBool("Run", false);
		soldierAnim.SetBool ("Attack", false);
		// The idle time runs down only on frames where the soldier stands at a waypoint. When it
		// reaches zero the index moves on and wraps, so with 3 waypoints it goes 0, 1, 2, 0.
		variableIdleTimer -= Time.deltaTime;
		if(variableIdleTimer <= 0)
		{
			if(currentindex < waypoints.Length - 1)
			{
				currentindex ++;
			}else
			{
				currentindex = 0;
			}
			variableIdleTimer = idleTimer;
		}
	}

	public void Run()
	{
		agent.SetDestination(coverPoint.transform.position);
		agent.speed = 8f;
		agent.stoppingDistance = 0f;
		soldierAnim.SetBool ("Walk", false);
		soldierAnim.SetBool ("Idle", false);
		soldierAnim.SetBool ("Run", true);
		soldierAnim.SetBool ("Attack", false);
	}

	public void Shoot()
	{
		if(!reloading)
		{
			// With the defaults there are 4 s of firing and then 2 s of reloading, repeated.
			varShootingTime -= Time.deltaTime;
			if(varShootingTime <= 0)
			{
				reloading = true;
				varReloadTime = reloadTime;
			}
			soldierAnim.SetBool ("Walk", false);
			soldierAnim.SetBool ("Idle", false);
			soldierAnim.SetBool ("Run", false);
			soldierAnim.SetBool ("Attack", true);
			soldierAnim.SetBool ("Reload", false);
			Quaternion rotation = Quaternion.LookRotation(target.transform.position - transform.position);
			// At 60 fps t is about 8.3, and Slerp clamps t to 1, so the soldier turns to face
			// target at once.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 500f);
		}
		// This is not an else, so on the frame reloading is set this branch also runs and starts
		// the reload countdown.
		if (reloading) {
			varReloadTime -= Time.deltaTime;
			if(varReloadTime <= 0)
			{
				reloading = false;
				varShootingTime = shootingTime;
			}
			soldierAnim.SetBool ("Walk", false);
			soldierAnim.SetBool ("Idle", false);
			soldierAnim.SetBool ("Run", false);
			soldierAnim.SetBool ("Attack", false);
			soldierAnim.SetBool ("Reload", true);
			muzzleFlash.GetComponent<Renderer>().enabled = false;
			Quaternion rotation = Quaternion.LookRotation(target.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 500f);
		}
	}
}

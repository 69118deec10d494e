/*
 * Handles what the player vehicle's collisions do during play and runs the level's fail, complete
 * and respawn sequences. Start sets the two damage amounts from the booster flags, finds the
 * cameras and applies engine upgrades. OnCollisionEnter cuts the health of objects tagged
 * "Player", knocks down UserPrefs.health, and once an enemy's health runs out it blows the enemy
 * up and flags a slow-motion camera switch that Update carries out. The static isLevelFinished
 * flag, reset in Start, gates every fail and complete path so each one runs only once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class WheelControllerGenericNew : MonoBehaviour 
{
	private const string TAG_BUILDING 		  		= "building";
	public	GameObject arrow;
	public 	bool isToBrake;
	
	public 	static bool isLevelFinished 	  		= false;
	public 	static bool isToEpisode;

	public 	GameObject fireworks;
    public	GameObject explosion;
	public	static bool islevelCompleted;

	public	bool isTutorialShown;
	bool isLoopCameraOn;

	float hitDamage;
	bool isLastHit;
	bool isLastHitExecuted;

    public	ParticleSystem sparks;

	GameObject thiefCamera
	{
		set; get;
	}
	
	GameObject mainCamera
	{
		set; get;
	}

	SmoothFollowThief smoothFollowThief;

	VehicleControl vehicleControl;

	float damageAgainstBuildings;
	float damageAgainstThief;

	/// <summary>
	/// Fun and then Invincible overwrite the default values, so if both flags are set both damages
	/// end at 0. With only Kids set, both fields keep their float default of 0.
	/// </summary>
	void Start () 
	{
		if(!Constants.isBooster_Kids && !Constants.isBooster_Invincible && !Constants.isBooster_Fun)
		{
			damageAgainstThief 		= 2;	
			if(UserPrefs.currentVehicle == 1)		//For UCB
			{
				damageAgainstBuildings 	= 2.5f;
			}
			else									//For Tata708
			{
				damageAgainstBuildings	= 5f;
			}
		}
		
		if(Constants.isBooster_Kids){
			//Nothing has to de done... Kids variables are set as per condition
		}
		
		if(Constants.isBooster_Fun)
		{
			damageAgainstBuildings 		= 0;
			damageAgainstThief 			= 2;
		}
		
		if(Constants.isBooster_Invincible)
		{
			damageAgainstBuildings 		= 0;
			damageAgainstThief 			= 0;
		}

        thiefCamera 					    	= GameObject.FindGameObjectWithTag("ThiefCamera");
		mainCamera 						    	= GameObject.FindGameObjectWithTag("MainCamera");
		// The thief camera starts disabled; LastCameraHit turns it on when a level is completed.
		thiefCamera.GetComponent<Camera>().enabled = false;
		smoothFollowThief 				    	= FindObjectOfType<SmoothFollowThief>();
		isLevelFinished 				    	= false;
		
		vehicleControl 						    = gameObject.GetComponent<VehicleControl>();
		GameObject vehicle = gameObject;
		// A local variable is needed because the gameObject property cannot be passed by ref.
		VehicleUpgrades.Instance.ApplyVehicleEngineUpgrades(ref vehicle);
	}

	void Update()
	{
		// isLastHitExecuted makes this block run once per last hit, even though isLastHit stays
		// true until ResetCamera clears it.
		if( isLastHit && isLastHitExecuted == false )
		{
			isLastHitExecuted = true;
			Time.timeScale = 0.2f;
			VehicleCamera vehicleCamera = Camera.main.GetComponent<VehicleCamera>();
			vehicleCamera.CameraSwitch(1);
			
			StartCoroutine( ResetCamera( vehicleCamera ) );
		}
		
		UserPrefs.rpmValue			= vehicleControl.motorRPM;
		UserPrefs.CurrentGear		= vehicleControl.currentGear;
	}
	
	IEnumerator ResetCamera( VehicleCamera camera )
	{
		// WaitForSeconds counts scaled time, so at timeScale 0.2 this 0.8 s wait lasts about 4
		// real seconds.
		yield return new WaitForSeconds ( 0.8f );
		camera.CameraSwitch(0);
		Time.timeScale = 1;
		yield return new WaitForSeconds( 3 );
		isLastHit = false;
		isLastHitExecuted = false;
	}

	void OnCollisionEnter(Collision collision)
	{
		// The spark, enemy and building checks below all run only in the GAMEPLAY state, and each
		// one is tested separately on the same collision.
		if( GameManager.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY )
		{
		if (collision.gameObject.CompareTag(TAG_BUILDING) || collision.gameObject.CompareTag("Player"))
		{
			if (collision.contacts.Length > 0)
			{
				foreach (ContactPoint contact in collision.contacts)
				{
					// Sparks only play when the contact normal points mostly along the relative
					// velocity. The speed must also exceed about 4.47, since a squared magnitude
					// above 20 is needed.
					if (Vector3.Dot(contact.normal, collision.relativeVelocity.normalized) > 0.2f)
					{
						if (collision.relativeVelocity.sqrMagnitude > 20f && sparks)
						{
							sparks.transform.position = contact.point;
							sparks.transform.rotation = Quaternion.LookRotation(collision.relativeVelocity.normalized, contact.normal);
							sparks.Play();
						}
					}
				}
			}
		            
		}
		if(collision.gameObject.CompareTag("Player") && isLevelFinished == false)
		{
			if (collision.relativeVelocity.magnitude > 1)
			{
				// For example, a relative speed of 4 with damageOnEnemy of 3 takes 7 off the
				// enemy's health.
				hitDamage = collision.relativeVelocity.magnitude + UserPrefs.damageOnEnemy;
			
				EnemyHealth enemyHealth = collision.gameObject.GetComponent<EnemyHealth>();
				enemyHealth.thiefCarCurrentHealth -= hitDamage;
				// The value passed is a fraction, e.g. 30 of 100 health gives 0.3.
				enemyHealth.UpdateHealth( enemyHealth.thiefCarCurrentHealth / LevelHandler.thiefCarHealth);
			
				if(doDamage)
				{
					if(collision.relativeVelocity.magnitude > 3)
					{
						// For example, a damageAgainstThief of 2 and an impact factor of 1.5 take
						// 3 health off.
						UserPrefs.health 		-= damageAgainstThief * LevelHandler.PoliceCar_OnOpponentCollisionImpact;
						if(UserPrefs.health <= 0 && isLevelFinished == false)
						{	
							HUDMenuEventListner.isBoost = false;
							levelFailed( 1 );
						}
					}
				}
			
				// Every hit above speed 1 starts a cooldown, including hits that did no damage
				// because doDamage was already false.
				StartCoroutine( switchOfDamage() );
				
				// isDestroyed keeps the explosion, the timed removal and the ENEMYDESTROYED state
				// from running twice for one enemy.
				if (enemyHealth.thiefCarCurrentHealth <= 0 && enemyHealth.isDestroyed == false && isLevelFinished == false)
				{
					if(!smoothFollowThief)
					{
						smoothFollowThief = FindObjectOfType<SmoothFollowThief>();
					}
					
					GameObject enemyCar 								= collision.gameObject;
					smoothFollowThief.target 							= enemyCar.transform;
					isLastHit = true;
					GameObject obj										= Instantiate(explosion, enemyCar.transform.position, Quaternion.identity) as GameObject;
					obj.transform.parent								= enemyCar.transform;
				
	            	// The force's centre is the car's own position with a radius of 100, so it
	            	// hits at full strength.
	            	enemyCar.GetComponent<Rigidbody>().AddExplosionForce(999999, enemyCar.transform.position, 100);
				
					enemyCar.GetComponent<RotateEnemyCar> ().enabled 	= true;
				
					HUDMenuEventListner.isBoost 						= false;
					enemyHealth.isDestroyed 							= true;
					
					StartCoroutine(DestroyEnemyCar(collision.gameObject, 4));
					LevelHandler.Instance.SetCurrentLevelState(LevelHandler.LevelState.ENEMYDESTROYED);
				}
			}
		}
		
		if(collision.gameObject.CompareTag(TAG_BUILDING))
		{
			if(collision.relativeVelocity.magnitude >= 5)
			{
				// Health is lost only at speed 5 or more, but the failure check below runs on any
				// building contact.
				UserPrefs.health 	-= damageAgainstBuildings;
			}
			if(UserPrefs.health <= 0 && isLevelFinished == false)
			{
				HUDMenuEventListner.isBoost = false;
				levelFailed( 1 );
			}
			
		}
	}
}
	
	bool doDamage = true;
	int damageCooldowns = 0;
	
	// Only the cooldown of the latest hit gives damage back.
	IEnumerator switchOfDamage()
	{
		doDamage 							= false;
		damageCooldowns++;
		yield return new WaitForSeconds( 2 );
		// If hits come at t=0 and t=1, the counter rises to 2, drops to 1 at t=2 and reaches 0 at
		// t=3, when damage is turned back on.
		if( --damageCooldowns == 0 )
			doDamage 						= true;
	}
	
	/// <summary>
	/// levelCompleted starts both branches at once. The true branch slows time to 0.4 after one
	/// frame, so the false branch's 2.5 s wait lasts about 6.25 real seconds before normal speed
	/// returns.
	/// </summary>
	IEnumerator LastCameraHit( bool isActive )
	{
		if(isActive == true)
		{
			yield return new WaitForSeconds ( 0 );
			Time.timeScale = 0.4f;
            mainCamera.SetActive(false);
			thiefCamera.GetComponent<Camera>().enabled = true;
			thiefCamera.GetComponent<CameraAnimation>().enabled = true;
		}
		else
		{
			yield return new WaitForSeconds ( 2.5f );
			Time.timeScale = 1;
		}
	}
	
	IEnumerator DestroyEnemyCar(GameObject g, float t)
	{
		yield return new WaitForSeconds( t );
		g.SetActive( false );
	}

    IEnumerator FireworksEffect()
	{	
		SoundManager.Instance.Fireworks();
        // Spawns three fireworks at the vehicle's position, one second apart.
        for (int i = 0; i < 3; i++)
        {
			Instantiate(fireworks, transform.position, Quaternion.identity);
			yield return new WaitForSeconds( 1 );
		}
	}

	void levelFail()
	{	
		isLevelFinished = true;
		removePhysics();
		GameManager.Instance.ChangeState( GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.CRASHED );
	}
	
	public void levelFailed( float time )
	{
		// The flag is set right away, so later collisions and calls are ignored while the delayed
		// levelFail is still pending.
		if(isLevelFinished == false)
		{	
			isToBrake = true;

			isLevelFinished = true;
			Invoke("levelFail", time);
		}
	}
	
	void levelComplete()
	{
		// The unlock only advances when the level just played is the highest unlocked one.
		// currentEpisode counts from 1, so episode 1 uses index 0.
		if(UserPrefs.currentLevel == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
		{
			UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]  = UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] + 1;
			// Going past 24 wraps back to 1 and unlocks the next episode if one exists. For
			// example, finishing episode 2 of 3 sets episodeUnlockArray[2] and
			// unlockedEpisodeNumber to 3.
			if(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] > 24)
			{
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] = 1;
				if(UserPrefs.currentEpisode < UserPrefs.episodeUnlockArray.Length)
				{
					UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true; //IS NEW EPISODE UNLOCKED
					UserPrefs.isNewEpisodeUnlocked = true;
					UserPrefs.unlockedEpisodeNumber = UserPrefs.currentEpisode + 1;
				}
			}
		}
		GameManager.Instance.ChangeState( GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE );
		UserPrefs.Save	();
		// Progress is saved before this object is destroyed.
		Destroy		(gameObject);
	}
	
	public void levelCompleted( float time )
	{
		// Both camera coroutines start on every call, even when the guard below skips the
		// completion.
		StartCoroutine(LastCameraHit(true));
		StartCoroutine(LastCameraHit(false));
		
		if(isLevelFinished == false)
		{	
			isLevelFinished = true;
			Invoke("levelComplete", time + 1);
		}
	}

	/// <summary>
	/// Freezes the body's position and makes it kinematic, so collisions stop moving it. addPhysics
	/// undoes both.
	/// </summary>
	public void removePhysics()
	{	
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX
										  |	RigidbodyConstraints.FreezePositionY
										  |	RigidbodyConstraints.FreezePositionZ;
		GetComponent<Rigidbody>().isKinematic = true;
	}

	public void addPhysics()
	{	
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		GetComponent<Rigidbody>().isKinematic = false;
	}

	public void Respawn()
	{
		// Physics stays off during the move and the blinking; RespawnEffect turns it back on at
		// the end.
		removePhysics();
		transform.position = UserPrefs.respawnPosition;
		transform.rotation = UserPrefs.respawnRotation;
		StartCoroutine( RespawnEffect() );
	}
	
	/// <summary>
	/// Six 0.2 s toggles end with the renderers visible, and physics returns after 1.2 s of scaled
	/// time.
	/// </summary>
	IEnumerator RespawnEffect()
	{
		EnableMeshRendererInChildren(false);
		yield return new WaitForSeconds(0.2f);
		EnableMeshRendererInChildren(true);
		yield return new WaitForSeconds(0.2f);	
		EnableMeshRendererInChildren(false);
		yield return new WaitForSeconds(0.2f);	
		EnableMeshRendererInChildren(true);
		yield return new WaitForSeconds(0.2f);	
		EnableMeshRendererInChildren(false);
		yield return new WaitForSeconds(0.2f);
		EnableMeshRendererInChildren(true);
		yield return new WaitForSeconds(0.2f);
		addPhysics();		
	}

	/// <summary>
	/// Pausing brakes and freezes position but leaves isKinematic as it is. Unpausing clears all
	/// constraints, including any left by removePhysics.
	/// </summary>
	public void RigidBodyPause(bool status)
	{	
		if(status)
		{	
			GetComponent<VehicleControl>().brake 		= true;
			GetComponent<Rigidbody>().constraints 		= RigidbodyConstraints.FreezePositionX
															|	RigidbodyConstraints.FreezePositionY
															|	RigidbodyConstraints.FreezePositionZ;
		}
		else
		{
			GetComponent<VehicleControl>().brake 		= false;
			GetComponent<Rigidbody>().constraints 		= RigidbodyConstraints.None;
		}
	}
	
	private void EnableMeshRendererInChildren(bool enable)
	{
		// GetComponentsInChildren with no argument skips inactive children, so their renderers
		// keep their current state.
		foreach (MeshRenderer r in transform.GetComponentsInChildren<MeshRenderer>())
		{
			r.enabled = enable;
		}
		
		foreach (SkinnedMeshRenderer r in transform.GetComponentsInChildren<SkinnedMeshRenderer>())
		{
			r.enabled = enable;
		}
	}
}

/*
 * Drives one zombie enemy. Awake spawns a random model under this object, and Start finds the
 * player, builds a health bar and starts a coroutine that runs again about every 0.3 seconds. Each
 * pass picks a target and measures its distance: inside shootRange the zombie turns toward it and
 * attacks, and outside it checks sight and hearing to run, crawl, idle or stop through the
 * NavMeshAgent. ApplyDamage lowers hitPoints and hands off to hit or dead; below 100 points the
 * zombie drops to crawling, and death plays a fall, updates GameConstant counters and destroys the
 * object. Animations are played by clip name on child 0, and the splineMove component is stopped
 * once the zombie starts chasing or is hit.
 */
using UnityEngine;
using System.Collections;

public class ZombieAI : MonoBehaviour
{
    public AudioClip								dieSound;
    public AudioClip								attackSound;
    public bool										isDead;

	/// <summary>
	/// Set only by hitWaiter once its fall-and-crawl sequence completes; alternativeUpdate keeps
	/// the crawl clip going only after that.
	/// </summary>
	private bool 									startCrawlAgain = false;
	/// <summary>
	/// Starts true and is cleared by hitWaiter, so the sub-100 fall sequence runs once; while still
	/// true, a zombie that can't see its target idles.
	/// </summary>
	private bool 									hitOnce;
	private GameObject 								target;
	private UnityEngine.NavMeshAgent				agent;
	private FPSPlayer								FPSPlayerComponent;
	public GameObject								healthBar;
	private float 									spawnTime;
	private Vector3 								upVec;
	private Vector3 								targetPos;
	[HideInInspector]
	public float									targetEyeHeight		= 0;
	[HideInInspector]
	public bool										heardPlayer;
	public bool									targetVisible		= false;
	[HideInInspector]
	public bool									playerIsBehind;
	[HideInInspector]
	public RaycastHit								attackHit;
	
	private float									targetDistance;
	private Vector3									targetDirection;
	private bool									sightBlocked;
	private RaycastHit[]							hits;
	private float									damageAmt;
	private Transform								myTransform;
	private	bool									isMeleeAttack;
	/// <summary>
	/// Armed when the target leaves shootRange and consumed to start one Shoot loop on return; it
	/// starts false, so the zombie must first be out of range before it can attack.
	/// </summary>
	private bool									startShoot;
	/// <summary>
	/// Awake picks index 0, 1 or 2, so this needs at least three model prefabs.
	/// </summary>
	public GameObject[]								zombies;
	private AudioSource								audioSource;
	public GameObject									headshotText;

	/// <summary>
	/// 200 or more means untouched (nearest-target search still runs); below 100 the zombie crawls;
	/// at 0 or less it dies.
	/// </summary>
	public float hitPoints 			= 200f;
	public float shootRange 		= 2f;
	public float attackRange		= 30;
	public float listenRange		= 30f	;
	public float eyeHeight			= 0.4f;
	

	/// <summary>
	/// Overwritten in Start, so the inspector value has no effect.
	/// </summary>
	[HideInInspector]
	public LayerMask searchMask 	= 0;
	
	void Awake()
	{
		// Integer Random.Range excludes its upper bound, giving 0, 1 or 2.
		GameObject 		zombie = Instantiate(zombies[Random.Range(0,3)]);
		
		// Later code plays every animation on child 0, so the spawned model is expected to end up
		// as the first child.
		zombie.transform.parent 			= transform;
		zombie.transform.localPosition 		= new Vector3(0, 0, 0);
		zombie.transform.localRotation 		= Quaternion.identity;
		zombie.SetActive(true);
		
	}
	void Start()
	{
		audioSource = GetComponent<AudioSource>();

		createHealthBar();

		startCrawlAgain = false;
		// Camera.main must carry CameraControl whose playerObj has an FPSPlayer; target and eye
		// heights all come from it.
		FPSPlayerComponent = Camera.main.GetComponent<CameraControl>().playerObj.GetComponent<FPSPlayer>();
		hitOnce = true;
		target = FPSPlayerComponent.gameObject;
		agent = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
		transform.GetChild(0).GetComponent<Animation>().CrossFade("walk",0.3f);
		spawnTime = Time.time;
		upVec = Vector3.up;
		targetEyeHeight = FPSPlayerComponent.GetComponent<FPSRigidBodyWalker>().capsule.height*0.25f;
		// Sight raycasts hit only layers 0, 10, 11, 13 and 20.
		searchMask  		= 1 << 20 | 1 << 13 | 1 << 11 | 1 << 10 | 1 << 0;
		damageAmt			= 3.0f;
		myTransform			= transform;
		isMeleeAttack		= false;
		startShoot			= false;
		// Starts the self-rescheduling behavior loop; createHealthBar above runs after Awake has
		// parented the model.
		StartCoroutine(alternativeUpdate());
	}
	
	/// <summary>
	/// Does a single pass, waits 0.3 seconds, then starts a fresh copy of itself instead of
	/// looping; once isDead is set, the next pass hides the map marker and destroys the object
	/// after 5 seconds instead of rescheduling.
	/// </summary>
	IEnumerator alternativeUpdate()
	{
		if(!isDead)
		{
            // Only a never-damaged zombie searches for the nearest "Player"-tagged object; once
            // hit it locks onto the FPS player.
            if (hitPoints >= 200)
            {
                checkTarget();
            }
		
		    else
		    {
		        target = FPSPlayerComponent.gameObject;
            }

            var distance = Vector3.Distance(transform.position, target.transform.position);       

            // Within range it attacks and faces the target; outside it re-arms startShoot and
            // chases or waits according to visibility.
            if (distance < shootRange)
            {            
                if(startShoot)
                {
                    startShoot = false;
                    StartCoroutine(Shoot());
                }

                // A target that isn't the FPS player must have its own NavMeshAgent, which is
                // stopped while this zombie reaches it.
                if(target.name != "FPS Player")
                {
                    agent.destination = target.transform.position;
                    target.GetComponent<UnityEngine.NavMeshAgent>().Stop();
                }
                
                Vector3 direction = target.transform.position - transform.position;

                // Rotates a fraction 8 × deltaTime of the way toward the target per pass, e.g.
                // about 0.13 at 60 fps, then drops pitch and roll so only yaw remains.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 8* Time.deltaTime);
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            }

            
            else
            {
                if(!startShoot)
                {
                    startShoot = true;
                }
                // Updates targetVisible, which the branches below read.
                CanSeeTarget();
                if (targetVisible)
                {
                    // At 100 points or more it switches to running and disables spline path
                    // following so the agent takes over movement.
                    if (!transform.GetChild(0).GetComponent<Animation>().IsPlaying("zombieRun") && hitPoints >= 100)
                    {
                        transform.GetChild(0).GetComponent<Animation>().CrossFade("zombieRun", 0.3f);

                        transform.GetComponent<SWS.splineMove>().Stop();
                        transform.GetComponent<SWS.splineMove>().enabled = false;
                    }
                    else if (hitPoints < 100 && startCrawlAgain)
                    {
                        if (!transform.GetChild(0).GetComponent<Animation>().IsPlaying("crawl"))
                        {
                            transform.GetChild(0).GetComponent<Animation>().CrossFade("crawl", 0.1f);
                        }
                    }

                    // Chases by refreshing the destination on every pass and resuming the agent.
                    agent.destination = target.transform.position;
                    agent.Resume();
                }

                else if (!targetVisible)
                {
                    // Acts only when walk isn't playing: idles while hitOnce holds, or starts to
                    // crawl below 100 points, and stops the agent either way.
                    if (!transform.GetChild(0).GetComponent<Animation>().IsPlaying("walk"))
                    {
                        if (!transform.GetChild(0).GetComponent<Animation>().IsPlaying("idle") && hitOnce)
                        {
                            transform.GetChild(0).GetComponent<Animation>().CrossFade("idle", 0.3f);
                        }
                        else if(hitPoints < 100)
                        {
                            transform.GetChild(0).GetComponent<Animation>().CrossFade("beginToCrawl", 0.1f);
                        }

                        agent.Stop();
                    }
                }
            }
 
			yield return new WaitForSeconds(0.3f);
			StartCoroutine(alternativeUpdate());
		}
		else
		{
			gameObject.GetComponent<MapMarker>().isActive = false;
			Destroy(gameObject, 5);
		}	
	}

	/// <summary>
	/// Attaches a health bar instance to the model (child 0), 2.1 units above it, and marks its
	/// billboard as a zombie one.
	/// </summary>
	public void createHealthBar()
	{
		GameObject 		healthBarTemp = Instantiate(healthBar);

		healthBarTemp.transform.parent 			= transform.GetChild(0).transform;
		healthBarTemp.transform.localPosition 	= new Vector3(0, 2.1f, 0);

        healthBarTemp.GetComponent<CameraFacingBillboard>().zombie =  true;
		healthBarTemp.SetActive(true);
	}
	
	
	/// <summary>
	/// Example: 200 minus 50 leaves 150, so hit flinches and runs again; minus 60 more leaves 90,
	/// so hit starts the crawl sequence; minus 100 more leaves -10, so dead runs. Further hits
	/// after death do nothing because hitPoints is no longer positive and isDead is set.
	/// </summary>
	public void ApplyDamage(float damage, bool headShot)
	{
		 if(hitPoints > 0)
        {
            hitPoints -= damage;
            
            if(hitPoints <= 0 && !isDead)
            {
                dead(headShot);
            }
            else
            {
                hit(headShot);
            }
        }

        else if (!isDead)
        {
            dead(headShot);
        }
	}
	
	/// <summary>
	/// Setting isDead first makes the next pass of alternativeUpdate take its destroy branch; the
	/// kill also updates the global zombie counters.
	/// </summary>
	public void dead(bool headShot)
	{
		isDead = true;
		agent.Stop();
		GameConstant.zombiesCount++;
        GameConstant.zombiesToKill--;

        // A headshot is counted, shows headshot text for 0.9 seconds and plays fallBack; if
        // fallBack is already playing, removal is left to the loop's 5-second Destroy.
        if(headShot)
		{
            GameConstant.headshots++;
            StartCoroutine(headshotWaiter(0.9f));
            if (!transform.GetChild(0).GetComponent<Animation>().IsPlaying("fallBack"))
            {

                transform.GetChild(0).GetComponent<Animation>().CrossFade("fallBack", 0.1f);

                transform.GetComponent<SWS.splineMove>().Stop();
                transform.GetComponent<SWS.splineMove>().enabled = false;
                StartCoroutine(destroyWaiter(4.0f));
            }
        }
        else if (!transform.GetChild(0).GetComponent<Animation>().IsPlaying("fallToFace"))
        {
            if (transform.GetChild(0).GetComponent<Animation>().IsPlaying("crawl") || transform.GetChild(0).GetComponent<Animation>().IsPlaying("beginToCrawl"))
            {
                transform.GetChild(0).GetComponent<Animation>().CrossFade("fallToFace", 0.6f);

                transform.GetComponent<SWS.splineMove>().Stop();
                transform.GetComponent<SWS.splineMove>().enabled = false;
                StartCoroutine(destroyWaiter(4.0f));
            }
            else
            {
                transform.GetChild(0).GetComponent<Animation>().CrossFade("hit1", 0.1f);
                StartCoroutine(dieWaiter(0.5f));
            }
        }
	}

    /// <summary>
    /// Any surviving hit widens attack and listen ranges to 400 so the zombie notices the player
    /// from far away, and ends spline path following.
    /// </summary>
    public void hit(bool headShot)
    {
        attackRange = 400;
        listenRange = 400;
        transform.GetComponent<SWS.splineMove>().Stop();
        transform.GetComponent<SWS.splineMove>().enabled = false;
        // Head and body hits differ only in clip (hit2 or hit1): the first drop below 100 runs
        // hitWaiter, 100 or more flinches then runs, and later sub-100 hits change nothing else.
        if(headShot)
        {
            if (hitPoints < 100 && hitOnce)
            {
                StartCoroutine(hitWaiter(0.5f, headShot));
            }
            else if(hitPoints >= 100)
            {
                transform.GetChild(0).GetComponent<Animation>().CrossFade("hit2", 0.1f);
                StartCoroutine(runAgain(0.18f));
            }
        }

        else
        {
            if (hitPoints < 100 && hitOnce)
            {
                StartCoroutine(hitWaiter(0.5f, headShot));
            }
            else if (hitPoints >= 100)
            {
                transform.GetChild(0).GetComponent<Animation>().CrossFade("hit1", 0.1f);
                StartCoroutine(runAgain(0.18f));
            }
        }
        
    }

    /// <summary>
    /// Shows headshot text at the position of child 0 of the "Headshot"-tagged object for w
    /// seconds, and does nothing if no such object exists.
    /// </summary>
    IEnumerator headshotWaiter(float w)
    {
        GameObject 		headshotParent = GameObject.FindGameObjectWithTag("Headshot"); 

        if(headshotParent)
        { 
            GameObject 		headshotTemp = Instantiate(headshotText, headshotParent.transform.GetChild(0).transform.position, Quaternion.identity);

            headshotTemp.transform.parent = headshotParent.transform;
            headshotTemp.SetActive(true);

            yield return new WaitForSeconds(w);
            Destroy(headshotTemp);
        }


    }

    /// <summary>
    /// Timeline with w = 0.5: stopped and flinching at 0 s, fallToFace at 0.5 s, beginToCrawl at
    /// speed 0.75 at 0.8 s, crawl at speed 1.5 at 1.1 s; each step checks hitPoints so a death in
    /// between isn't overwritten.
    /// </summary>
    IEnumerator hitWaiter(float w, bool headShot)
    {
        agent.speed = 0;
        hitOnce = false;

        if (headShot)
        {
            transform.GetChild(0).GetComponent<Animation>().CrossFade("hit2", 0.1f);
        }
        else
        {
            transform.GetChild(0).GetComponent<Animation>().CrossFade("hit1", 0.1f);
        }
        yield return new WaitForSeconds(w);
        if (hitPoints > 0)
        {
            transform.GetChild(0).GetComponent<Animation>().CrossFade("fallToFace", 0.1f);
        }
        yield return new WaitForSeconds(0.3f);
        if (hitPoints > 0)
        {
            transform.GetChild(0).GetComponent<Animation>().CrossFade("beginToCrawl", 0.1f);
            agent.speed = 0.75f;
        }
        yield return new WaitForSeconds(0.3f);
        if (hitPoints > 0)
        {
            startCrawlAgain = true;
            transform.GetChild(0).GetComponent<Animation>().CrossFade("crawl", 0.1f);
            agent.speed = 1.5f;
        }
        

    }

    /// <summary>
    /// Holds the zombie still for w seconds after a flinch, then resumes running at speed 3.5 if it
    /// is still alive.
    /// </summary>
    IEnumerator runAgain(float w)
    {
        agent.speed = 0;
        yield return new WaitForSeconds(w);
        if (hitPoints > 0)
        {
            if (!transform.GetChild(0).GetComponent<Animation>().IsPlaying("zombieRun"))
            {
                transform.GetChild(0).GetComponent<Animation>().CrossFade("zombieRun", 0.3f);
            }

            transform.GetComponent<SWS.splineMove>().Stop();
            transform.GetComponent<SWS.splineMove>().enabled = false;
            agent.speed = 3.5f; 
        }

    }

    /// <summary>
    /// Waits for the hit clip before falling, then schedules removal.
    /// </summary>
    IEnumerator dieWaiter(float w)
    {
        yield return new WaitForSeconds(w);
        transform.GetChild(0).GetComponent<Animation>().CrossFade("fallToFace", 0.1f);

        transform.GetComponent<SWS.splineMove>().Stop();
        transform.GetComponent<SWS.splineMove>().enabled = false;
        StartCoroutine(destroyWaiter(4.0f));
    }

    /// <summary>
    /// Plays the death sound and hides the map marker at once, then destroys the object after w
    /// seconds.
    /// </summary>
    IEnumerator destroyWaiter(float w)
    {
        audioSource.clip = dieSound;
        audioSource.Play();
        gameObject.GetComponent<MapMarker>().isActive = false;
        yield return new WaitForSeconds(w);
        Destroy(gameObject);
    }
	
	/// <summary>
	/// Updates targetVisible, sightBlocked, playerIsBehind and attackHit; a zombie sees nothing
	/// during its first second after spawning.
	/// </summary>
	private void CanSeeTarget ()
	{

		if(spawnTime + 1 > Time.time)
			return;
		
		if(FPSPlayerComponent.GetComponent<FPSRigidBodyWalker>().capsule)
		{
			var targetDist = Vector3.Distance(transform.position + upVec * (eyeHeight), target.transform.position + upVec * (FPSPlayerComponent.GetComponent<FPSRigidBodyWalker>().capsule.height*0.25f));
			// The first time the player comes within listenRange this only sets heardPlayer and
			// returns, leaving targetVisible as it was for this pass.
			if(!heardPlayer && targetDist < listenRange)
			{							
				heardPlayer = true;
				return;
			}
			else if(targetDist < attackRange)
			{
				// A player leaning more than 0.1 beyond 2 units is aimed at by their base;
				// otherwise a player target gets the quarter-capsule eye height back.
				if(Mathf.Abs(FPSPlayerComponent.GetComponent<FPSRigidBodyWalker>().leanAmt) > 0.1f && targetDist > 2f && heardPlayer)
				{
					targetEyeHeight = 0;
				}
				if(Mathf.Abs(FPSPlayerComponent.GetComponent<FPSRigidBodyWalker>().leanAmt) < 0.1f || targetDist < 2)
				{
					if(target == FPSPlayerComponent.GetComponent<FPSRigidBodyWalker>().gameObject)
					{
						targetEyeHeight = FPSPlayerComponent.GetComponent<FPSRigidBodyWalker>().capsule.height*0.25f;
					}
				}
			}
		}

		
		if(target!=null)
		{	
			var aiPos 		= transform.position + upVec * (eyeHeight);							//	eye position of this zombie
			targetPos 		= target.transform.position + target.transform.up * targetEyeHeight;
			targetDistance	= Vector3.Distance(aiPos, targetPos);										//	distance from eye to target we're searching for
			targetDirection = (targetPos - aiPos).normalized;									//	normalized (length 1) direction from eye to target
			
			// Beyond attackRange the target counts as blocked and invisible without any raycast.
			if (targetDistance > attackRange)														//	target out of view distance
			{
				sightBlocked 	= true;
				
				targetVisible 	= false;
				
				return;
			}

			// Collects every hit on the search layers between the zombie's eye and the target
			// point.
			hits			= Physics.RaycastAll(aiPos, targetDirection, targetDistance, searchMask);	//	do a raycast along the direction from eye to target
			
			sightBlocked	= false;																	//	test for raycast hitting anything on its way to the target (visibility check)
			
			
			if(!heardPlayer)
			{
				Vector3 directionToTarget = (targetPos - aiPos).normalized;
				
				// Before the zombie has heard anything, a dot product below -0.45 (more than about
				// 117 degrees from forward) makes the target invisible.
				if(Vector3.Dot(directionToTarget, transform.forward) < -0.45f)
				{
					sightBlocked = true;
					playerIsBehind = true;
					
					targetVisible = false;
					
					return;
				}
			}
			
			playerIsBehind = false;
			
			
			// RaycastAll does not sort its hits, so the first array entry that either is the
			// player capsule outside the target or belongs to the target decides the result.
			for(var y = 0; y < hits.Length; y++)
			{
				if(!hits[y].transform.IsChildOf(target.transform) && hits[y].collider == FPSPlayerComponent.GetComponent<FPSRigidBodyWalker>().capsule)
				{
					sightBlocked = true;
					break;
				}
				else if(hits[y].transform.IsChildOf(target.transform)) {
					
					attackHit = hits[y];
					break;
				}
			}
		
			if (!sightBlocked)
			{
				targetVisible = true;																//	nothing blocked visibility, target is visible
                return;																				//	no use to continue function, target already visible!
			}
			else 																					//	sight blocked on way to target
			{
				targetVisible = false;
            }
            
            return;
		}
		
		//target invalid, no visibility
        targetVisible = false;																		
	}
	

	/// <summary>
	/// Plays one attack: a crawling zombie keeps its crawl clip, otherwise attack1 or attack2 is
	/// picked at random from 0 or 1.
	/// </summary>
	IEnumerator Shoot()
	{
		if(target.name != "FPS Player")
        {
		    agent.Resume();
        }
		
		
		
		if(!isDead)
		{
			agent.Stop();

            if (transform.GetChild(0).GetComponent<Animation>().IsPlaying("crawl"))
            {
                transform.GetChild(0).GetComponent<Animation>().CrossFade("crawl", 0.1f);
                audioSource.clip = attackSound;
                audioSource.Play();
            }
            else
            {
                var rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    transform.GetChild(0).GetComponent<Animation>().CrossFade("attack1", 0.1f);
                }
                else
                {
                    transform.GetChild(0).GetComponent<Animation>().CrossFade("attack2", 0.1f);
                }

                audioSource.clip = attackSound;
                audioSource.Play();
            }


            
		}
		
		
		// Only an FPS player target takes damage: 3 points each second, repeating while the zombie
		// lives and startShoot stays cleared, which holds while the target stays in range.
		if(!isDead && target.name == "FPS Player" && !startShoot)
		{
			
			yield return new WaitForSeconds(1.0f);
			FPSPlayerComponent.ApplyDamage(damageAmt, myTransform, isMeleeAttack);
			StartCoroutine(Shoot());
		}
		
	}
	
	/// <summary>
	/// Picks the nearest "Player"-tagged object by squared distance, which orders objects the same
	/// as true distance without a square root; with no tagged objects the target stays unchanged.
	/// </summary>
	public void checkTarget()
	{
		float 			bestDis = Mathf.Infinity;
		GameObject[] result = GameObject.FindGameObjectsWithTag ("Player");

		foreach(GameObject go in result)
		{
			var dist = (go.transform.position - transform.position).sqrMagnitude;
 
			if (dist < bestDis)
			{
				bestDis = dist;
				
				target = go;
                // A target other than the FPS player is attacked from 1.5 units instead of 2.
                if (target.name != "FPS Player")
                {
				    shootRange 		= 1.5f;
                }
                else
                {
				    shootRange 		= 2f;
                }
            }
		}
	}
}

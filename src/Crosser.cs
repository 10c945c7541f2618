/*
 * Animates a road crosser that jumps in a loop once the player's car comes near. Update waits
 * until the car is within a random z distance, then fires "StartJump"; animation events drive the
 * rest: "StartJumpEnded" applies the jump, landing on a non-AI collider fires "EndJump", and
 * "EndJumpEnded" schedules the next jump after a random delay. The first hit by an object on the
 * "AI" layer kills the crosser, pays coins and updates the run count; a "Water" layer trigger
 * plays a splash once.
 */
using UnityEngine;
using LanteNo;

public class Crosser : MonoBehaviour {

	public GameObject Player {
		get; set;
	}

	[SerializeField]
	private float minJumpDelay = 0.5f;
	[SerializeField]
	private float maxJumpDelay = 1.5f;

	[SerializeField]
	private float movementDelta;
	[SerializeField]
    private int minCoinsPrize = 2;
    [SerializeField]
    private int maxCoinsPrize = 4;
	[SerializeField]
    private string dyingSfx;
	[SerializeField]
    private float jumpAnimationSpeed = 1;
	[SerializeField]
    private float jumpTime = 1;
	[SerializeField]
    private float firstJumpMinDistanceToPlayer = 35;
	[SerializeField]
    private float firstJumpMaxDistanceToPlayer = 55;
	[SerializeField]
    private ParticleSystem waterParticlesEmitter;

	/// <summary>
	/// Set on the first AI hit; it blocks further prizes, and Jump applies no more force
	/// afterwards.
	/// </summary>
	private bool alreadyGavePrize;
	private Animator animator;
	private bool startedJumping;
	private bool fellIntoWater;
	/// <summary>
	/// Rolled once in Start, so each crosser starts jumping at its own range.
	/// </summary>
	private float thisCrosserDistanceForFirstJump;

	// Use this for initialization
	void Start () {
		alreadyGavePrize = false;
		startedJumping = false;
		animator = GetComponent<Animator>();
		animator.speed = jumpAnimationSpeed;
		fellIntoWater = false;

		thisCrosserDistanceForFirstJump = Random.Range(firstJumpMinDistanceToPlayer, firstJumpMaxDistanceToPlayer);
	}
	
	// Update is called once per frame
	void Update () {
		if(!startedJumping) {
			if (Player != null) {
                // Only z distance counts: crosser at z 100, car at z 60 and threshold 45 give 40 <
                // 45, so jumping starts.
                if(Mathf.Abs(gameObject.transform.position.z - Player.gameObject.transform.position.z) < thisCrosserDistanceForFirstJump) {
					startedJumping = true;
					StartJumping();
				}
			}else{
				// Retried every frame until the drive manager has a car.
				Player = Singleton<GameManager>.Instance.DriveManager.Car;
			}
		}
	}

	private void StartJumping() {
        animator.SetTrigger("StartJump");
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!alreadyGavePrize)
        {
            if (LayerMask.LayerToName(collision.gameObject.layer) == "AI")
            {
                // An object on the "AI" layer is expected to carry a CarRespawner.
                CarRespawner carRespawner = collision.gameObject.GetComponent<CarRespawner>();
                carRespawner.EmitCoinParticles();
                if (!string.IsNullOrEmpty(dyingSfx))
                {
                    AudioController.Play(dyingSfx);
                }
                // Freezing the body and making the collider a trigger stops further pushes while
                // "Dead" plays; water triggers can still be caught.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().isKinematic = true;
                GetComponent<Collider>().isTrigger = true;
                alreadyGavePrize = true;
                GiveCoins();
                animator.SetTrigger("Dead");

                RunStatus.IncreaseCrossersHit();

            }
            else
            {
                if (startedJumping)
                {
                    // On landing the horizontal velocity is zeroed and the vertical part kept.
                    GetComponent<Rigidbody>().velocity = new Vector3(0.0f, GetComponent<Rigidbody>().velocity.y, 0.0f);
                    animator.SetTrigger("EndJump");
                }
            }
            
        }
    }

    public void OnTriggerEnter(Collider collider) {
        if (LayerMask.LayerToName(collider.gameObject.layer) == "Water" && !fellIntoWater && Singleton<GameManager>.Instance.DriveManager.Car != null) {
			AudioController.Play("WaterSplash");
			waterParticlesEmitter.Play();
			waterParticlesEmitter.transform.parent = null;

			fellIntoWater = true;
		}
    }

	private void Jump() {
		if(!alreadyGavePrize) {
			Vector3 jump = transform.forward;
	        // Horizontal speed covers movementDelta in jumpTime, and an upward speed of g *
	        // jumpTime / 2 brings the body back to its start height after jumpTime; jumpTime 1
	        // with gravity -9.81 gives 4.905 m/s up.
	        jump *= (movementDelta/jumpTime);
	        jump.y = -Physics.gravity.y * jumpTime / 2.0f;
	        
	        GetComponent<Rigidbody>().AddForce(jump, ForceMode.VelocityChange);
		}
    }

    private void GiveCoins() {
        // Integer Random.Range excludes the upper bound, hence the +1; defaults give 2, 3 or 4
        // coins.
        int coins = Random.Range(minCoinsPrize, maxCoinsPrize + 1);

        RunStatus.IncreaseTotalCoins(coins);

        AudioController.Play("GetCoinPerHittingCrosser");
        PlayerStatus.IncreaseCoins(coins);
        Singleton<HudManager>.Instance.UpdateCoins(true);
    }

	/// <summary>
	/// Receives animation events by name, so these strings must match the clips' event parameters.
	/// </summary>
	private void OnAnimationEvent(string eventName) {
		if(eventName == "StartJumpEnded") {
			Jump();

            AudioController.Play("CrosserJumping");
        }
        else if (eventName == "EndJumpEnded") {
			// Invoke finds StartJumping by name; the default delay lies between 0.5 and 1.5 s.
			Invoke("StartJumping", Random.Range(minJumpDelay, maxJumpDelay));
		}
	}

	void OnDestroy() {
		if (waterParticlesEmitter != null && waterParticlesEmitter.transform.parent == null) {
			Destroy(waterParticlesEmitter.gameObject);
		}
	}
}

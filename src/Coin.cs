/*
 * Snaps a pickup onto the ground at start. When an object on the "AI" layer enters its trigger, it
 * plays effects, adds one coin to the player and run totals, and destroys itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    [SerializeField] private float height = 0.2f;

    public void Start()
    {
        RaycastHit raycastHit;

        // The ray starts one unit above and reaches 10 units, so ground up to 9 units below is
        // found; on a miss the position is left as placed.
        if (Physics.Raycast(transform.position + Vector3.up, Vector3.down, out raycastHit, 10.0f))
        {
            transform.position = new Vector3(transform.position.x, raycastHit.point.y + height, transform.position.z);
        }
    }

    public void OnTriggerEnter(Collider collider)
    {
        if(LayerMask.LayerToName(collider.gameObject.layer) == "AI")
        {

            // Assumes the collider sits two levels below an object carrying a CarRespawner.
            collider.transform.parent.transform.parent.gameObject.GetComponent<CarRespawner>().EmitCoinParticles();

			AudioController.Play( "PickupCoin" );
			PlayerStatus.IncreaseCoins( 1 );
			Singleton <HudManager>.Instance.UpdateCoins( true );
			RunStatus.IncreaseCollectedCoins();
			RunStatus.IncreaseTotalCoins();
			
			Destroy( gameObject );
		}
	}
}

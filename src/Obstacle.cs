/*
 * Records this object as the drive's last hit, once per activation, on its first collision with an
 * object tagged "AI".
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    private bool alreadyCollided;

    void OnCollisionEnter(Collision collision)
    {
        if(!alreadyCollided && collision.gameObject.tag == "AI")
        {
            alreadyCollided = true;

            Singleton <GameManager>.Instance.DriveManager.LastCollidedObject = gameObject;
        }
    }

    void OnDisable()
    {
        // Clears the flag so a pooled or reactivated obstacle can report a hit again.
        alreadyCollided = false;
    }
}

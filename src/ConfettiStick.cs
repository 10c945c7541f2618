/*
 * When an "AI" layer object passes through its trigger, it compares the current drive distance
 * with the stored hi-score and plays either the score effects or the record effects plus the score
 * effects.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ConfettiStick : MonoBehaviour 
{
	[SerializeField]
	private ParticleSystem scoreParticles;
	
	[SerializeField]
	private ParticleSystem recordParticles;
	
	
	private void OnTriggerEnter( Collider collider )
	{
		if( collider.gameObject.layer == LayerMask.NameToLayer( "AI" ) )
		{
			// Equal distance counts as no record, since the comparison is strictly greater.
			if ( Singleton <DriveManager>.Instance.CurrentDistance > PlayerStatus.GetHiScore() )
			{
				PlayHiScoreParticles();
			}
			else
			{
				PlayScoreParticles();
			}
		}
	}

    public void PlayScoreParticles()
    {
        AudioController.Play("Score", Camera.main.transform.position, null);
        scoreParticles.Play();
    }

	public void PlayHiScoreParticles()
    {
        // The record sound plays, and then both particle systems start together.
        AudioController.Play("RecordScore", Camera.main.transform.position, null);
		recordParticles.Play();
        scoreParticles.Play();
    }
}

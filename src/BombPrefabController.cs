using UnityEngine;

public class BombPrefabController : MonoBehaviour {

	
	
	public GameObject explosion;

	// Individual effects that are spawned when destroyed
	public ParticleSystem[] effects;
	
	public void DoDestroy()
	{
		// Create an explosion object and set it to the same
		// position as the bomb
		GameObject exp = Instantiate(explosion, transform.position, transform.rotation);
		
		// The explosion object is removed after half a second, whatever its own length.
		Destroy(exp, .5f);
		
		// Clean up
		foreach (ParticleSystem particle in effects) 
		{
			// Detach so that they don't get destroyed after our parent is destroyed
			particle.transform.parent = null;

			// Stop emitting particles
			particle.Stop();

			// Because they currently have a non-scaled lifetime, they will stick around
			// different amounts depending on the scale of the object at the time they are created.
			// For more details see: http://forum.unity3d.com/threads/clone-prefab-with-changed-localscale-as-a-child.138166/#post-1165126
			
			// Destroy them after their maximum lifetime has elapsed
			Destroy(particle.gameObject, 1f);
		}

		// Destroy ourselves
		Destroy(gameObject,.05f);
	}

}

using UnityEngine;

public class CollisionSound : MonoBehaviour
{
	private void OnCollisionEnter(Collision collision)
	{
		// Needs an AudioSource here; each new contact restarts the clip.
		base.GetComponent<AudioSource>().Play();
	}
}

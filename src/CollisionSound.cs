/*
 * Plays the attached AudioSource whenever this object starts a collision.
 */
using UnityEngine;

public class CollisionSound : MonoBehaviour
{
	private void OnCollisionEnter(Collision collision)
	{
		GetComponent<AudioSource>().Play();
	}
}

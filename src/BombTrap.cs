/*
 * Waits a delay, drops the child "Sphere" by making its Rigidbody non-kinematic, then tilts it 3
 * degrees about X every 0.1 seconds until rotating throws.
 */
using System.Collections;
using UnityEngine;

public class BombTrap : MonoBehaviour
{
	public float _delayTimer;
	private Transform _body;

	public void Init(int index)
	{
		// Index 1 gives no delay; index 3 gives 2 × 0.4–0.7, so 0.8–1.4 seconds.
		_delayTimer = (index - 1) * Random.Range(0.4f, 0.7f);
		_body = transform.Find("Sphere");
		StartCoroutine(Go());
	}

	public void Init(float delayTimer)
	{
		_delayTimer = delayTimer;
		_body = transform.Find("Sphere");
		StartCoroutine(Go());
	}

	private IEnumerator Go()
	{
		yield return new WaitForSeconds(_delayTimer);
		_body.GetComponent<Rigidbody>().isKinematic = false;
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			try
			{
				_body.Rotate(-3f, 0f, 0f);
			}
			catch
			{
				break;
			}
		}
	}
}

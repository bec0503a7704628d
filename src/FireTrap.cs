/*
 * Runs a repeating fire burst after a start delay. Each cycle waits _loopTimer seconds, plays both
 * fire particle systems and enables the box collider for one second. Setup comes from Init, which
 * also staggers the delay by index, or from Start when Init has not run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireTrap : MonoBehaviour
{
    public GameObject _fireParticle;
    public GameObject _fireParticle2;

    public float _loopTimer;
    public float _delayTimer;

    ParticleSystem _particle;
    ParticleSystem _particle2;
    Coroutine _coroutine;
    BoxCollider _boxCollider;

	bool init;

	public void Init( int index )
	{
        init = true;
        // Index 1 gives no delay, while index 3 gives 2 × 0.4–0.7, so 0.8–1.4 seconds.
        _delayTimer = (index - 1) * Random.Range(0.4f, 0.7f);

        _boxCollider = GetComponent<BoxCollider>();

        _particle = _fireParticle.GetComponent<ParticleSystem>();
        _particle2 = _fireParticle2.GetComponent<ParticleSystem>();

        _particle.Stop();
        _particle2.Stop();
        _coroutine = StartCoroutine(DoLoop());
    }

    void Start()
    {
	    // Skips setup that Init has already done.
	    if( init )
            return;

        _boxCollider = GetComponent<BoxCollider>();

        _particle = _fireParticle.GetComponent<ParticleSystem>();
        _particle2 = _fireParticle2.GetComponent<ParticleSystem>();

        _particle.Stop();
        _particle2.Stop();
        _coroutine = StartCoroutine(DoLoop());
    }

    IEnumerator DoLoop()
    {
        yield return new WaitForSeconds(_delayTimer);
        while( true )
        {
            yield return new WaitForSeconds(_loopTimer);
            _particle.Play();
            _particle2.Play();
            _boxCollider.enabled = true;
            yield return new WaitForSeconds(1.0f);
            _boxCollider.enabled = false;

        }
    }
}

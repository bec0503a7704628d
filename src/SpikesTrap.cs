/*
 * Thrusts the child named Spikes to local X 0.7 and pulls it back to 1.56 after 0.2 seconds. After
 * a start delay, this repeats every 1.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SpikesTrap : MonoBehaviour
{
    public float _delayTimer;

    Transform _spikes;
    public void Init( int index )
    {
        _delayTimer = (index - 1) * Random.Range(0.4f, 0.7f);
    }

    void Start()
    {
        _spikes = transform.Find("Spikes");

        // Init must come before this for its delay to count, since the coroutine reads _delayTimer
        // here at its first wait.
        StartCoroutine(DoSpike());
    }

    IEnumerator DoSpike()
    {
        yield return new WaitForSeconds(_delayTimer);
        while(true)
        {
            _spikes.DOLocalMoveX(0.7f, 0.1f);
            yield return new WaitForSeconds(0.2f);

            _spikes.DOLocalMoveX(1.56f, 0.1f);

            yield return new WaitForSeconds(1.0f);
        }
    }
}

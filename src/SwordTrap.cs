/*
 * After a start delay, each cycle waits _loopTimer, enables the box collider and grows swordBody
 * to Y scale 2 in 0.1 seconds. It shrinks it back to 0 after 0.3 seconds and disables the collider
 * once the shrink ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SwordTrap : MonoBehaviour
{

    public float _loopTimer;
    public float _delayTimer;

    Transform _body;

    Vector3 _startScale;
    Vector3 _endScale;


    public void Init( int index )
    {
        _delayTimer = (index - 1) * Random.Range(0.4f, 0.7f);
    }

    void Start()
    {
        _startScale = new Vector3(1, 0, 1);
        _endScale = new Vector3(1, 1, 1);

        _body = transform.Find("swordBody");

        StartCoroutine(DoSword());
    }

    IEnumerator DoSword()
    {
        yield return new WaitForSeconds(_delayTimer);
        while( true )
        {
            yield return new WaitForSeconds(_loopTimer);
            GetComponent<BoxCollider>().enabled = true;
            _body.DOScaleY(2.0f, 0.1f);

            yield return new WaitForSeconds(0.3f);
            _body.DOScaleY(0.0f, 0.1f);
            // Waits out the 0.1-second shrink so the collider stays on until the blade has fully
            // retracted.
            yield return new WaitForSeconds(0.1f);

            GetComponent<BoxCollider>().enabled = false;
        }
    }
}

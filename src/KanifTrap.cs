/*
 * Drops the child named kanif to local Y 0.1 in 0.1 seconds, then raises it to 1.5 over 1.5
 * seconds. After a start delay, this repeats every 1.9 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class KanifTrap : MonoBehaviour
{

    public float _delayTimer;

    Transform _body;

    public void Init(int index)
    {
        _delayTimer = (index - 1) * Random.Range(0.4f, 0.7f);

        _body = transform.Find("kanif");

        StartCoroutine(Go());
    }
	
	/// <summary>
	/// Uses the given delay as it is, unlike the index overload, which staggers it.
	/// </summary>
	public void Init(float delayTimer)
    {
        _delayTimer = delayTimer;

        _body = transform.Find("kanif");

        StartCoroutine(Go());
    }

    IEnumerator Go()
    {
        yield return new WaitForSeconds(_delayTimer);

        while( true )
        {
            _body.DOLocalMoveY(0.1f, 0.1f);
            yield return new WaitForSeconds(0.2f);

            _body.DOLocalMoveY(1.5f, 1.5f);

            yield return new WaitForSeconds(1.7f);
        }
    }
}

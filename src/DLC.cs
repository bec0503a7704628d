/*
 * Shows one character model from _dlcPlayers and drives its optional trail Animator through two
 * bools. InitPlayer must run first, since every other method uses _nowPlayer, and Doing and Pause
 * use the trail it finds.
 */
using System.Collections.Generic;
using UnityEngine;

public class DLC : MonoBehaviour
{
    public List<GameObject> _dlcPlayers;
    GameObject _trail;
    Animator _animator;
    GameObject _nowPlayer;

    public void InitPlayer(int dlcPlayer)
    {
        for(int i=0;i<_dlcPlayers.Count;i++)
        {
            _dlcPlayers[i].SetActive(false);
        }
        _nowPlayer = _dlcPlayers[dlcPlayer];
        _nowPlayer.SetActive(true);
        try
        {
            // Find returns null when no child is named trail, and reading gameObject from null
            // throws; the catch then leaves _trail null, so Doing and Pause do nothing for that
            // model.
            _trail =_nowPlayer.transform.Find("trail").gameObject;
            _animator = _trail.GetComponent<Animator>();
        }
        catch
        {
            _trail = null;
        }
    }
    public void ChangeState()
    {
        // Each Euler angle lies in 0 to 360, so the sum is 0 to 720 and only sums below 33 take
        // Doing: x 10 and z 20 give 30 and call Doing, while x 350 calls Pause.
        float rotation = transform.eulerAngles.x+transform.eulerAngles.z;
        if(rotation>-90&&rotation<33)
        {
            Doing();
        }
        else
        {
            Pause();
        }

    }
    public void Doing()
    {
        if (_trail == null)
        {
            return;
        }
        _animator.SetBool("doing", false);
        _animator.SetBool("pause", true);
    }
    public void Pause()
    {
        if (_trail == null)
        {
            return;
        }
        _animator.SetBool("doing", true);
        _animator.SetBool("pause", false);
    }
    public void Death()
    {
        _nowPlayer.SetActive(false);
    }
    public void Resurgence()
    {
        _nowPlayer.SetActive(true);
    }
    public void Fall()
    {

        // The copy gets a Rigidbody so physics makes it drop, while the live model stays in place.
        GameObject body= Instantiate(_nowPlayer, transform.position,transform.rotation);
        body.AddComponent<Rigidbody>();
        body.transform.localScale = new Vector3(0.38f, 0.38f, 0.38f);
    }

}

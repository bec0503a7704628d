/*
 * Drives a camera rig whose first child is the camera. Init starts a wide, slowly turning menu
 * view, and RestartGame switches to a close view for play. During play, DoUpdate keeps the rig at
 * the player's height and turns it in step with the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoCamera : MonoBehaviour
{
    private float _timer;
    private float _oldY;
    private Transform _camera;
    private Coroutine _coroutine;
    public void Init(Vector3 roleP)
    {
        _timer = 0;
        _oldY = roleP.y;
        _camera = this.transform.GetChild(0);
        ReturnIndex();
    }
    public void RestartGame()
    {
        this.transform.rotation = Quaternion.identity;
        _camera.position = new Vector3(-8.22f, 6.01f, 8.17f);
        _camera.GetComponent<Camera>().orthographicSize = 4.87f;
        // Ends the menu rotation started by ReturnIndex.
        StopCoroutine(_coroutine);
    }

    public void ReturnIndex()
    {
        // The wide menu view. RestartGame swaps to the close gameplay view.
        _camera.position = new Vector3(-14, 21.23f , 13.95f);
        _camera.GetComponent<Camera>().orthographicSize = 21.15f;
        _coroutine = StartCoroutine(RotateCamera());
    }
    public void DoUpdate(Vector3 roleP)
    {
        _timer += Time.deltaTime;

        Vector3 newPos = this.transform.position + new Vector3(0, roleP.y-_oldY, 0);
        _oldY = roleP.y;
        this.transform.position = newPos;
        if (_timer > 8)
        {
            _timer -= 8;
        }
        else
        {
            // Turns -45 degrees per second, or -360 over eight seconds, matching four 90-degree
            // turns of two seconds each in RoleController.
            float t = _timer * (-45);
            this.transform.rotation = Quaternion.Euler(new Vector3(0, t, 0));
        }
    }
    private IEnumerator RotateCamera()
    {
        // t only grows from 0, so the loop runs until the coroutine is stopped, turning 10 degrees
        // per second.
        for (float t = 0; t>-1; t+= Time.deltaTime)
        {   
            yield return null;
            transform.Rotate(0, 10 * Time.deltaTime, 0);
        }

    }

}

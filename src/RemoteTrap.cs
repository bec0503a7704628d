/*
 * Spins the child named center about Z at _speed degrees per second, starting from the angle given
 * to Init.
 */
using UnityEngine;

public class RemoteTrap : MonoBehaviour
{
    public float _speed;

    Transform _center;
    bool _go;

    public void Init(int remote)
    {
        _center = transform.Find("center");
        _center.Rotate(0, 0, remote);

        _go = true;
    }

    void FixedUpdate()
    {
        if( _go )
            _center.Rotate(0, 0, Time.deltaTime * _speed);
    }
}

/*
 * Spins the object about Y at one degree per second.
 */
using UnityEngine;

public class NinJaMoney : MonoBehaviour {

    private void FixedUpdate()
    {
        transform.Rotate(0, 1f * Time.deltaTime, 0);
    }

}

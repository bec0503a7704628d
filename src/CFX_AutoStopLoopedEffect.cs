/*
 * Counts down effectDuration from each enable, then stops the particle system and its children
 * once and disables a CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {
    public float effectDuration = 2.5f;

    private float d;

    void OnEnable(){
        d = effectDuration;
    }

    void Update () {
        // After firing, d stays non-positive, so nothing repeats until the object is enabled
        // again.
        if(d > 0) {
            d -= Time.deltaTime;

            if(d <= 0) {
                GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate translateScript = gameObject.GetComponent<CFX_Demo_Translate>();
                if (translateScript != null) {
                    translateScript.enabled = false;
                }
            }
        }
    }
}

/*
 * Moves the player along the course built by AutoRoad and reacts to what it touches. Every two
 * seconds DoUpdate asks AutoRoad for a new floor, turns the player a quarter turn and sets the
 * next target 6 units on and 2.3 up in the next heading. In between, the player slides and spins
 * toward that target. OnTriggerEnter marks tiles as reached, collects money and power-ups, and
 * settles trap hits through fast mode, the shield or death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoleController : MonoBehaviour
{
    public Transform _shield;
    public GameObject _shieldBreak;
    public int _moneyGain;
    public float _timer;
    public float _effect_shield_timer;
    private AutoRoad _autoRoad;

    private Vector3 _pos;
    private Vector3 _targetPos;
    private int _changeIndex;
    private bool _shielding;
    private Coroutine _coroutine_shield;
    private Dictionary<int, UnityEngine.Events.UnityAction> _changePosAction = new Dictionary<int, UnityEngine.Events.UnityAction>();

    /// <summary>
    /// Must run once per component, because a second call would Add the same keys and throw. The
    /// first target heads toward -z, matching the first floor that AutoRoad builds.
    /// </summary>
    public void Init(AutoRoad autoRoad,int dlcPlayer)
    {
        _shielding = false;
        _autoRoad = autoRoad;
        _timer = 0;
        _changeIndex = 0;

        _pos = new Vector3(-3, 0.35f, 3);
        _targetPos = _pos + new Vector3(0, 2.3f, -6);
        _changePosAction.Add(0, this.changeTargetCase0);
        _changePosAction.Add(1, this.changeTargetCase1);
        _changePosAction.Add(2, this.changeTargetCase2);
        _changePosAction.Add(3, this.changeTargetCase3);
    }
    /// <summary>
    /// The player climbs 2.3 per segment while the tiles rise 2.2; touching each side tile lowers
    /// the target by 0.1 to close the gap. _changeIndex cycles 1, 2, 3, 0, so the headings follow
    /// AutoRoad's builders.
    /// </summary>
    public void DoUpdate()
    {
        _timer += Time.deltaTime;
        if (_timer > 2)
        {
            _timer -= 2;
            _changeIndex++;
            if (_changeIndex > 3)
            {
                _changeIndex = 0;
            }
            _autoRoad.BurnFloor();
            this.transform.rotation = Quaternion.Euler(this.transform.rotation.eulerAngles + new Vector3(0, -90, 0));
            _changePosAction[_changeIndex]();
        }
        else
        {
            // Reaches _targetPos as _timer nears 2, while spinning -720 degrees per second about
            // x.
            this.transform.position = Vector3.Lerp(_pos, _targetPos, _timer / 2);
            transform.Rotate(-720*Time.deltaTime, 0, 0);
        }
    }
    private void changeTargetCase0()
    {
        _pos = _targetPos;
        _targetPos = _pos + new Vector3(0, 2.3f, -6);
    }
    private void changeTargetCase1()
    {
        _pos = _targetPos;
        _targetPos = _pos + new Vector3(6, 2.3f, 0);
    }
    private void changeTargetCase2()
    {
        _pos = _targetPos;
        _targetPos = _pos + new Vector3(0, 2.3f, 6);
    }
    private void changeTargetCase3()
    {
        _pos = _targetPos;
        _targetPos = _pos + new Vector3(-6, 2.3f, 0);
    }
    public Vector3 GetRolePosition()
    {
        return this.transform.position;
    }
    private void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            case "sideroad":
                // The "did" name tells AutoRoad.DequeueRoad that this tile was reached; clearing
                // the tag stops the same side tile from lowering the target a second time.
                other.name = "did";
                other.tag = "Untagged";
                _targetPos.y -= 0.1f;
                break;
            case "road":
                other.name = "did";
                break;
            case "money":
                // Hides the coin at once but keeps the object for a second so its sound can play.
                Destroy(other.transform.GetChild(0).gameObject);
                other.GetComponent<AudioSource>().Play();
                Destroy(other.gameObject,1f);
                GameManager._instance.AddMoney(_moneyGain);
                break;
            case "fast":
                Destroy(other.gameObject);
                if (!GameManager._instance._dofast)
                {
                    GameManager._instance.Dofast();
                }
                break;
            case "trap":
                Destroy(other.GetComponent<Rigidbody>());
                // Fast mode and a shield both break the trap, showing its "break" child unparented
                // for one second. The player dies only when neither is active.
                if (GameManager._instance._dofast)
                {
                    Debug.Log(other.name);
                    Transform nextObj = other.transform.Find("break");
                    nextObj.parent = null;
                    nextObj.gameObject.SetActive(true);
                    Destroy(nextObj.gameObject,1);
                    Destroy(other.gameObject);
                }
                else if (_shielding)   //护盾判断
                {
                    RemoveShield();
                    Transform nextObj = other.transform.Find("break");
                    nextObj.SetParent(null);
                    nextObj.gameObject.SetActive(true);
                    Destroy(other.gameObject);
                    Destroy(nextObj.gameObject,1 );
                }
                else
                {
                    // Prevents a second death while the player is already dead.
                    if (GameManager._instance._isDeath)
                    {
                        return;
                    }
                    Transform nextObj =  other.transform.Find("dead");
                    try
                    {
                        nextObj.SetParent(null);
                        
                    }
                    catch { }
                    try
                    {
                        Destroy(nextObj.gameObject, 1);
                        nextObj.gameObject.SetActive(true);
                    }
                    catch { }

                    GameManager._instance.Death();
                    Destroy(other.gameObject);
                }
                break;
            case "shield":
                GetShield();
                Destroy(other.gameObject);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Picking up a shield while one is active does nothing, so the running timer is not restarted.
    /// </summary>
    public void GetShield()
    {
        Debug.Log("吃到护盾");
        if (!_shielding)
        {
            DoShield();
        }
    }
    private void DoShield()
    {
        _shielding = true;
        if (_coroutine_shield != null)
        {
            StopCoroutine(_coroutine_shield);
        }
        _coroutine_shield = StartCoroutine(ShieldAttenuation());
        _shield.GetComponent<Animator>().SetTrigger("burn");
    }
    private void RemoveShield()
    {
        /*
         * 护盾归0， removeattenuation
         */
        _shielding = false;
        try
        {
            StopCoroutine(_coroutine_shield);
        }
        catch
        {
        }
        _shield.GetComponent<Animator>().SetTrigger("break");
        _shieldBreak.SetActive(true);
        _shieldBreak.GetComponent<ParticleSystem>().Play();
        _shieldBreak.GetComponent<AudioSource>().PlayScheduled(0.3);
    }
    /// <summary>
    /// Keeps the shield for _effect_shield_timer seconds in total; with 10, that is a wait of 7 and
    /// then 3.
    /// </summary>
    private IEnumerator ShieldAttenuation()
    {
        yield return new WaitForSeconds(_effect_shield_timer-3);
        yield return new WaitForSeconds(3);
        RemoveShield();
    }
}

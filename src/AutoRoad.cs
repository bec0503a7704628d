/*
 * Builds the staircase course ahead of the player and tears it down behind. Each BurnFloor call
 * lays one straight segment of eleven tiles, turning a quarter turn each time through four
 * builders chosen by a floor counter, then drops money at the segment end, places traps on chosen
 * tiles and stacks four tower pieces. Built tiles go into a queue. Once DequeueRoad is started it
 * hands the oldest tile to GameManager at a fixed interval and calls FallToDeath when the next
 * tile has not been renamed "did" by the player's trigger. Init must run first, since it builds
 * the trap patterns and registers the builders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoRoad : MonoBehaviour
{
    public GameObject _road;
    public GameObject _sideRoad;
    public GameObject _money;
    public GameObject _fireTrap;
    public GameObject _remoteTrap;
    public GameObject _swordTrap;
    public GameObject _kanifTrap;
    public GameObject _spikesTrap;
    public GameObject _bombTrap;
    public GameObject _blueScroll;
    public GameObject _redScroll;
    /// <summary>
    /// Only the first entry is instantiated by BurnFloor.
    /// </summary>
    public List<GameObject> _towerList;

    /// <summary>
    /// End point of the last tile placed; each builder moves on from here, so segments join end to
    /// end.
    /// </summary>
    private Vector3 _roadPos;
    private Coroutine _coroutine;
    /// <summary>
    /// Height and yaw for the next tower piece; each piece goes 5 higher and a further 90 degrees
    /// round.
    /// </summary>
    private float _roadY;
    private float _roadRY;
    /// <summary>
    /// Floors built so far. BurnFloor increments it before the builder runs, so MapTrap sees 1 on
    /// the first floor.
    /// </summary>
    private int _level;
    /// <summary>
    /// Seconds between tile removals in DequeueRoad.
    /// </summary>
    public float _roadDestoryTime;
    /// <summary>
    /// Every tile and side tile in build order, oldest first; DequeueRoad consumes it from the
    /// front.
    /// </summary>
    private Queue<GameObject> _roadQueue = new Queue<GameObject>();
    /// <summary>
    /// Traps placed on tiles, oldest first; MapTrap keeps at most ten.
    /// </summary>
    private Queue<GameObject> _effectQueue = new Queue<GameObject>();
    private Queue<GameObject> _towerQueue = new Queue<GameObject>();
    /// <summary>
    /// Maps the floor number modulo 4 to the builder for that heading.
    /// </summary>
    private Dictionary<int, UnityEngine.Events.UnityAction> _roadBurnDic = new Dictionary<int, UnityEngine.Events.UnityAction>();
    /// <summary>
    /// Trap prefabs in the order that the switch cases in RangeTrapTransform rely on.
    /// </summary>
    private List<GameObject> TrapList;
    /// <summary>
    /// Must run once per component, because a second call would Add the same dictionary keys and
    /// throw. The three BurnFloor calls build three floors ahead before play starts, and the first
    /// of them gets the fixed opening trap.
    /// </summary>
    public void Init()
    {
        DoDfs();      //先给trap列表赋值
        _roadY = 10;
        _roadRY = 0;
        // Lines up with the player's start (-3, 0.35, 3) in RoleController, lowered to tile
        // height.
        _roadPos = new Vector3(-3, -0.1f, 3);
        _roadBurnDic.Add(0, this.RoadBurn0);
        _roadBurnDic.Add(1, this.RoadBurn1);
        _roadBurnDic.Add(2, this.RoadBurn2);
        _roadBurnDic.Add(3, this.RoadBurn3);
        BurnFloor();
        BurnFloor();
        BurnFloor();
    }
    public void BurnFloor()
    {
        // Example: with _level 0 this runs RoadBurn0 and _level becomes 1; the fifth call, at
        // _level 4, runs RoadBurn0 again, so headings cycle -z, +x, +z, -x.
        _roadBurnDic[((_level++) % 4)]();
        for (int i = 1; i <= 4; i++)
        {
            int t = UnityEngine.Random.Range(0, 2);
            _towerQueue.Enqueue(Instantiate(_towerList[0], new Vector3(0, _roadY, 0), Quaternion.Euler(0, _roadRY, 0)));
            _roadY += 5f;
            _roadRY += 90;
        }
        // Four pieces are added per call, so from the second call on the two oldest are destroyed,
        // leaving six.
        while (_towerQueue.Count > 6)
        {
            Destroy(_towerQueue.Dequeue());
        }
    }
    /// <summary>
    /// Lays a segment heading toward -z: a first tile 0.75 on, nine more at 0.5 spacing, then the
    /// side tile 0.75 further, each 0.2 higher than the last. That is 6 units along and 2.2 up,
    /// matching one two-second move of the player. tenList ends with eleven slots: tiles at 0 to 9
    /// and the side tile at 10.
    /// </summary>
    private void RoadBurn0()
    {
        List<Transform> tenList = new List<Transform>();
        _roadPos += new Vector3(0, 0.2f, -0.75f);
        GameObject _newRoad = Instantiate(_road, this.transform);
        tenList.Add(_newRoad.transform);
        _roadQueue.Enqueue(_newRoad);
        _newRoad.transform.position = _roadPos;
        for (int i = 0; i < 9; i++)
        {
            _roadPos += new Vector3(0, 0.2f, -0.5f);
            _newRoad = Instantiate(_road, this.transform);
            tenList.Add(_newRoad.transform);
            _roadQueue.Enqueue(_newRoad);
            _newRoad.transform.position = _roadPos;
        }
        _roadPos += new Vector3(0, 0.2f, -0.75f);
        _newRoad = Instantiate(_sideRoad, this.transform);
        // Turns the side tile to face this heading; the other builders use their own angles.
        _newRoad.transform.Rotate(0, -180, 0);
        // The money sits 0.5 above the side tile and is not queued, so DequeueRoad never removes
        // it.
        GameObject _newMoney = Instantiate(_money, this.transform);
        _newMoney.transform.position = _roadPos + new Vector3(0, 0.5f, 0);

        tenList.Add(_newRoad.transform);
        _roadQueue.Enqueue(_newRoad);
        _newRoad.transform.position = _roadPos;
        MapTrap(tenList);
    }
    /// <summary>
    /// Same layout as RoadBurn0, heading toward +x.
    /// </summary>
    private void RoadBurn1()
    {
        List<Transform> tenList = new List<Transform>();
        _roadPos += new Vector3(0.75f, 0.2f, 0);
        GameObject _newRoad = Instantiate(_road, this.transform);
        tenList.Add(_newRoad.transform);
        _roadQueue.Enqueue(_newRoad);
        _newRoad.transform.position = _roadPos;
        _newRoad.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        for (int i = 0; i < 9; i++)
        {
            _roadPos += new Vector3(0.5f, 0.2f, 0);
            _newRoad = Instantiate(_road, this.transform);
            tenList.Add(_newRoad.transform);

            _roadQueue.Enqueue(_newRoad);
            _newRoad.transform.position = _roadPos;
            _newRoad.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
        }
        _roadPos += new Vector3(0.75f, 0.2f, 0);
        _newRoad = Instantiate(_sideRoad, this.transform);
        _newRoad.transform.Rotate(0, -270, 0);
        tenList.Add(_newRoad.transform);

        GameObject _newMoney = Instantiate(_money, this.transform);
        _newMoney.transform.position = _roadPos + new Vector3(0, 0.5f, 0);
        _roadQueue.Enqueue(_newRoad);
        _newRoad.transform.position = _roadPos;
        MapTrap(tenList);
    }
    /// <summary>
    /// Same layout as RoadBurn0, heading toward +z.
    /// </summary>
    private void RoadBurn2()
    {
        List<Transform> tenList = new List<Transform>();
        _roadPos += new Vector3(0, 0.2f, 0.75f);
        GameObject _newRoad = Instantiate(_road, this.transform);
        tenList.Add(_newRoad.transform);
        _roadQueue.Enqueue(_newRoad);
        _newRoad.transform.position = _roadPos;

        for (int i = 0; i < 9; i++)
        {
            _roadPos += new Vector3(0, 0.2f, 0.5f);
            _newRoad = Instantiate(_road, this.transform);
            tenList.Add(_newRoad.transform);
            _roadQueue.Enqueue(_newRoad);
            _newRoad.transform.position = _roadPos;
            _newRoad.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        _roadPos += new Vector3(0, 0.2f, 0.75f);
        _newRoad = Instantiate(_sideRoad, this.transform);
        GameObject _newMoney = Instantiate(_money, this.transform);
        _newMoney.transform.position = _roadPos + new Vector3(0, 0.5f, 0);

        tenList.Add(_newRoad.transform);
        _roadQueue.Enqueue(_newRoad);
        _newRoad.transform.position = _roadPos;
        MapTrap(tenList);
    }
    /// <summary>
    /// Same layout as RoadBurn0, heading toward -x.
    /// </summary>
    private void RoadBurn3()
    {
        List<Transform> tenList = new List<Transform>();
        _roadPos += new Vector3(-0.75f, 0.2f, 0);
        GameObject _newRoad = Instantiate(_road, this.transform);
        tenList.Add(_newRoad.transform);
        _roadQueue.Enqueue(_newRoad);
        _newRoad.transform.position = _roadPos;
        _newRoad.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        for (int i = 0; i < 9; i++)
        {
            _roadPos += new Vector3(-0.5f, 0.2f, 0);
            _newRoad = Instantiate(_road, this.transform);
            tenList.Add(_newRoad.transform);
            _roadQueue.Enqueue(_newRoad);
            _newRoad.transform.position = _roadPos;
            _newRoad.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        }
        _roadPos += new Vector3(-0.75f, 0.2f, 0f);
        _newRoad = Instantiate(_sideRoad, this.transform);
        _newRoad.transform.Rotate(0, -90, 0);
        tenList.Add(_newRoad.transform);
        GameObject _newMoney = Instantiate(_money, this.transform);
        _newMoney.transform.position = _roadPos + new Vector3(0, 0.5f, 0);
        _roadQueue.Enqueue(_newRoad);
        _newRoad.transform.position = _roadPos;
        MapTrap(tenList);
    }


    /// <summary>
    /// After a four-second head start, removes one tile every _roadDestoryTime seconds. Tiles
    /// beyond the newest sixty are destroyed outright. The oldest of the rest is passed to
    /// GameManager's _roadDestroy queue rather than destroyed here. The tile then at the front must
    /// already be named "did", which RoleController sets on contact, or FallToDeath is called. The
    /// loop ends once the queue is empty.
    /// </summary>
    public IEnumerator DequeueRoad()
    {
        yield return new WaitForSeconds(4);
        GameManager._instance._canRoadDestroy = true;
        while (_roadQueue.Count > 0)
        {
            // Example: with 64 tiles queued, i runs from 64 down to 61, removing the four oldest
            // and leaving 60.
            for (int i = _roadQueue.Count; i > 60; i--)
            {
                GameObject road = _roadQueue.Peek();
                Destroy(road);
                _roadQueue.Dequeue();
            }
            yield return new WaitForSeconds(_roadDestoryTime);    //调整时间
            try
            {
                GameObject road = _roadQueue.Peek();
                _roadQueue.Dequeue();
                Debug.Log("我依然工作");
                GameManager._instance._roadDestroy.Enqueue(road.transform);
            }
            catch
            {
            }
            try
            {
                GameObject road = _roadQueue.Peek();
                if (road.name != "did")
                {
                    GameManager._instance.FallToDeath();
                }
            }
            catch (System.Exception)
            {

                throw;
            }
        }
    }
    public void StartDequeue()
    {
        // The handle is kept, but StopDequeueRoad stops every coroutine on this component, not
        // only this one.
        _coroutine = StartCoroutine(DequeueRoad());
    }
    public void StopDequeueRoad()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// The first floor (_level 1) gets one KanifTrap on tile 7; later floors use a random pattern
    /// from CaseDfs. Afterwards the oldest traps beyond ten are destroyed.
    /// </summary>
    private void MapTrap(List<Transform> tenList)
    {
        //摆放机关
        switch (_level)
        {
            case 1:
                Case0(tenList);
                break;
            default:
                CaseDfs(tenList);
                break;
        }
        while (_effectQueue.Count > 10)
        {
            Destroy(_effectQueue.Dequeue());
        }
    }
    private void Case0(List<Transform> tenList)
    {
        TrapTransform(_kanifTrap, tenList[7]).GetComponent<KanifTrap>().Init(0);
    }
    /// <summary>
    /// Parents the trap to its tile so the trap moves with the tile and is destroyed with it.
    /// </summary>
    private GameObject TrapTransform(GameObject trap, Transform slot)
    {
        GameObject info = Instantiate(trap, slot.position, slot.rotation);
        _effectQueue.Enqueue(info);
        info.transform.parent = slot;
        return info;
    }
    private int GetRange(int min, int max)
    {
        // The integer overload excludes max, so GetRange(0, 10) yields 0..9.
        return Random.Range(min, max);
    }
    /// <summary>
    /// Pattern number for each key 0..Count-1, filled by dfs; each decimal digit of a value is a
    /// tile slot.
    /// </summary>
    public Dictionary<int, int> vec;
    List<int> v = new List<int>();
    int sum;
    /// <summary>
    /// Lists every increasing set of slots from 1 to 10 whose neighbours are at least two apart, in
    /// depth-first order, each encoded as a number built from slot%10 digits. Slot 10 can only come
    /// last and becomes a trailing 0, which is divided away, so it never gets a trap. Example:
    /// [1,3,10] gives 130, stored as 13; [10] alone gives 0 and is the last entry added.
    /// </summary>
    void dfs(int index)
    {
        if (v.Count > 5)
        {
            return;
        }
        for (int i = index + 2; i < 11; i++)
        {
            v.Add(i);
            int num = 0;
            for (int j = 0; j < v.Count; j++)
            {
                num *= 10;
                num += v[j] % 10;
            }
            if (num % 10 == 0)
            {
                num /= 10;
            }
            vec.Add(vec.Count, num);
            dfs(i);
            v.RemoveAt(v.Count - 1);
        }
    }
    /// <summary>
    /// Resets the collections so the patterns are rebuilt from scratch; the trap order set here
    /// matches the switch cases in RangeTrapTransform.
    /// </summary>
    private void DoDfs()
    {
        TrapList = new List<GameObject>();
        vec = new Dictionary<int, int>();
        v = new List<int>();
        TrapList.Add(_fireTrap);
        TrapList.Add(_spikesTrap);
        TrapList.Add(_swordTrap);
        TrapList.Add(_bombTrap);
        TrapList.Add(_kanifTrap);
        TrapList.Add(_remoteTrap);
        vec.Clear();
        v.Clear();
        dfs(-1);
        // CaseDfs picks keys from 0 to sum-2.
        sum = vec.Count;
    }
    /// <summary>
    /// Reads the pattern digits from the last one: with 135, slot 5 gets index 1, slot 3 index 2
    /// and slot 1 index 3. The top key left out is the [10] entry, so every pattern drawn is
    /// nonzero and places at least one trap.
    /// </summary>
    private void CaseDfs(List<Transform> tenList)
    {
        int t = GetRange(0, sum-1);
        int num = vec[t];
        int index = 1;
        while (num > 0)
        {
            RangeTrapTransform(tenList[num % 10],index++);
            num = num / 10;
        }

    }
    /// <summary>
    /// One roll in ten (a roll of 8) places a scroll instead of a trap: red if a second roll from 1
    /// to 3 gives 2, blue otherwise. Scrolls are neither parented nor queued. Otherwise one of the
    /// six trap prefabs is picked evenly, parented, queued and initialised with index. RemoteTrap
    /// gets (index-1)*45 instead, giving 0, 45, 90 and so on.
    /// </summary>
    private void RangeTrapTransform(Transform slot,int index)
    {
        int _roll = GetRange(0, 10);
        if (_roll == 8)
        {
            _roll = GetRange(1, 4);
            GameObject _newtrap = _roll == 2 ? _redScroll : _blueScroll;
            Instantiate(_newtrap,slot.position, slot.rotation);
        }
        else
        {
            _roll = GetRange(0, 6);
            //0,1,2,3,4,5
            GameObject _newtrap = TrapList[_roll];
            GameObject info = Instantiate(_newtrap, slot.position, slot.rotation);
            _effectQueue.Enqueue(info);
            info.transform.parent = slot;
            switch (_roll)
            {
                case 0:
                    info.GetComponent<FireTrap>().Init(index);
                    break;
                case 1:
                    info.GetComponent<SpikesTrap>().Init(index);
                    break;
                case 2:
                    info.GetComponent<SwordTrap>().Init(index);
                    break;
                case 3:
                    info.GetComponent<BombTrap>().Init(index);
                    break;
                case 4:
                    info.GetComponent<KanifTrap>().Init(index);
                    break;
                case 5:
                    info.GetComponent<RemoteTrap>().Init((index-1)*45);
                    break;
                default:
                    break;
            }       
        }
       
    }
}

/*
 * Runs one game session as a scene singleton. Awake loads or creates saved player data and finds
 * the tower, role, camera and UI components; Start wires them up through Init and counts plays for
 * ads; FixedUpdate turns key or touch input into rolling, camera follow and score. Flags such as
 * _gameBegan, _ispause, _isDeath and _dofast gate FixedUpdate, and while _dofast is set a sprint
 * coroutine does the rolling instead. Shop calls forward to PlayerInformation and then save it
 * through MyModule.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
public class GameManager : MonoBehaviour
{
    public GameObject _Video;
    public AudioClip _starGame_clip;
    public AudioClip _index_clip;
    public List<LanguageText> _languageTexts;
    public DLC _dlc;
    AutoRoad _autoRoad;
    RoleController _RoleController;
    DoCamera _doCamera;
    MyModule _myModule;
    public GameObject _teachUI;
    public Button _btnTeach;
    public UI _UI;
    public bool _isDeath;
    public bool _dequeRoad = false;
    public bool _dofast = false;
    public bool _gameBegan;
    public bool _playing;
    public bool _ispause;
    public bool _EN;
    public bool _canRoadDestroy;

    /// <summary>
    /// Roads waiting to sink; RoadDestroyed moves each one down and destroys the oldest once more
    /// than ten are queued.
    /// </summary>
    public Queue<Transform> _roadDestroy = new Queue<Transform>();
    public GameObject _roads;
    public static GameManager _instance;
    public PlayerInformation _playerInforMation;
    int _fastTime;              //加速器加速时间
    bool _teach;
    /// <summary>
    /// Copies the chosen role's five computed stats into the score module, role controller, sprint
    /// length and road timer. A dlcPlayer outside the role list throws from the list indexer.
    /// </summary>
    public void GetDetail(int dlcPlayer)    //装备DLC属性
    {
        _myModule._rank = _playerInforMation.GetScoreGainRate(dlcPlayer);
        _RoleController._moneyGain = _playerInforMation.GetMoneyGainRate(dlcPlayer);
        _RoleController._effect_shield_timer = _playerInforMation.GetShieldDuration(dlcPlayer);
        _fastTime = _playerInforMation.GetSprintRate(dlcPlayer);
        _autoRoad._roadDestoryTime = _playerInforMation.GetRoadDestroyRate(dlcPlayer);
    }
    /// <summary>
    /// Same stats chosen by index: 0 score gain, 1 money gain, 2 shield, 3 sprint, 4 road destroy;
    /// any other index gives 0.
    /// </summary>
    public float GetDetail(int dlcPlayer,int index)
    {
        switch (index)
        {
            case 0:
                return _playerInforMation.GetScoreGainRate(dlcPlayer);
            case 1:
                return _playerInforMation.GetMoneyGainRate(dlcPlayer);
            case 2:
                return _playerInforMation.GetShieldDuration(dlcPlayer);
            case 3:
                return _playerInforMation.GetSprintRate(dlcPlayer);
            case 4:
                return _playerInforMation.GetRoadDestroyRate(dlcPlayer);
            default:
                return 0;
        }
    }
    public void StartPlay()
    {
        Destroy(_roads);
        _gameBegan = true;
        _doCamera.RestartGame();
        GetComponent<AudioSource>().clip = _starGame_clip;
        try
        {
            GetComponent<AudioSource>().Play();
        }
        catch
        {
        }
        // GetDetail must run before Dofast, because the sprint coroutine is started with
        // _fastTime, which GetDetail sets.
        int dlcPlayer= PlayerPrefs.GetInt("DLCplayer");
        GetDetail(dlcPlayer);
        if (dlcPlayer == 1)      //DLC id为1赠送加速器五级 1仅供测试
        {
            // The free sprint fires only when this role's sprint rank is exactly 5.
            if (_playerInforMation._dic_DLCRole[dlcPlayer]._rank_sprintGain == 5)
            {
                Dofast();
            }
        }
        if(dlcPlayer ==3)        //     赠送清除道路技能3
        {
            _UI._skillButton.gameObject.SetActive(true);
        }
    }
    //暂停游戏
    public void PauseGame()
    {
        // Stops road sinking and road dequeueing; ContinueGame restarts dequeueing and also clears
        // _isDeath.
        _canRoadDestroy = false;
        _ispause = true;
        _autoRoad.StopDequeueRoad();
    }
    //继续游戏
    public void ContinueGame()
    {
        _isDeath = false;
        _ispause = false;
        _autoRoad.StartDequeue();
    }
    void Awake()
    {
        _instance = this;
        _myModule = new MyModule();
        // A missing or different AppInfo value counts as a first launch: defaults are written, a
        // fresh PlayerInformation is built and saved, and _teach flags the tutorial video for
        // Start.
        if (PlayerPrefs.GetString("AppInfo") != "ss")       //判断游戏是否第一次启动
        {
            _teach = true;
            PlayerPrefs.SetString("AppInfo", "ss");
            PlayerPrefs.SetInt("Money", 0);
            PlayerPrefs.SetInt("BigerScore", 0);
            PlayerPrefs.SetInt("DLCplayer", 0);
            PlayerPrefs.SetInt("HaveMusic", 1);
            PlayerPrefs.SetInt("isRemoveAD", 0);
            PlayerPrefs.SetInt("playNum", 0);
            _playerInforMation = new PlayerInformation();
            _playerInforMation.CreateNewPlayerInfo();
            _myModule.SavePlayerInfo(_playerInforMation);   //创建新玩家信息
            //通过系统语言判断应使用语言
            if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                _EN = false;
                PlayerPrefs.SetString("Language", "SimplifiedChineseButton");
            }
            else
            {
                _EN = true;
                PlayerPrefs.SetString("Language", "EnglishButton");
            }

        }
        else     //加载玩家信息
        {
            // Later launches read the saved data back; only the exact value EnglishButton selects
            // English.
            _playerInforMation = _myModule.LoadPlayerInfo();
            Debug.Log(_playerInforMation._dic_DLCRole.Count);
            string language = PlayerPrefs.GetString("Language");
            if (language == "EnglishButton")
            {
                _EN = true;
            }
            else
            {
                _EN = false;
            }
        }
        
        // Set to 1 on every load; Death writes 0 here.
        PlayerPrefs.SetInt("resurgence", 1);
        _playing = false;
        _gameBegan = false;
        _dequeRoad = false;
        _isDeath = false;
        _dofast = false;
        _ispause = false;
        // These lookups need objects named Tower, Camera and UI and a child Role under Tower; if
        // one is missing, the lines below throw a NullReferenceException.
        GameObject tower = GameObject.Find("Tower");
        GameObject camera = GameObject.Find("Camera");
        Transform role = tower.transform.Find("Role");          
        _UI = GameObject.Find("UI").GetComponent<UI>();
        _dlc = role.GetComponent<DLC>();

        _autoRoad = tower.GetComponent<AutoRoad>();
        _RoleController = role.GetComponent<RoleController>();
        _doCamera = camera.GetComponent<DoCamera>();

    }

    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "UC+WDJ");  //友盟数据分析
        Umeng.GA.StartLevel("进入游戏");
        // Running in Start, after every Awake of the loaded scene, Init can use the components
        // found in Awake.
        Init();
        if (PlayerPrefs.GetInt("Restart") == 1)         //判断游戏是否重开
        {
            PlayerPrefs.SetInt("Restart", 0);
            if (PlayerPrefs.GetInt("isRemoveAD") == 0)      //判断广告是否解除
            {
                // On a restart, playNum counts 0, 1, 2, 3, 4 and then wraps to 0.
                int playNum = PlayerPrefs.GetInt("playNum");
                if (playNum == 4)
                {
                    playNum = 0;
                }
                else
                {
                    playNum++;
                }
                PlayerPrefs.SetInt("playNum", playNum);
            }
            _UI.StartGame();
            // jo caches the current Android activity; the other branch looks it up itself when jo
            // is still null.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        else                                            //游戏死亡复活
        {
            Debug.Log(PlayerPrefs.GetInt("isRemoveAD") + "       AD");
            if (PlayerPrefs.GetInt("isRemoveAD") == 0)
            {
                // Here playNum counts up to 10; at 10 the activity's ShowVideo method is called
                // and the count restarts at 0, while values from 0 to 9 just gain one.
                int playNum = PlayerPrefs.GetInt("playNum");
                if (playNum == 10)
                {
                    if (jo == null)
                    {
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    }
                    jo.Call("ShowVideo");
                    playNum = 0;
                }
                else
                {
                    playNum++;
                }
                PlayerPrefs.SetInt("playNum", playNum);
            } 
        }
        // _teach is true only when Awake took the first-launch branch.
        if (_teach)
        {
            StartCoroutine(PlayVideo());
        }
    }
    /// <summary>
    /// Order matters: the DLC model and the road come first, RoleController receives the road, and
    /// the camera starts from the role position, so it follows RoleController.Init. The language
    /// button then matches _EN from Awake.
    /// </summary>
    void Init()
    {
        int dlcPlayer = PlayerPrefs.GetInt("DLCplayer");
        _dlc.InitPlayer(dlcPlayer);          //初始化主角
        _autoRoad.Init();               
        _RoleController.Init(_autoRoad,dlcPlayer);
        _doCamera.Init(_RoleController.GetRolePosition());
        _UI.Init(dlcPlayer);
        _myModule.Init();
        if (_EN)
        {
            _UI.languagemanager.EnglishClick();
            _EN = true;
            Debug.Log("切换英文");
        }
        else
        {
            Debug.Log("切换中文");
            _EN = false;
            _UI.languagemanager.SimplifiedChineseClick();
        }
    }
    void CalculateScore()                   //计算距离
    {
        // _playing turns true only on the first roll input, so no score accrues before the player
        // first holds S or touches.
        if(_playing && _myModule.DoUpdate())
        {
            _UI.UpdateGamingView();
        }
    }
    void RoadDestroyed()                    //道路消失
    {
        // Only one road is destroyed per step, so a queue of 12 takes two steps to fall to 10.
        if (_roadDestroy.Count > 10)
        {
            Transform oldest = _roadDestroy.Peek();
            Destroy(oldest.gameObject);
            _roadDestroy.Dequeue();
        }
        foreach (Transform road in _roadDestroy)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so queued roads sink 9 units
            // per second of game time.
            road.position += new Vector3(0, -9 * Time.deltaTime, 0);
        }
    }
    
    public void FixedUpdate()
    {
        if (_canRoadDestroy)
        {
            RoadDestroyed();
        }
        // Road sinking above runs even before the game begins or after death; this guard stops
        // only input, score and camera. During a sprint, DofastEffect does that work instead.
        if (!_gameBegan || _ispause || _isDeath||_dofast)
        {
            return;
        }
        CalculateScore();
        // Holding S, or one touch that stays or moves, rolls the character. Releasing S or ending
        // the touch calls ChangeState.
        if (Input.GetKey(KeyCode.S))
        {
            _playing = true;
            DoRoll();
            this.DoCamera();
        }
        else if (Input.touchCount == 1 && Input.GetTouch(0).phase != TouchPhase.Ended)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                _playing = true;
                DoRoll();
                this.DoCamera();
            }
        }
        else if (Input.GetKeyUp(KeyCode.S))
        {

            _dlc.ChangeState();

        }
        else if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {

                _dlc.ChangeState();
            }
        }
    }
    public void Death()                 //角色死亡
    {
        // Stops road dequeueing and hides the live model; Resurgence reverses both.
        _isDeath = true;
        _dlc.Death();
        _autoRoad.StopDequeueRoad();
        _UI.Death();
        PlayerPrefs.SetInt("resurgence", 0);
    }
    public void FallToDeath()           //坠落死亡  预留接口
    {
        // The falling physics copy is spawned before Death hides the live model.
        _dlc.Fall();
        Death();
    }
    public void Resurgence()            //角色复活
    {
        _dlc.Resurgence();
        _autoRoad.StartDequeue();
    }

    
    private void DoRoll()               //角色滚动
    {
        // The first roll of a run starts road dequeueing once; later rolls only update the role
        // and set the trail animator through DLC.Pause.
        if (!_dequeRoad)
        {
            _dequeRoad = true;
            _autoRoad.StartDequeue();
        }
        _RoleController.DoUpdate();
        _dlc.Pause();
        
    }
    void DoCamera()     //摄像机跟随
    {
      _doCamera.DoUpdate(_RoleController.GetRolePosition());
    }
    /// <summary>
    /// Adds to the run's money in MyModule; nothing is saved here.
    /// </summary>
    public void AddMoney(int n)     //增加金币
    {
        _myModule._money += n;
    }
    public void Dofast()            //加速器
    {
        StartCoroutine(DofastEffect(_fastTime));
    }
    /// <summary>
    /// Doubles Time.timeScale and, each frame until timer runs out, does the score, roll and camera
    /// work that FixedUpdate skips while _dofast is set. The counter advances by scaled deltaTime,
    /// so at timeScale 2 a timer of 6 lasts about 3 real seconds; frames spent in the pause loop
    /// add nothing to it.
    /// </summary>
    IEnumerator DofastEffect(float timer)
    {
        Time.timeScale = 2.0f;
        _dofast = true;
        for(float i=0; i<=timer;i+=Time.deltaTime)
        {
            yield return null;
            // A pause or death holds the sprint at normal speed until play resumes.
            while (_ispause || _isDeath)
            {
                Time.timeScale = 1;
                yield return null;
            }
            Time.timeScale = 2.0f;
            if (_myModule.DoUpdate())
            {
                _UI.UpdateGamingView();
            }
            DoRoll();
            this.DoCamera();
        }
        _dofast = false;
        Time.timeScale = 1;
    }
    public int GetScore()       //获得計算分数
    {
        return _myModule._score;
    }
    public int GetMoney()    //获得计算的金币
    {
        return _myModule._money;
    }

    /// <summary>
    /// Unlike PauseGame, this leaves road dequeueing running, and Dostart clears only _ispause.
    /// </summary>
    public void DoPause()       //微信中插页式广告暂停游戏
    {
        _canRoadDestroy = false;
        _ispause = true;
    }
    public void Dostart()       //微信中插页式广告结束
    {
        _ispause = false;
    }
    public void ChangeTexts()           //切换语言
    {
        for (int i=0;i<_languageTexts.Count;i++)
        {
            _languageTexts[i].ChangeText();
        }
        // The language manager's dict is emptied after every text has changed.
        _UI.languagemanager.dict.Clear();
    }
    public int  GetRoadDestroyCost(int dlcPlayer)      //获得道路破坏器购买费用
    {
        return _playerInforMation.GetRoadDestroyCost(dlcPlayer);
    }
    public int GetShieldCost(int dlcPlayer)             //获得护盾购买费用
    {
        return _playerInforMation.GetShieldCost(dlcPlayer);
    }
    public int GetMoneyGainCost(int dlcPlayer)          //获得金币增益发生器费用
    {
        return _playerInforMation.GetMoneyGainCost(dlcPlayer);
    }
    public int GetScoreGainCost(int dlcPlayer)          //获得分数增益发生器费用
    {
        return _playerInforMation.GetScoreGainCost(dlcPlayer);
    }
    public int GetSprintCost(int dlcPlayer)             //获得加速器费用
    {
        return _playerInforMation.GetSprintCost(dlcPlayer);
    }
    /// <summary>
    /// Each upgrade or purchase changes the in-memory PlayerInformation and saves it at once; money
    /// is not checked or spent in these methods.
    /// </summary>
    public void RankUpRoadDestroy(int dlcPlayer)        //道路破坏器购买
    {
        _playerInforMation.RankUpRoadDestroy(dlcPlayer);
        SavePlayerInformation();
    }
    public void RankUpShield(int dlcPlayer)             //护盾购买
    {
        _playerInforMation.RankUpShield(dlcPlayer);
        SavePlayerInformation();
    }
    public void RankUpMoneyGain(int dlcPlayer)          //金币增益发生器购买
    {
        _playerInforMation.RankUpMoneyGain(dlcPlayer);
        SavePlayerInformation();
    }
    public void RankUpScoreGain(int dlcPlayer)          //分数增益发生器
    {
        _playerInforMation.RankUpScoreGain(dlcPlayer);
        SavePlayerInformation();
    }
    public void RankUpSprint(int dlcPlayer)             //加速器
    {
        _playerInforMation.RankUpSprint(dlcPlayer);
        SavePlayerInformation();
    }
    public bool IsBuy(int dlcPlayer)                   //角色是否解锁
    {
        return _playerInforMation.IsBuy(dlcPlayer);
    }
    public void BuyDlcPlayer(int dlcPlayer)             //购买角色
    {
        _playerInforMation.BuyDlcPlayer(dlcPlayer);
        SavePlayerInformation();
    }
    private void SavePlayerInformation()             //保存玩家信息
    {
        _myModule.SavePlayerInfo(_playerInforMation);
    }
    public void StartMusic()                        //开启背景音乐
    {
        // The AudioSource is enabled before Play, since a disabled source does not play.
        GetComponent<AudioSource>().enabled = true;
        GetComponent<AudioSource>().Play();
    }
    public void StopMusic()                         //关闭背景音乐
    {
        GetComponent<AudioSource>().enabled = false;
    }
    //护盾使用接口
    public void GetShield()
    {
        _RoleController.GetShield();
    }
    public void UIsound()                   //UI界面滚动音效
    {
        _UI.GetComponent<AudioSource>().Play();
        _teach = false;
    }
    /// <summary>
    /// Hides the UI canvas while the tutorial video plays for a fixed 14 seconds of scaled time,
    /// then shows the teach panel; _gameBegan stays false until the teach button's listener sets it
    /// true.
    /// </summary>
    IEnumerator PlayVideo()
    {
        // A new listener is added on each run of this coroutine.
        _btnTeach.onClick.AddListener(()=>
        {
            _teachUI.SetActive(false);
            _gameBegan = true;
        });
        _Video.GetComponent<VideoPlayer>().enabled = true;
        _UI.gameObject.GetComponent<Canvas>().enabled = false;
        yield return new WaitForSeconds(14);
        _UI.gameObject.GetComponent<Canvas>().enabled = true;
        _Video.GetComponent<VideoPlayer>().enabled = false;
        _teachUI.SetActive(true);
        _UI.StartGame();
        _gameBegan = false;
    }
    private AndroidJavaObject jo;
}

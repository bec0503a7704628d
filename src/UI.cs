/*
 * Runs every screen of a Unity game's interface: the home menu, settings, language, share, about,
 * coin, role store, in-game, pause, countdown and game-over views. Init, called with the saved
 * role index, looks up child objects by fixed path names, attaches all button listeners, refreshes
 * labels from PlayerPrefs and asks the Android activity to preload banner, video and interstitial
 * ads. The coin balance lives in PlayerPrefs "Money" and is mirrored in the gold coin label, and
 * the store handlers parse that label back as the balance, so the two must stay in step. Menu
 * transitions are DOTween slides that move relative to the current position, so each In must be
 * paired with an Out. Play starts in StartGame, Death opens the game-over view, and the player
 * then either revives through the CountDown coroutine or reloads the "game" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Needs an AudioSource on the same GameObject, which Init fetches as the click sound. Every
/// GameObject field below stays null until Init runs, so no other public method should be called
/// before Init.
/// </summary>
public class UI : MonoBehaviour
{
	#region ------------------------------Components 组件-------------------------------
	#region--------Transform
	//View
	public Transform _firstView;
    public Transform _dateView;
    public Transform _settingView;
    public Transform _languageView;
    public Transform _shareViewC;
    public Transform _shareViewE;
    public Transform _aboutViewC;
    public Transform _aboutViewE;
    public Transform _goldCoinView;
    public Transform _roleView;
    public Transform _gamingView;
    public Transform _pauseView;
    public Transform _timeView;
    public Transform _gameOverView;
	/// <summary>
	/// The skill button needs a Button component and a child named "Text"; its listener starts the
	/// shield and counts down the cooldown on that label.
	/// </summary>
	public Transform _skillButton;

	#endregion
	#region--------Gameobject
	//DateView
	private GameObject _goldCoinButton;
	private GameObject _starButton;
	private GameObject _logoImageE;
	private GameObject _logoImageC;

	//FirstView
	private GameObject _leaderboardButton;
	private GameObject _audioButton;
	private GameObject _settingButton;
	private GameObject _removeADSButton;
	private GameObject _aboutButton;
	private GameObject _shareButton;
	private GameObject _RoleButton;
	private GameObject _hintLabel;
	private GameObject _StoreLabel;
	private GameObject _removeADEffect;

	//SettingView
	private GameObject _resumeButton;
	private GameObject _likeButton;
	private GameObject _LanguageButton;

	private GameObject _SimplifiedChineseButton;
	private GameObject _traditionalChineseButton;
	private GameObject _EnglishButton;
	private GameObject _setting_back;

	//ShareViewC
	private GameObject _shareViewC_wechatButton;
	private GameObject _shareViewC_QQButton;
	private GameObject _shareViewC_back;

	//ShareViewE
	private GameObject _shareViewE_facebookButton;
	private GameObject _shareViewE_back;

	//AboutViewC
	private GameObject _aboutViewC_moreGame;
	private GameObject _aboutViewC_Privacy;
	private GameObject _aboutViewC_wechatButton;
	private GameObject _aboutViewC_weiboButton;
	private GameObject _aboutViewC_back;

	//AboutViewE
	private GameObject _aboutViewE_moreGame;
	private GameObject _aboutViewE_Privacy;
	private GameObject _aboutViewE_facebookButton;
	private GameObject _aboutViewE_back;

	//goldcoinview
	private GameObject _goldCoinAD;
	private GameObject _goldCoinView_back;

	//Roleview
	private GameObject _roleBG;
	private GameObject _roleImage;
	private GameObject _roleTitle;
	private GameObject _roleDetail;

	/// <summary>
	/// The five upgrade buttons use indices 0 to 4 in this order (score, money, shield, sprint,
	/// step drop), matching the index passed to UpdateBlackPanel and the children of
	/// BoardBG/ProjectImage.
	/// </summary>
	private GameObject _starMutiButton;
	private GameObject _moneyMutiButton;
	private GameObject _shieldMutiButton;
	private GameObject _speedMutiButton;
	private GameObject _dissipationSpeedMutiButton;
	private GameObject _blackPanel;

	private GameObject _roleBackButton;
	private GameObject _ScrollView;
	private GameObject _boardBG;
	private GameObject _buyButton;
	#region---------
	//Gaming
	private GameObject _pauseButton;
	private GameObject _gamingView_starButton;

	//pause
	private GameObject _replayButton;

	//time
	private GameObject _timeLabel;

	//Gameover
	private GameObject _panel;
	private GameObject _ADSButton;
	private GameObject _OvershareButton;
	private GameObject _homePageButton;
	private GameObject _gameOver_hintLabel;
	#endregion
	#endregion

	#region----------------Component
	//AudioSource
	private AudioSource _UIsound;
	#endregion
	#region----------------对象
	public LanguageManager languagemanager;
	public Demo ShareResurrection;
	#endregion
	#region--------------Sprite
	[Tooltip("音乐开启图片")]
	public Sprite _audioOpenIcon;
	[Tooltip("音乐关闭图片")]
	public Sprite _audioCloseIcon;
	/// <summary>
	/// Indexed by role index. UpdateScrollView reads entries 0 to 5, so the list needs at least six
	/// sprites.
	/// </summary>
	[Tooltip("皮肤头像")]
	public List<Sprite> _dlcSprits;
	public Sprite en;
	public Sprite ch;
	#endregion
	#region--------------Font
	public Font customFont;
	#endregion
	#endregion

	#region------------------------变量-------------------------

	private List<GameObject> _btnGetCoin = new List<GameObject>();
	/// <summary>
	/// Filled in Init in the same 0 to 4 order as the upgrade buttons; UpdateMutiButtons assumes
	/// exactly five entries.
	/// </summary>
	private List<Button> _mutiButtons = new List<Button>();
	/// <summary>
	/// Local copy of GameManager._instance._EN. The language listeners write both, and
	/// UpdateBlackPanel reads the copy for the detail text and the GameManager value for the title,
	/// so the two must change together.
	/// </summary>
	private bool _EN;
	private string _namePointer;
	/// <summary>
	/// Index of the role shown in the store. It is used as the key into _dic_DLCRole and as an
	/// index into _dlcSprits.
	/// </summary>
	private int _dlcPlayer;
	/// <summary>
	/// The current Android activity. Every ad call goes through it by method name, so it must be
	/// set before any listener that calls jo.Call can fire.
	/// </summary>
	AndroidJavaObject jo;
	private int Buynumber;
	#endregion

	#region 视屏复活
	/// <summary>
	/// Number of coin-paid revives. Only the _ADSButton listener increments it, and only on the
	/// paid path, so each instance of this component grants at most one coin-paid revive.
	/// </summary>
	private int _resurgeNum;
	/// <summary>
	/// Set when the coin-reward video is requested. ADCallBack grants coins only while it is true
	/// and clears it, so one video press yields at most one reward.
	/// </summary>
	public bool _reward = false;
	public bool _resurgence = false;

	#endregion

	#region ------------------------Init初始化-------------------------

	public void Init(int dlcPlayer)
	{
		// The role index is stored first because UpdateRoleImage, called later in Init, indexes
		// _dlcSprits with it.
		_dlcPlayer = dlcPlayer;		_EN = GameManager._instance._EN;
		//Button
		_goldCoinButton = _dateView.Find("GoldCoinButton").gameObject;
		_starButton = _dateView.Find("StarButton").gameObject;

		//Image
		_logoImageE = _dateView.Find("LogoImageE").gameObject;
		_logoImageC = _dateView.Find("LogoImageC").gameObject;

		_leaderboardButton = _firstView.Find("LeaderboardButton").gameObject;
		_audioButton = _firstView.Find("AudioButton").gameObject;
		_settingButton = _firstView.Find("SettingButton").gameObject;
		_removeADSButton = _firstView.Find("RemoveADSButton").gameObject;
		_aboutButton = _firstView.Find("AboutButton").gameObject;
		_shareButton = _firstView.Find("ShareButton").gameObject;
		_RoleButton = _firstView.Find("RoleButton").gameObject;
		_hintLabel = _firstView.Find("HintLabel").gameObject;
		_StoreLabel = _firstView.Find("StoreLabel").gameObject;

		_resumeButton = _settingView.Find("ResumeButton").gameObject;
		_likeButton = _settingView.Find("LikeButton").gameObject;
		_LanguageButton = _settingView.Find("LanguageButton").gameObject;
		_setting_back = _settingView.Find("BackButton").gameObject;

		_SimplifiedChineseButton = _languageView.Find("SimplifiedChinese").gameObject;
		_EnglishButton = _languageView.Find("English").gameObject;

		_shareViewC_wechatButton = _shareViewC.Find("WechatButton").gameObject;
		_shareViewC_QQButton = _shareViewC.Find("QQButton").gameObject;
		_shareViewC_back = _shareViewC.Find("BackButton").gameObject;
		
		_shareViewE_facebookButton = _shareViewE.Find("FacebookButton").gameObject;
		_shareViewE_back = _shareViewE.Find("BackButton").gameObject;

		_aboutViewC_moreGame = _aboutViewC.Find("MoreGameButton").gameObject;
		_aboutViewC_Privacy = _aboutViewC.Find("PrivacyButton").gameObject;
		_aboutViewC_wechatButton = _aboutViewC.Find("WechatButton").gameObject;
		_aboutViewC_weiboButton = _aboutViewC.Find("WeiboButton").gameObject;
		_aboutViewC_back = _aboutViewC.Find("BackButton").gameObject;

		_aboutViewE_moreGame = _aboutViewE.Find("MoreGameButton").gameObject;
		_aboutViewE_Privacy = _aboutViewE.Find("PrivacyButton").gameObject;
		_aboutViewE_facebookButton = _aboutViewE.Find("FacebookButton").gameObject;
		_aboutViewE_back = _aboutViewE.Find("BackButton").gameObject;

		_goldCoinView_back = _goldCoinView.Find("BackButton").gameObject;
		_goldCoinAD = _goldCoinView.Find("GetCoinAD").gameObject;

		_roleBG = _roleView.Find("Scroll View/RoleBG").gameObject;
		_roleBackButton = _roleView.Find("BackButton").gameObject;
		_ScrollView = _roleView.Find("Scroll View").gameObject;
		_boardBG = _roleView.Find("BlackPanel/BoardBG").gameObject;
		_buyButton = _roleView.Find("BuyButton").gameObject;
		_roleTitle = _roleView.Find("RoleTitle").gameObject;
		_roleDetail = _roleView.Find("RoleDetail").gameObject;

		_starMutiButton = _roleView.Find("StarMutiButton").gameObject;
		_moneyMutiButton = _roleView.Find("MoneyMutiButton").gameObject;
		_shieldMutiButton = _roleView.Find("ShieldMutiButton").gameObject;
		_speedMutiButton = _roleView.Find("SpeedMutiButton").gameObject;
		_dissipationSpeedMutiButton = _roleView.Find("DissipationSpeedMutiButton").gameObject;
		_blackPanel = _roleView.Find("BlackPanel").gameObject;

		// The order of these Add calls fixes the index used by UpdateMutiButtons.
		_mutiButtons.Add(_starMutiButton.GetComponent<Button>());
		_mutiButtons.Add(_moneyMutiButton.GetComponent<Button>());
		_mutiButtons.Add(_shieldMutiButton.GetComponent<Button>());
		_mutiButtons.Add(_speedMutiButton.GetComponent<Button>());
		_mutiButtons.Add(_dissipationSpeedMutiButton.GetComponent<Button>());

		_pauseButton = _gamingView.Find("PauseButton").gameObject;
		_gamingView_starButton = _gamingView.Find("StarButton").gameObject;

		_replayButton = _pauseView.Find("ReplayButton").gameObject;

		_timeLabel = _timeView.Find("TimeLabel").gameObject;

		_panel = _gameOverView.Find("Panel").gameObject;
		_ADSButton = _gameOverView.Find("ADSButton").gameObject;
		_homePageButton = _gameOverView.Find("HomePageButton").gameObject;
		_gameOver_hintLabel = _gameOverView.Find("HintLabel").gameObject;

		_UIsound = GetComponent<AudioSource>();

		// Listeners are attached before the refresh calls. The Android object is assigned last,
		// which still works because listeners only run on later clicks.
		AddListener();
		UpdateScrollView();
		UpdateDateView();
		UpdateFirstView();
		UpdateRoleImage();

		SetActiveFalse(_gameOverView);
		SetActiveFalse(_roleView);
		_gameOver_hintLabel.GetComponent<Text>().font = customFont;
		// Pulses the start hint between its own colour and gray, 0.3 s each way, looping forever.
		_hintLabel.GetComponent<Text>().DOColor(Color.gray, 0.3f).SetLoops(-1, LoopType.Yoyo);

        // A missing "Restart" key reads as 0, so the menu slides in on a first launch. The
        // game-over replay path stores 1 before reloading, which skips the slide-in.
        if (PlayerPrefs.GetInt("Restart") == 0)
			UIEffectsIn();
		ADEffect();
		
		// Fetches the running Android activity through UnityPlayer.currentActivity and asks it to
		// preload the three ad types that later listeners show.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("LoadBanner");
		jo.Call("LoadVideo");
		jo.Call("LoadInsert");	
	}
	private void AddListener()
	{
		#region------------------GameMenu------------------

		// Uses the Transform overload, so no click sound plays. The button is disabled until
		// ShieldCD finishes its 45-step countdown.
		GetButton(_skillButton).AddListener(() =>
		{
			GameManager._instance.GetShield();
			_skillButton.GetComponent<Button>().enabled = false;
			StartCoroutine(ShieldCD(45));
		});

		// Only the click sound added by GetButton runs for this button.
		GetButton(_goldCoinButton).AddListener(() =>
		{
		});
		// A second listener on this same button is attached further down through the Transform
		// overload. On each click both run, in the order they were added.
		GetButton(_goldCoinView_back).AddListener(() =>
		{
			UIGameEffectsIn();
			SetActiveFalse(_goldCoinView);
			_goldCoinButton.GetComponent<Button>().enabled = true;
		});

		GetButton(_leaderboardButton).AddListener(() =>
		{
		});

		GetButton(_hintLabel).AddListener(() =>
		{
			StartGame();
		});

		GetButton(_settingButton).AddListener(() =>
		{
			UIGameEffectsOut();
			_settingView.gameObject.SetActive(true);
		});

		GetButton(_audioButton).AddListener(() =>
		{
			// A missing key reads as 0, so the first press turns music on and stores 1. Any value
			// other than 1 is treated as off.
			int haveMusic = PlayerPrefs.GetInt("HaveMusic");
			Image audioButtonSprite = _audioButton.transform.Find("Image").GetComponent<Image>();
			if (haveMusic == 1)
			{
				audioButtonSprite.sprite = _audioCloseIcon;
				PlayerPrefs.SetInt("HaveMusic", 0);
				GameManager._instance.StopMusic();
			}
			else
			{
				audioButtonSprite.sprite = _audioOpenIcon;
				PlayerPrefs.SetInt("HaveMusic", 1);
				GameManager._instance.StartMusic();
			}
		});

		// Preloads the reward video before the coin view opens. The gold coin button is disabled
		// so the coin view cannot be reopened over itself.
		GetButton(_removeADSButton).AddListener(() =>
		{
			jo.Call("LoadVideo");
			UIGameEffectsOut();
			SetActiveTrue(_goldCoinView);
			_goldCoinButton.GetComponent<Button>().enabled = false;
		});

		GetButton(_aboutButton).AddListener(() =>
		{
			Log("关于");
			UIGameEffectsOut();
			// Reads the language flag at click time, so a language change made in settings picks
			// the matching about view.
			SetActiveTrue(GameManager._instance._EN? _aboutViewE : _aboutViewC);
		});

		GetButton(_shareButton).AddListener(() =>
		{
			ShareResurrection.ShareMenu();
		});

		GetButton(_RoleButton).AddListener(() =>
		{
            // Rebuilds the store contents and recentres the scroll list before the role view
            // becomes visible.
            _roleView.GetComponent<UGUI_Store>().DoAwake();
			_ScrollView.GetComponent<CenterOnChild_UGUI>().CenterChanged();
			UIGameEffectsOut();
			SetActiveTrue(_roleView);
		});
		#endregion

		#region---------------SettingView---------------

		GetButton(_resumeButton).AddListener(() =>
		{
			Log("回复购买");
		});

		GetButton(_likeButton).AddListener(() =>
		{
			Log("喜欢按钮");
        });
		
		GetButton(_LanguageButton).AddListener(() =>
		{
			SetActiveTrue(_languageView);
		});

		// Closes the language view as well, in case it was left open over the settings view.
		GetButton(_setting_back).AddListener(() =>
		{
			SetActiveFalse(_settingView);
			SetActiveFalse(_languageView);
			UIGameEffectsIn();
		});

		// The language listeners update GameManager._EN and the local _EN together, then rebuild
		// the store so its text follows the new language.
		GetButton(_SimplifiedChineseButton).AddListener(() =>
		{
			languagemanager.SimplifiedChineseClick();
			SetActiveFalse(_languageView);
			// Stores the button name as the saved language value; whatever reads "Language" must
			// compare against these exact strings.
			PlayerPrefs.SetString("Language", "SimplifiedChineseButton");
			GameManager._instance._EN = false;
			_EN = false;
			_roleView.GetComponent<UGUI_Store>().DoAwake();
            _ScrollView.GetComponent<CenterOnChild_UGUI>().CenterChanged();
        });

		GetButton(_EnglishButton).AddListener(() =>
		{
			languagemanager.EnglishClick();
			SetActiveFalse(_languageView);
			PlayerPrefs.SetString("Language", "EnglishButton");
			GameManager._instance._EN = true;
			_EN = true;
			_roleView.GetComponent<UGUI_Store>().DoAwake();
            _ScrollView.GetComponent<CenterOnChild_UGUI>().CenterChanged();

        });
		#endregion

		#region------------------ShareViewC-------------------

		GetButton(_shareViewC_wechatButton).AddListener(() =>
		{
            ShareResurrection.ShareMenu();
            Log("微信分享");
		});

		GetButton(_shareViewC_QQButton).AddListener(() =>
		{
            ShareResurrection.ShareMenu();
            Log("qq分享");
		});

		GetButton(_shareViewC_back).AddListener(() =>
		{
			UIGameEffectsIn();
			SetActiveFalse(_shareViewC);
		});
		#endregion

		#region-----------------ShareViewE-------------------

		GetButton(_shareViewE_facebookButton).AddListener(() =>
		{
			Log("fecebook分享");
		});

		GetButton(_shareViewE_back).AddListener(() =>
		{
			UIGameEffectsIn();
			SetActiveFalse(_shareViewE);
		});
		#endregion

		#region------------------AboutViewC--------------------

		GetButton(_aboutViewC_moreGame).AddListener(() =>
		{
			Log("更多游戏");
		});

		GetButton(_aboutViewC_Privacy).AddListener(() =>
		{
			Log("隐私政策");
		});

		GetButton(_aboutViewC_wechatButton).AddListener(() =>
		{
			Log("捐赠");
		});

		GetButton(_aboutViewC_weiboButton).AddListener(() =>
		{
			Log("关于微博");
		});

		GetButton(_aboutViewC_back).AddListener(() =>
		{
			UIGameEffectsIn();
			SetActiveFalse(_aboutViewC);
		});
		#endregion

		#region--------------------AboutViewE------------------

		GetButton(_aboutViewE_moreGame).AddListener(() =>
		{
			Log("更多游戏");
		});

		GetButton(_aboutViewE_Privacy).AddListener(() =>
		{
			Log("隐私政策");
		});

		GetButton(_aboutViewE_facebookButton).AddListener(() =>
		{
			Log("关于facebook");
		});

		GetButton(_aboutViewE_back).AddListener(() =>
		{
			UIGameEffectsIn();
			SetActiveFalse(_aboutViewE);
		});
		#endregion

		#region------------------GoldCoinView-----------------

		// Sets _reward only after asking for the video. The coins arrive later through ADCallBack,
		// not here.
		GetButton(_goldCoinAD).AddListener(() =>
        {
            jo.Call("ShowVideo");
            _reward = true;
        });
		// Transform overload: no second click sound is added. It hides the coin view and shows the
		// first view after the listener attached earlier has run.
		GetButton(_goldCoinView_back.transform).AddListener(() =>
		{
			SetActiveFalse(_goldCoinView);
			SetActiveTrue(_firstView);
		});
		#endregion

		#region--------------------Roleview-------------------

		GetButton(_buyButton).AddListener(() =>
		{
			// Both the price and the balance are parsed from on-screen text. A non-numeric label
			// makes Convert.ToInt32 throw, so BuyRoleView and UpdateDateView must have filled the
			// labels first.
			int coin = Convert.ToInt32(_buyButton.transform.Find("Text").GetComponent<Text>().text);
			int money = Convert.ToInt32(_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text);
			// The balance must be strictly greater than the price. For example, a 300 price with
			// exactly 300 coins does nothing, while 301 coins leaves 1.
			if (money > coin)
			{
				_roleView.GetComponent<AudioSource>().Play();
				GameManager._instance.BuyDlcPlayer(_dlcPlayer);
				// Updates the label and PlayerPrefs by hand instead of calling UpdateDateView, so
				// both carry the same new value.
				_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text = (money - coin).ToString();
				PlayerPrefs.SetInt("Money", money - coin);
				// Swaps the buy button for the upgrade buttons, then redraws the page for the same
				// role index.
				RankUpRoleView();
				UpdateRoleView(_dlcPlayer);
			}
		});

		// Closes the level-up panel and re-enables scrolling, which every upgrade listener turns
		// off while the panel is shown.
		GetButton(_boardBG.transform.Find("Back").gameObject).AddListener(() =>
		{
			_roleView.Find("Scroll View").GetComponent<ScrollRect>().enabled = true;
			SetActiveFalse(_blackPanel);
		});
		
		
		GetButton(_starMutiButton).AddListener(() =>
		{
			Log("得分升级");
			// The price is read from the button's "coin" label. When the level is maxed that label
			// reads "max", but UpdateRoleView also disables the button then, so this parse is not
			// reached.
			int coin = Convert.ToInt32(_starMutiButton.transform.Find("coin").GetComponent<Text>().text);
			int money = Convert.ToInt32(_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text);
			Debug.Log(coin +"   " + money);
			// Same strict test as the buy button. An upgrade costing 200 needs at least 201 coins.
			if (money > coin)
			{
				// Locks the role list so it cannot scroll behind the level-up panel; the panel's
				// Back button unlocks it.
				_roleView.Find("Scroll View").GetComponent<ScrollRect>().enabled = false;
				_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text = (money - coin).ToString();
				PlayerPrefs.SetInt("Money", money - coin);
				GameManager._instance.RankUpScoreGain(_dlcPlayer);
				SetActiveTrue(_blackPanel);
				// UpdateBlackPanel re-enables all five buttons, and UpdateRoleView, called after
				// it, disables the maxed ones again. Reversing these two calls would leave maxed
				// buttons clickable.
				UpdateBlackPanel(0);
				// Re-reads Money from PlayerPrefs, which was just written, and refreshes the
				// best-score label.
				UpdateDateView();
				UpdateRoleView(_dlcPlayer);
			}
		});

		// Same flow as the score upgrade, using panel index 1 and the money-gain rank.
		GetButton(_moneyMutiButton).AddListener(() =>
		{
			Log("得钱升级");
			int coin = Convert.ToInt32(_moneyMutiButton.transform.Find("coin").GetComponent<Text>().text);
			int money = Convert.ToInt32(_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text);
			if (money > coin)
			{
				_roleView.Find("Scroll View").GetComponent<ScrollRect>().enabled = false;
				_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text = (money - coin).ToString();
				PlayerPrefs.SetInt("Money", money - coin);
				GameManager._instance.RankUpMoneyGain(_dlcPlayer);
				SetActiveTrue(_blackPanel);
				UpdateBlackPanel(1);
				UpdateDateView();
				UpdateRoleView(_dlcPlayer);
			}
		});

		// Same flow, using panel index 2 and the shield-duration rank.
		GetButton(_shieldMutiButton).AddListener(() =>
		{
			Log("护盾延续时间升级");
			int coin = Convert.ToInt32(_shieldMutiButton.transform.Find("coin").GetComponent<Text>().text);
			int money = Convert.ToInt32(_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text);
			if (money > coin)
			{
				_roleView.Find("Scroll View").GetComponent<ScrollRect>().enabled = false;
				_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text = (money - coin).ToString();
				PlayerPrefs.SetInt("Money", money - coin);
				GameManager._instance.RankUpShield(_dlcPlayer);
				SetActiveTrue(_blackPanel);
				UpdateBlackPanel(2);
				UpdateDateView();
				UpdateRoleView(_dlcPlayer);
			}
		});

		// Same flow, using panel index 3 and the sprint rank.
		GetButton(_speedMutiButton).AddListener(() =>
		{
			Log("冲刺升级升级");
			int coin = Convert.ToInt32(_speedMutiButton.transform.Find("coin").GetComponent<Text>().text);
			int money = Convert.ToInt32(_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text);
			if (money > coin)
			{
				_roleView.Find("Scroll View").GetComponent<ScrollRect>().enabled = false;
				_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text = (money - coin).ToString();
				PlayerPrefs.SetInt("Money", money - coin);
				GameManager._instance.RankUpSprint(_dlcPlayer);
				SetActiveTrue(_blackPanel);
				UpdateBlackPanel(3);
				UpdateDateView();
				UpdateRoleView(_dlcPlayer);
			}
		});

		// Same flow, using panel index 4 and the step-drop rank.
		GetButton(_dissipationSpeedMutiButton).AddListener(() =>
		{
			Log("阶梯小时速率升级");
			int coin = Convert.ToInt32(_dissipationSpeedMutiButton.transform.Find("coin").GetComponent<Text>().text);
			int money = Convert.ToInt32(_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text);
			if (money > coin)
			{
				_roleView.Find("Scroll View").GetComponent<ScrollRect>().enabled = false;
				_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text = (money - coin).ToString();
				PlayerPrefs.SetInt("Money", money - coin);
				GameManager._instance.RankUpRoadDestroy(_dlcPlayer);
				SetActiveTrue(_blackPanel);
				UpdateBlackPanel(4);
				UpdateDateView();
				UpdateRoleView(_dlcPlayer);
			}
		});

		// Pairs with the UIGameEffectsOut done when the role view was opened.
		GetButton(_roleBackButton).AddListener(() =>
		{
			SetActiveFalse(_roleView);
			UIGameEffectsIn();
		});
		#endregion

		#region-----------------InGameview------------------

		// Hides the pause button while paused. CountDown shows it again when play resumes.
		GetButton(_pauseButton).AddListener(() =>
		{
			SetActiveTrue(_pauseView);
			SetActiveFalse(_pauseButton);
			GameManager._instance.PauseGame();
			jo.Call("ShowInsert");
		});

		// Resumes through the same countdown the revive uses, so GameManager.Resurgence is also
		// called when leaving a pause.
		GetButton(_replayButton).AddListener(() =>
		{
			SetActiveFalse(_pauseView);
			StartCoroutine(CountDown());
		});
		#endregion

		#region------------------GameOver-------------------

		GetButton(_ADSButton).AddListener(() =>
		{
			// The test matches the one in Death. With 60 or more coins on the first revive, 60 are
			// paid from the stored balance, for example 100 becomes 40. Otherwise an interstitial
			// is shown and the revive still happens.
			if (_resurgeNum == 0)
			{
				Debug.Log("复活");
				int money = PlayerPrefs.GetInt("Money");
				if (money >= 60)
				{
					Debug.Log("复活金币1");
					money -= 60;
					PlayerPrefs.SetInt("Money", money);
					SetActiveTrue(_gamingView);
					SetActiveFalse(_gameOverView);
					StartCountDown();
					// Only the paid path counts. Revives after an ad leave the counter unchanged.
					_resurgeNum++;
				}
				else
				{
					Debug.Log("广告");
					jo.Call("ShowInsert");
					SetActiveTrue(_gamingView);
					SetActiveFalse(_gameOverView);
					StartCountDown();
				}
			}
			else
			{
				Debug.Log("广告");
				jo.Call("ShowInsert");
				SetActiveTrue(_gamingView);
				SetActiveFalse(_gameOverView);
				StartCountDown();
			}
		});

		// Both game-over exits save the best score as the larger of the stored and current values,
		// add the run's money to the stored balance and reload the "game" scene. For example, a
		// stored 100 plus 25 from the run becomes 125. They differ only in the "Restart" value,
		// which decides whether Init slides the menu in.
		GetButton(_homePageButton).AddListener(() =>
		{
			Log("返回界面");
			PlayerPrefs.SetInt("Restart", 0);
			int BigScore = PlayerPrefs.GetInt("BigerScore");
			int score = GameManager._instance.GetScore();
			BigScore = BigScore > score ? BigScore : score;
			PlayerPrefs.SetInt("BigerScore", BigScore);
			PlayerPrefs.SetInt("Money", GameManager._instance.GetMoney() + PlayerPrefs.GetInt("Money"));
			SceneManager.LoadScene("game");
		});

		GetButton(_gameOver_hintLabel).AddListener(() =>
		{
			Log("重启游戏");
			PlayerPrefs.SetInt("Restart", 1);
			int BigScore = PlayerPrefs.GetInt("BigerScore");
			int score = GameManager._instance.GetScore();
			BigScore = BigScore > score ? BigScore : score;
			PlayerPrefs.SetInt("BigerScore", BigScore);
			PlayerPrefs.SetInt("Money", GameManager._instance.GetMoney() + PlayerPrefs.GetInt("Money"));
			SceneManager.LoadScene("game");
		});
		#endregion
	}
	/// <summary>
	/// Swaps the logo sprite and resizes it to fit; SpriteCh undoes both changes.
	/// </summary>
	public void SpriteEn()
	{
		_logoImageC.GetComponent<RectTransform>().sizeDelta = new Vector2(255, 32);
		_logoImageC.GetComponent<Image>().sprite = en;
    }
	public void SpriteCh()
	{
		_logoImageC.GetComponent<Image>().sprite = ch;
		_logoImageC.GetComponent<RectTransform>().sizeDelta = new Vector2(155, 42);
	}
	/// <summary>
	/// Also saves the best score, so it is kept even if the player closes the game from this
	/// screen. Example: stored best 120 and current score 150 show "BEST : 150" and store 150.
	/// </summary>
	public void UpdateGameOverView()
	{
		Transform panel = _gameOverView.Find("Panel");
		Text levelDate = panel.Find("Level").GetComponent<Text>();
		Text Best = panel.Find("BestLabel").GetComponent<Text>();
		Text Now = panel.Find("NowLabel").GetComponent<Text>();
		levelDate.text = "+" + GameManager._instance.GetMoney().ToString();
		int score = PlayerPrefs.GetInt("BigerScore");
		int presentScore = GameManager._instance.GetScore();
		score = score > presentScore ? score : presentScore;
		PlayerPrefs.SetInt("BigerScore", score);
		if (!GameManager._instance._EN)
		{
			Best.text = "最高 : " + score.ToString();
			Now.text = "本次 : " + (GameManager._instance.GetScore()).ToString();
		}
		else
		{
			Best.text = "BEST : " + score.ToString();
			Now.text = "NOW : " + (GameManager._instance.GetScore()).ToString();
        }
	}

	/// <summary>
	/// Shows the game-over screen and picks the revive button's face. The test here (no paid
	/// revive yet and at least 60 coins) must stay equal to the one in the _ADSButton listener, so
	/// the button shows "Cost" exactly when a paid revive will happen and the ad "Image" otherwise.
	/// </summary>
	public void Death()
	{
		int money = PlayerPrefs.GetInt("Money");
		if (_resurgeNum == 0 && money >= 60)
		{
			SetActiveTrue(_ADSButton.transform.Find("Cost"));
			SetActiveFalse(_ADSButton.transform.Find("Image"));
		}
		else
		{
			// On the ad path the interstitial is preloaded here so it is ready if the revive
			// button is pressed.
			jo.Call("LoadInsert");
			SetActiveFalse(_ADSButton.transform.Find("Cost"));
			SetActiveTrue(_ADSButton.transform.Find("Image"));
		}

		SetActiveTrue(_gameOverView);
		SetActiveFalse(_gamingView);
		UpdateGameOverView();
	}

	private void ShowGameOverView()
	{
		SetActiveTrue(_gameOverView);
		UpdateGameOverView();
	}

	/// <summary>
	/// Calls Resurgence first, then shows 3, 2, 1 for 0.8 s each, 2.4 s in total, before the pause
	/// button returns and ContinueGame runs.
	/// </summary>
	IEnumerator CountDown()
	{
		GameManager._instance.Resurgence();
		Text label = _timeLabel.GetComponent<Text>();
		SetActiveTrue(_timeView);
		for (int i = 3; i >= 1; i--)
		{
			label.text = i.ToString();
			yield return new WaitForSeconds(0.8f);
		}
		SetActiveFalse(_timeView);
		SetActiveTrue(_pauseButton);
		GameManager._instance.ContinueGame();
	}

	/// <summary>
	/// Sends a GET request with the legacy WWW class, waits for it to finish and logs either the
	/// error or a success message; the response body is not read.
	/// </summary>
	IEnumerator SendGet(string _url)
	{

		WWW getData = new WWW(_url);
		yield return getData;
		if (getData.error != null)
		{
			Debug.Log(getData.error);
		}
		else
		{
			Debug.Log("请求ok");
		}

	}
	//主线程才能回调
	public void ADCallBack(string strCode)
	{
		// Pays out only when the callback code is "0" and a reward was requested, so a callback
		// from any other ad flow grants nothing. The 50 coins are written straight to PlayerPrefs
		// and the labels refreshed.
		if (strCode == "0"&&_reward)
		{
			_reward = false;
			PlayerPrefs.SetInt("Money", 50 + PlayerPrefs.GetInt("Money"));
			GameObject.Find("UI").GetComponent<UI>().UpdateDateView();
		}
	}

	public void StartCountDown()
	{
		StartCoroutine(CountDown());
	}
	#endregion

	#region---------------------------UI特效-------------------------

	/// <summary>
	/// Each tween moves relative to where the element is when called, by 120 horizontally, 180
	/// vertically for the logo and 115 for the hint. Calling the same In twice would push elements
	/// 240 off their resting place.
	/// </summary>
	private void UIEffectsIn()
	{
		_leaderboardButton.transform.DOLocalMoveX(_leaderboardButton.transform.localPosition.x + 120, 0.4f);
		_audioButton.transform.DOLocalMoveX(_audioButton.transform.localPosition.x + 120, 0.4f);
		_settingButton.transform.DOLocalMoveX(_settingButton.transform.localPosition.x + 120, 0.4f);
		_removeADSButton.transform.DOLocalMoveX(_removeADSButton.transform.localPosition.x - 120, 0.4f);
		_aboutButton.transform.DOLocalMoveX(_aboutButton.transform.localPosition.x - 120, 0.4f);
		_shareButton.transform.DOLocalMoveX(_shareButton.transform.localPosition.x - 120, 0.4f);

		_logoImageC.transform.DOLocalMoveY(_logoImageC.transform.localPosition.y - 180, 0.4f);
		_goldCoinButton.transform.DOLocalMoveY(_goldCoinButton.transform.localPosition.y - 120, 0.4f);
		_starButton.transform.DOLocalMoveY(_starButton.transform.localPosition.y - 120, 0.4f);
		_RoleButton.transform.DOScale(1, 0.4f);
		_StoreLabel.transform.DOScale(1, 0.4f);
		_hintLabel.transform.DOLocalMoveY(_hintLabel.transform.localPosition.y + 115, 0.4f);
	}

	/// <summary>
	/// Exact reverse of UIEffectsIn: same distances, opposite directions, 0.3 s instead of 0.4 s.
	/// </summary>
	private void UIEffectsOut()
	{
		_leaderboardButton.transform.DOLocalMoveX(_leaderboardButton.transform.localPosition.x - 120, 0.3f);
		_audioButton.transform.DOLocalMoveX(_audioButton.transform.localPosition.x - 120, 0.3f);
		_settingButton.transform.DOLocalMoveX(_settingButton.transform.localPosition.x - 120, 0.3f);
		_removeADSButton.transform.DOLocalMoveX(_removeADSButton.transform.localPosition.x + 120, 0.3f);
		_aboutButton.transform.DOLocalMoveX(_aboutButton.transform.localPosition.x + 120, 0.3f);
		_shareButton.transform.DOLocalMoveX(_shareButton.transform.localPosition.x + 120, 0.3f);

		_logoImageC.transform.DOLocalMoveY(_logoImageC.transform.localPosition.y + 180, 0.3f);
		_goldCoinButton.transform.DOLocalMoveY(_goldCoinButton.transform.localPosition.y + 120, 0.3f);
		_starButton.transform.DOLocalMoveY(_starButton.transform.localPosition.y + 120, 0.3f);
		_RoleButton.transform.DOScale(0, 0.3f);
		_StoreLabel.transform.DOScale(0, 0.3f);
		_hintLabel.transform.DOLocalMoveY(_hintLabel.transform.localPosition.y - 115, 0.3f);
	}

	/// <summary>
	/// Like UIEffectsIn but leaves the logo, coin button and star button in place. It pairs with
	/// UIGameEffectsOut for the settings, about, coin and role views.
	/// </summary>
	private void UIGameEffectsIn()
	{
		_leaderboardButton.transform.DOLocalMoveX(_leaderboardButton.transform.localPosition.x + 120, 0.4f);
		_audioButton.transform.DOLocalMoveX(_audioButton.transform.localPosition.x + 120, 0.4f);
		_settingButton.transform.DOLocalMoveX(_settingButton.transform.localPosition.x + 120, 0.4f);
		_removeADSButton.transform.DOLocalMoveX(_removeADSButton.transform.localPosition.x - 120, 0.4f);
		_aboutButton.transform.DOLocalMoveX(_aboutButton.transform.localPosition.x - 120, 0.4f);
		_shareButton.transform.DOLocalMoveX(_shareButton.transform.localPosition.x - 120, 0.4f);

		_RoleButton.transform.DOScale(1, 0.4f);
		_StoreLabel.transform.DOScale(1, 0.4f);
		_hintLabel.transform.DOLocalMoveY(_hintLabel.transform.localPosition.y + 115, 0.4f);
	}

	/// <summary>
	/// Counterpart to UIGameEffectsIn; mixing it with UIEffectsIn would move the logo and top
	/// buttons without a matching return.
	/// </summary>
	private void UIGameEffectsOut()
	{
		_leaderboardButton.transform.DOLocalMoveX(_leaderboardButton.transform.localPosition.x - 120, 0.3f);
		_audioButton.transform.DOLocalMoveX(_audioButton.transform.localPosition.x - 120, 0.3f);
		_settingButton.transform.DOLocalMoveX(_settingButton.transform.localPosition.x - 120, 0.3f);
		_removeADSButton.transform.DOLocalMoveX(_removeADSButton.transform.localPosition.x + 120, 0.3f);
		_aboutButton.transform.DOLocalMoveX(_aboutButton.transform.localPosition.x + 120, 0.3f);
		_shareButton.transform.DOLocalMoveX(_shareButton.transform.localPosition.x + 120, 0.3f);

		_RoleButton.transform.DOScale(0, 0.3f);
        _StoreLabel.transform.DOScale(0, 0.3f);
		_hintLabel.transform.DOLocalMoveY(_hintLabel.transform.localPosition.y - 115, 0.3f);
	}

	/// <summary>
	/// Spawns 20 copies of the "ADEffect" resource on the remove-ads button. Copy i starts growing
	/// and fading after i × 0.2 s (0.2 s to 4.0 s), and every copy is destroyed 6 s after spawning.
	/// The field keeps only the last copy.
	/// </summary>
	private void ADEffect()
    {
		for (int i = 1; i <= 20; i++)
		{
			_removeADEffect = Instantiate(Resources.Load("ADEffect") as GameObject);
			_removeADEffect.transform.SetParent(_removeADSButton.transform, false);
			_removeADEffect.transform.DOScale(1.8f, 1.8f).SetLoops(-1, LoopType.Yoyo).SetDelay(i * 0.2f);
			_removeADEffect.GetComponent<Image>().DOColor(Color.clear, 1.6f).SetDelay(i * 0.2f);
			Destroy(_removeADEffect, 6);
        }
	}

	private void CoinEffect()
    {
		// Twenty yoyo loops of 0.3 s: ten grow-and-shrink cycles, 6 s in all.
		_goldCoinButton.transform.DOScale(1.2f, 0.3f).SetLoops(20, LoopType.Yoyo);
	}
    #endregion

    #region-----------------------UI更新-------------------------

    /// <summary>
    /// Shown once the role is owned: the five upgrade buttons replace the buy button.
    /// </summary>
    private void RankUpRoleView()
    {
		SetActiveTrue(_starMutiButton);
		SetActiveTrue(_moneyMutiButton);
		SetActiveTrue(_shieldMutiButton);
		SetActiveTrue(_speedMutiButton);
		SetActiveTrue(_dissipationSpeedMutiButton);
		SetActiveFalse(_buyButton);
    }

	/// <summary>
	/// Shown for a role not yet owned. The price label is filled from the role's _cost, which the
	/// buy listener later parses back.
	/// </summary>
	private void BuyRoleView()
    {
		SetActiveFalse(_starMutiButton);
		SetActiveFalse(_moneyMutiButton);
		SetActiveFalse(_shieldMutiButton);
		SetActiveFalse(_speedMutiButton);
		SetActiveFalse(_dissipationSpeedMutiButton);
		SetActiveTrue(_buyButton);
		Text cost = _buyButton.transform.Find("Text").GetComponent<Text>();
		Role dlcRole = GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer];
		cost.text = dlcRole._cost.ToString();
	}

	private void UpdateRoleImage()
    {
		_RoleButton.transform.Find("Image").GetComponent<Image>().sprite = _dlcSprits[_dlcPlayer];
	}

	/// <summary>
	/// Re-enables every upgrade button. Callers that care about maxed levels must disable those
	/// again afterwards, as UpdateRoleView does.
	/// </summary>
	private void UpdateMutiButtons()
    {
		for (int i = 0; i < 5; i++)
			_mutiButtons[i].enabled = true;
	}

	/// <summary>
	/// The index selects which upgrade was bought: 0 score, 1 money, 2 shield, 3 sprint, 4 step
	/// drop. GetDetail supplies the new value shown in the detail line.
	/// </summary>
	private void UpdateBlackPanel(int index)
    {

		SetProjectImageActiveTrue(index);
		Text roleLevel = _boardBG.transform.Find("Level").GetComponent<Text>();
		Image roleImage = _boardBG.transform.Find("RoleImage").GetComponent<Image>();
		Text roleTitle = _boardBG.transform.Find("RoleTitle").GetComponent<Text>();
		Text roleDetail = _boardBG.transform.Find("DetailLabel").GetComponent<Text>();
		Text title = _boardBG.transform.Find("Title").GetComponent<Text>();

		roleImage.sprite = _dlcSprits[_dlcPlayer];
		// Copies the role's title text from the store page rather than looking it up again.
		roleTitle.text = _roleTitle.GetComponent<Text>().text;
		title.text = GameManager._instance._EN ? "CONGRATULATIONS" : "恭喜!技能升级";
		float detail = GameManager._instance.GetDetail(_dlcPlayer, index);
		switch (index)
		{
			case 0: 
				roleLevel.text = "LEVEL "+ GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_scoreGain;
				if (_EN)
                    roleDetail.text = "The score coin acquisition ability is  X" + detail;
				else
					roleDetail.text = "分数获得能力现在是 X" + detail;
				break;
			case 1:
				roleLevel.text = "LEVEL " + GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_moneyGain;
				if (_EN)
					roleDetail.text = "The money coin acquisition ability is  X" + detail;
				else
					roleDetail.text = "金币获得能力现在是 X" + detail;
				break;
			case 2:
				roleLevel.text = "LEVEL " + GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_shieldDuration;
				if (_EN)
					roleDetail.text = "Now shield duration is" + detail + "S";
				else
					roleDetail.text = "护盾持续时间现在是" + detail + "S";
				break;
			case 3:
				roleLevel.text = "LEVEL " + GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_sprintGain;
				if (_EN)
					roleDetail.text = "Now the sprint index is   " + detail;
				else
					roleDetail.text = "冲刺指数现在是   " + detail;
				break;
			case 4:
				roleLevel.text = "LEVEL " + GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_roadDestroyRate;
				if (_EN)
					roleDetail.text = "Drop a step every " + detail + " seconds";
				else
					roleDetail.text = "每隔 " + detail + " S掉落一块台阶";
				break;
		}
		UpdateMutiButtons();
	}

	/// <summary>
	/// Rewrites both top labels from PlayerPrefs, so anything that changes Money or BigerScore must
	/// write PlayerPrefs before calling this.
	/// </summary>
	public void UpdateDateView()
	{
		_goldCoinButton.transform.Find("NumberLabel").GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();
		_starButton.transform.Find("NumberLabel").GetComponent<Text>().text = PlayerPrefs.GetInt("BigerScore").ToString();
	}

	/// <summary>
	/// A missing key reads as 0, so music starts off and the close icon shows until the player
	/// turns it on.
	/// </summary>
	private void UpdateFirstView()
	{
		int haveMusic = PlayerPrefs.GetInt("HaveMusic");
		Sprite spriteIcon = _audioOpenIcon;
		if (haveMusic == 0)
		{
			GameManager._instance.StopMusic();
			spriteIcon = _audioCloseIcon;
		}
		else
		{
			GameManager._instance.StartMusic();
		}
		_audioButton.transform.Find("Image").GetComponent<Image>().sprite = spriteIcon;
	}

	public void UpdateGamingView()
	{
		_gamingView_starButton.transform.Find("NumberLabel").GetComponent<Text>().text = GameManager._instance.GetScore().ToString();
	}

	/// <summary>
	/// Assigns sprites 0 to 5 to the first six children of "Grid"; the grid needs at least six
	/// children.
	/// </summary>
	public void UpdateScrollView()
    {
		Transform grid = _ScrollView.transform.Find("Grid");
		for (int i = 0; i < 6; i++)
			grid.GetChild(i).GetComponent<Image>().sprite = _dlcSprits[i];
	}

	/// <summary>
	/// Makes the given index the current role even when it is not owned. Only owned roles are saved
	/// and loaded into the player.
	/// </summary>
	public void UpdateRoleView(int index)
	{
		_dlcPlayer = index;
		if (GameManager._instance.IsBuy(index))
		{
			PlayerPrefs.SetInt("dlcPlayer", index);
			GameManager._instance._dlc.InitPlayer(index);
			UpdateRoleImage();
			// Re-enables all buttons first, so that the checks below disable only the maxed ones.
			UpdateMutiButtons();
			RankUpRoleView();

			// A cost of exactly 800 from GameManager is treated as the top level: the button is
			// disabled, the price reads "max", the coin icon is hidden and the label is nudged
			// left.
			if (GameManager._instance.GetScoreGainCost(_dlcPlayer) == 800)
			{
				_starMutiButton.GetComponent<Button>().enabled = false;
				_starMutiButton.transform.Find("coin").GetComponent<Text>().text = "max";
				_starMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(12.6f, -85.4f);
				_starMutiButton.transform.Find("imgcoin").gameObject.SetActive(false);
			}
			else
            {
				_starMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(17.2f, -85.4f);
				_starMutiButton.transform.Find("coin").GetComponent<Text>().text = GameManager._instance.GetScoreGainCost(index).ToString();
				_starMutiButton.transform.Find("imgcoin").gameObject.SetActive(true);
			}

			if (GameManager._instance.GetMoneyGainCost(_dlcPlayer) == 800)
			{
				_moneyMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(12.6f, -85.4f);
				_moneyMutiButton.GetComponent<Button>().enabled = false;
				_moneyMutiButton.transform.Find("coin").GetComponent<Text>().text = "max";
				_moneyMutiButton.transform.Find("imgcoin").gameObject.SetActive(false);
			}
			else
			{
				_moneyMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(17.2f, -85.4f);
				_moneyMutiButton.transform.Find("coin").GetComponent<Text>().text = GameManager._instance.GetMoneyGainCost(index).ToString();
				_moneyMutiButton.transform.Find("imgcoin").gameObject.SetActive(true);
			}

			if (GameManager._instance.GetShieldCost(_dlcPlayer) == 800)
			{
				_shieldMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(1f, -85.4f);
				_shieldMutiButton.GetComponent<Button>().enabled = false;
				_shieldMutiButton.transform.Find("coin").GetComponent<Text>().text = "max";
				_shieldMutiButton.transform.Find("imgcoin").gameObject.SetActive(false);
			}
			else
			{
				_shieldMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(4f, -85.4f);
				_shieldMutiButton.transform.Find("coin").GetComponent<Text>().text = GameManager._instance.GetShieldCost(index).ToString();
				_shieldMutiButton.transform.Find("imgcoin").gameObject.SetActive(true);
			}

			if (GameManager._instance.GetSprintCost(_dlcPlayer) == 800)
			{
				_speedMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(12.6f, -85.4f);
				_speedMutiButton.GetComponent<Button>().enabled = false;
				_speedMutiButton.transform.Find("coin").GetComponent<Text>().text = "max";
				_speedMutiButton.transform.Find("imgcoin").gameObject.SetActive(false);
			}
			else
			{
				_speedMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(17.2f, -85.4f);
				_speedMutiButton.transform.Find("coin").GetComponent<Text>().text = GameManager._instance.GetSprintCost(index).ToString();
				_speedMutiButton.transform.Find("imgcoin").gameObject.SetActive(true);
			}

			if (GameManager._instance.GetRoadDestroyCost(_dlcPlayer) == 800)
			{
				_dissipationSpeedMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(12.6f, -85.4f);
				_dissipationSpeedMutiButton.GetComponent<Button>().enabled = false;
				_dissipationSpeedMutiButton.transform.Find("coin").GetComponent<Text>().text = "max";
				_dissipationSpeedMutiButton.transform.Find("imgcoin").gameObject.SetActive(false);
			}
			else
			{
				_dissipationSpeedMutiButton.transform.Find("coin").GetComponent<RectTransform>().localPosition = new Vector2(17.2f, -85.4f);
				_dissipationSpeedMutiButton.transform.Find("coin").GetComponent<Text>().text = GameManager._instance.GetRoadDestroyCost(index).ToString();
				_dissipationSpeedMutiButton.transform.Find("imgcoin").gameObject.SetActive(true);
			}

			// The level captions come straight from the role's stored ranks.
			_starMutiButton.transform.Find("Text").GetComponent<Text>().text = "LEVEL " + GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_scoreGain;
			_moneyMutiButton.transform.Find("Text").GetComponent<Text>().text = "LEVEL " + GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_moneyGain;
			_shieldMutiButton.transform.Find("Text").GetComponent<Text>().text = "LEVEL " + GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_shieldDuration;
			_speedMutiButton.transform.Find("Text").GetComponent<Text>().text = "LEVEL " + GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_sprintGain;
			_dissipationSpeedMutiButton.transform.Find("Text").GetComponent<Text>().text = "LEVEL " + GameManager._instance._playerInforMation._dic_DLCRole[_dlcPlayer]._rank_roadDestroyRate;
			// The index is written under both "dlcPlayer" and "DLCplayer".
			PlayerPrefs.SetInt("DLCplayer", _dlcPlayer);
		}
		else
		{
			BuyRoleView();
		}
	}
	#endregion

	#region-------------------每个按键共同事件-------------------

	/// <summary>
	/// Every call adds one more sound listener to the button. Wrapping the same button twice would
	/// play the sound twice per click.
	/// </summary>
	private Button.ButtonClickedEvent GetButton(GameObject button)
	{
		button.GetComponent<Button>().onClick.AddListener(() =>
		{
			_UIsound.Play();
		});
		return button.GetComponent<Button>().onClick;
	}
	/// <summary>
	/// This overload adds no click sound; the skill button is silent, and the gold coin view's
	/// back button takes its sound from its first listener.
	/// </summary>
	private Button.ButtonClickedEvent GetButton(Transform button)
    {
		return button.GetComponent<Button>().onClick;
	}

	/// <summary>
	/// These four helpers only show or hide; they do nothing else and do not check for null.
	/// </summary>
	public void SetActiveTrue(Transform target)
    {
		target.gameObject.SetActive(true);
	}
	public void SetActiveTrue(GameObject target)
	{
		target.SetActive(true);
	}
	public void SetActiveFalse(Transform target)
	{
		target.gameObject.SetActive(false);
	}
	public void SetActiveFalse(GameObject target)
	{
		target.SetActive(false);
	}
	private void Log(string message)
	{
	}
	#endregion

	#region----------------DlC具体功能--------------

	/// <summary>
	/// Uses the full UIEffectsOut, so the logo and top buttons leave too. The hint label slides
	/// down as part of it.
	/// </summary>
	public void StartGame()
    {
		UIEffectsOut();
		SetActiveTrue(_gamingView);
		GameManager._instance.StartPlay();
		jo.Call("ShowBanner");	
	}

	/// <summary>
	/// Shows only child num of BoardBG/ProjectImage among the first five. A value outside 0 to 4
	/// hides all five.
	/// </summary>
	private void SetProjectImageActiveTrue(int num)
    {
		Transform pro = _blackPanel.transform.Find("BoardBG/ProjectImage"); 

		for (int i = 0; i < 5;i++)
        {
			if (num == i)
				SetActiveTrue(pro.GetChild(i));
			else
				SetActiveFalse(pro.GetChild(i));
        }
    }

	/// <summary>
	/// The first label change comes after one second, showing timer, and the loop runs down to 0.
	/// With 45 the button stays disabled for about 46 seconds.
	/// </summary>
	IEnumerator ShieldCD(int timer)
    {
        for (int i = timer; i >= 0; i--)
        {
			yield return new WaitForSeconds(1);
			_skillButton.Find("Text").GetComponent<Text>().text = i.ToString();
		}
		_skillButton.GetComponent<Button>().enabled = true;
	}

    #endregion
}

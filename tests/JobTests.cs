/*
 * Plays the example scene end to end through Game's helpers. Every test begins with FirstStart or
 * LaterStart, which delete the saved data, and may seed PlayerPrefs before a further Load. Each
 * test then drives the host with click, drag, key, touch, wait and send commands. It checks UI
 * text, active views, GameManager fields, saved prefs and the lines printed for ads and sharing.
 * Waits are in game seconds; at the 0.02 s frame that the trail test's comment implies, "wait
 * 0.04" is two frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// One test a job of the game, through the example's scene.
public class JobTests
{
    /// <summary>
    /// Reads GameManager._instance on every call, so after a Load or a return home it gives the
    /// newly created manager; keeping an older reference is how the home-page test tells the two
    /// apart.
    /// </summary>
    static GameManager GM => Game.GM;

    [Fact]
    public void FirstStartCreatesRolesTakesTheSystemLanguageAndPlaysTheTutorial()
    {
        // Clears the save and loads with LANG set to zh_CN.UTF-8; the asserts then check what a
        // first start writes: AppInfo, six roles in the saved player info and the Chinese language
        // choice.
        Game.FirstStart("zh_CN.UTF-8");
        Assert.Equal("ss", PlayerPrefs.GetString("AppInfo"));
        Assert.Equal(6, new MyModule().LoadPlayerInfo()._dic_DLCRole.Count);
        Assert.Equal("SimplifiedChineseButton", PlayerPrefs.GetString("Language"));
        Assert.Equal("点击开始", Game.Text("UI/FirstView/HintLabel"));
        // On a first start the video player is enabled; the later-start test expects it disabled.
        Assert.True(Game.Obj("Video").GetComponent<VideoPlayer>().enabled);
        // The host's output for this click must mention that the canvas is off.
        Assert.Contains("canvas is off", Game.Do("click UI/FirstView/HintLabel"));

        // After 14.1 seconds the video player has been disabled and the TeachUI view is showing.
        Game.Do("wait 14.1");
        Assert.False(Game.Obj("Video").GetComponent<VideoPlayer>().enabled);
        Assert.True(Game.Active("UI/TeachUI"));
        Vector3 start = Game.Role;
        // While TeachUI is up, holding S for 0.2 s must leave the role where it was.
        Game.Do("key S down", "wait 0.2", "key S up");
        Assert.Equal(start, Game.Role);

        // Only after TeachButton is clicked does the view close and the same key press move the
        // role.
        Game.Do("click UI/TeachUI/TeachButton", "key S down", "wait 0.2", "key S up");
        Assert.False(Game.Active("UI/TeachUI"));
        Assert.NotEqual(start, Game.Role);
    }

    [Fact]
    public void LaterStartLoadsRolesAndLanguageAndEveryTenthShowsAVideo()
    {
        // The role purchase and the prefs written next are what the two loads below must pick up.
        Game.FirstStart();
        GM.BuyDlcPlayer(2);
        PlayerPrefs.SetString("Language", "SimplifiedChineseButton");
        PlayerPrefs.SetInt("playNum", 9);
        // With playNum at 9 a load counts up to 10 and prints no ShowVideo; the next load sees 10,
        // prints ShowVideo and resets the count to 0.
        Assert.DoesNotContain("ShowVideo", Game.Capture(Game.Load));
        Assert.Equal(10, PlayerPrefs.GetInt("playNum"));

        Assert.Contains("ShowVideo", Game.Capture(Game.Load));
        Assert.Equal(0, PlayerPrefs.GetInt("playNum"));
        // BuyDlcPlayer through the old manager was saved, so the reloaded one still owns role 2;
        // the Chinese setting clears _EN and relabels the store.
        Assert.True(GM.IsBuy(2));
        Assert.False(GM._EN);
        Assert.Equal("商店", Game.Text("UI/FirstView/StoreLabel"));
        // A later start has no tutorial, so the video player stays disabled.
        Assert.False(Game.Obj("Video").GetComponent<VideoPlayer>().enabled);
    }

    [Fact]
    public void StartingARunSlidesTheMenuOutAndShowsTheBanner()
    {
        Game.LaterStart();
        // Half a second lets the menu settle before the button's x is taken as the baseline.
        Game.Do("wait 0.5");
        float x = Game.Obj("UI/FirstView/LeaderboardButton").transform.localPosition.x;
        // Starting a run prints ShowBanner and within 0.4 s slides LeaderboardButton 120 units
        // left; the comparison allows three decimal places.
        string output = Game.Do("click UI/FirstView/HintLabel", "wait 0.4");
        Assert.Contains("ShowBanner", output);
        Assert.True(Game.Active("UI/GamingView"));
        Assert.Equal(x - 120, Game.Obj("UI/FirstView/LeaderboardButton").transform.localPosition.x, 3);
        // Run settings with the default role: camera size 4.87, road destroy time 2.5, no skill
        // button and no sprint.
        Assert.Equal(4.87f, Game.Obj("Camera/Main Camera").GetComponent<Camera>().orthographicSize);
        Assert.Equal(2.5f, Game.Obj("Tower").GetComponent<AutoRoad>()._roadDestoryTime);
        Assert.False(Game.Active("UI/GamingView/SkillButton"));
        Assert.False(GM._dofast);
    }

    [Fact]
    public void RollingClimbsScoresAndBuildsANewSide()
    {
        Game.LaterStart();
        Game.StartRun();
        Transform tower = Game.Obj("Tower").transform;
        // Child count before rolling; only children appended afterwards, at indexes from here up,
        // are counted below.
        int pieces = tower.childCount;
        float cameraY = Game.Obj("Camera").transform.position.y;
        // Traps and sprint scrolls are removed every frame, so plain rolling alone moves the
        // score, the role, the camera and the tower.
        Game.RollWithoutTraps(2.5f);
        Assert.Equal("2", Game.Text("UI/GamingView/StarButton/NumberLabel"));
        Assert.True(Game.Role.y > 2.6f);
        Assert.True(Game.Obj("Camera").transform.position.y > cameraY + 2);
        // Counts, among the children appended after the baseline, those whose name contains road.
        Assert.Equal(11, Enumerable.Range(pieces, tower.childCount - pieces).Count(i => tower.GetChild(i).name.Contains("road")));
    }

    /// <summary>
    /// Runs once with the keyboard and once with touch, which must act alike.
    /// </summary>
    [Theory]
    [InlineData("key S down", "key S up")]
    [InlineData("touch moved", "touch ended")]
    public void ReleasingChangesTheTrail(string hold, string release)
    {
        Game.LaterStart();
        Game.StartRun();
        // 24 frames turn the role 345.6 degrees, inside the angle where ChangeState takes Doing.
        Game.Do(hold, "wait 0.48");
        Assert.True(Game.Trail().GetBool("doing"));
        // One 0.02 s frame after release is enough for the trail to leave doing and set pause.
        Game.Do(release, "wait 0.02");
        Assert.False(Game.Trail().GetBool("doing"));
        Assert.True(Game.Trail().GetBool("pause"));
    }

    [Fact]
    public void TheRoadCrumblesBehindAndFallingBehindKills()
    {
        Game.LaterStart();
        Game.StartRun();
        Transform first = Game.Obj("Tower").transform.GetChild(1);
        float y = first.position.y;
        // A 1 s roll then 3.1 s idle sets _canRoadDestroy; three more seconds drop the first step
        // (Tower child 1) by more than 5 units.
        Game.Do("key S down", "wait 1", "key S up", "wait 3.1");
        Assert.True(GM._canRoadDestroy);
        Game.Do("wait 3");
        Assert.True(first.position.y < y - 5);
        // The role is still alive after the crumbling starts; 15 more seconds without rolling end
        // the run.
        Assert.False(GM._isDeath);

        Game.Do("wait 15");
        Assert.True(GM._isDeath);
        Assert.True(Game.Active("UI/GameOverView"));
        // At death a Ninja0(Clone) object exists in the scene, and it must keep falling during the
        // next 0.2 s.
        Transform clone = GameObject.Find("Ninja0(Clone)").transform;
        float fall = clone.position.y;
        Game.Do("wait 0.2");
        Assert.True(clone.position.y < fall);
    }

    [Fact]
    public void PickupsGiveCoinsSprintAndShield()
    {
        Game.LaterStart();
        Game.StartRun();
        AutoRoad road = Game.Obj("Tower").GetComponent<AutoRoad>();
        // A coin dropped on the role is taken within two frames: money reaches 1, its sound plays,
        // its children are removed, and the object is gone within a second.
        GameObject coin = Object.Instantiate(road._money, Game.Role, Quaternion.identity);
        Game.Do("wait 0.04");
        Assert.Equal(1, GM.GetMoney());
        Assert.True(coin.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, coin.transform.childCount);
        Game.Do("wait 1");
        // A destroyed Unity object compares equal to null, so this checks that the coin was
        // destroyed.
        Assert.True(coin == null);

        // Scrolls go just under the role; blue sets the shield's burn flag, red starts sprint at
        // time scale 2.
        Object.Instantiate(road._blueScroll, Game.Role - new Vector3(0, 0.4f, 0), Quaternion.identity);
        Game.Do("wait 0.04");
        Assert.True(Game.Obj("Tower/Role/Shield").GetComponent<Animator>().GetBool("burn"));

        Object.Instantiate(road._redScroll, Game.Role - new Vector3(0, 0.4f, 0), Quaternion.identity);
        Game.Do("wait 0.04");
        Assert.True(GM._dofast);
        Assert.Equal(2, Time.timeScale);

        // A pause holds the sprint; it goes on after the countdown.
        Game.Do("click UI/GamingView/PauseButton", "wait 0.04");
        // While paused the role stays put and time scale is 1; after Replay and the 2.5 s
        // countdown, sprint and scale 2 come back.
        Vector3 paused = Game.Role;
        Game.Do("wait 1");
        Assert.Equal(paused, Game.Role);
        Assert.Equal(1, Time.timeScale);
        Game.Do("click UI/PauseView/ReplayButton", "wait 2.5");
        Assert.True(GM._dofast);
        Assert.Equal(2, Time.timeScale);
    }

    [Theory]
    [InlineData("_fireTrap", 1.4f)]
    [InlineData("_swordTrap", 0.9f)]
    [InlineData("_kanifTrap", 0)]
    [InlineData("_spikesTrap", 0)]
    [InlineData("_bombTrap", 0)]
    [InlineData("_remoteTrap", 0)]
    public void EachTrapKillsOnceItReachesTheRole(string trap, float harmless)
    {
        Game.LaterStart();
        Game.StartRun();
        Game.TrapAtRole(trap);
        // The invariant culture keeps a dot in the number, so the command is the same on machines
        // whose culture writes a decimal comma.
        Game.Do("wait " + harmless.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.False(GM._isDeath);
        Game.Do("wait 1.5");
        Assert.True(GM._isDeath);
        Assert.True(Game.Active("UI/GameOverView"));
        // At death the Ninja0 model under the role is switched off.
        Assert.False(Game.Obj("Tower/Role/Ninja0").activeSelf);
    }

    [Fact]
    public void AShieldBreaksInsteadAndFastModeSmashesTraps()
    {
        Game.LaterStart();
        Game.StartRun();
        // The shield is given before a knife is set on step 1, which 0.3 s of rolling reaches.
        GM.GetShield();
        GameObject knife = Game.PlaceTrap("_kanifTrap", Game.Step(1));
        Game.Do("key S down", "wait 0.3", "key S up");
        Assert.False(GM._isDeath);
        // The shield takes the hit: no death, the knife's kanif child is removed, the shield's
        // break flag is set and its particles play.
        Assert.Null(knife.transform.Find("kanif"));
        Assert.True(Game.Obj("Tower/Role/Shield").GetComponent<Animator>().GetBool("break"));
        Assert.True(Game.Obj("Tower/Role/ShieldBreak").GetComponent<ParticleSystem>().isPlaying);
        // The broken pieces fall onto the step and sound.
        Assert.True(GameObject.Find("break").GetComponent<AudioSource>().isPlaying);

        // A second knife, on step 5, is met in sprint mode started directly with Dofast, and is
        // smashed the same way without a death.
        knife = Game.PlaceTrap("_kanifTrap", Game.Step(5));
        GM.Dofast();
        Game.Do("wait 0.5");
        Assert.False(GM._isDeath);
        Assert.Null(knife.transform.Find("kanif"));
    }

    [Fact]
    public void TheSkillButtonShieldsAndCoolsDownFor45Seconds()
    {
        Game.FirstStart();
        // Role 3 is bought and chosen in the save before Load; with the default role the run hides
        // the skill button.
        GM.BuyDlcPlayer(3);
        PlayerPrefs.SetInt("DLCplayer", 3);
        Game.Load();
        Game.StartRun();
        // About a second after the click the shield is burning and the label counts 45; clicking
        // again prints disabled.
        Game.Do("click UI/GamingView/SkillButton", "wait 1.01");
        Assert.True(Game.Obj("Tower/Role/Shield").GetComponent<Animator>().GetBool("burn"));
        Assert.Equal("45", Game.Text("UI/GamingView/SkillButton/Text"));
        Assert.Contains("disabled", Game.Do("click UI/GamingView/SkillButton"));
        // After 45 s more the label reads 0 and the button answers clicked again.
        Game.Do("wait 45");
        Assert.Equal("0", Game.Text("UI/GamingView/SkillButton/Text"));
        Assert.Contains("clicked", Game.Do("click UI/GamingView/SkillButton"));
    }

    [Fact]
    public void PauseStopsTheRunAndResumesAfterACountdown()
    {
        Game.LaterStart();
        Game.StartRun();
        // A short roll first, so the pause comes during a run; pausing prints ShowInsert and shows
        // PauseView.
        Game.Do("key S down", "wait 0.1", "key S up");
        Assert.Contains("ShowInsert", Game.Do("click UI/GamingView/PauseButton"));
        Assert.True(GM._ispause);
        Assert.True(Game.Active("UI/PauseView"));
        Vector3 at = Game.Role;
        // Input while paused does not move the role.
        Game.Do("key S down", "wait 0.3", "key S up");
        Assert.Equal(at, Game.Role);

        // Replay starts a countdown on TimeView: 3 at 0.1 s, 2 at 0.9 s while still paused, and by
        // 2.5 s the run resumes with the pause button back.
        Game.Do("click UI/PauseView/ReplayButton", "wait 0.1");
        Assert.Equal("3", Game.Text("UI/TimeView/TimeLabel"));
        Game.Do("wait 0.8");
        Assert.Equal("2", Game.Text("UI/TimeView/TimeLabel"));
        Assert.True(GM._ispause);
        Game.Do("wait 1.6");
        Assert.False(GM._ispause);
        Assert.False(Game.Active("UI/TimeView"));
        Assert.True(Game.Active("UI/GamingView/PauseButton"));
    }

    [Fact]
    public void GameOverShowsScoresRevivesGoesHomeAndRestarts()
    {
        Game.LaterStart();
        // Money is written before Load so the game reads 75 coins; 1.1 s of rolling scores 1
        // before the knife kills.
        PlayerPrefs.SetInt("Money", 75);
        Game.Load();
        Game.StartRun();
        Game.RollWithoutTraps(1.1f);
        Game.TrapAtRole("_kanifTrap");
        Game.Do("wait 0.3");
        // A first score of 1 is both best and now, is saved as BigerScore, and the revive button
        // shows its coin cost.
        Assert.Equal("BEST : 1", Game.Text("UI/GameOverView/Panel/BestLabel"));
        Assert.Equal("NOW : 1", Game.Text("UI/GameOverView/Panel/NowLabel"));
        Assert.Equal("+0", Game.Text("UI/GameOverView/Panel/Level"));
        Assert.Equal(1, PlayerPrefs.GetInt("BigerScore"));
        Assert.True(Game.Active("UI/GameOverView/ADSButton/Cost"));

        // The first revive costs 60 coins; later ones show an ad instead.
        Game.Do("click UI/GameOverView/ADSButton", "wait 2.5");
        // 75 − 60 leaves 15 coins, and the role is back after the 2.5 s wait.
        Assert.Equal(15, PlayerPrefs.GetInt("Money"));
        Assert.False(GM._isDeath);
        Assert.True(Game.Obj("Tower/Role/Ninja0").activeSelf);
        // For the second death coins are plentiful, yet an interstitial is loaded and the button
        // shows an image instead of the cost; reviving prints ShowInsert and takes nothing.
        PlayerPrefs.SetInt("Money", 100);
        Game.TrapAtRole("_kanifTrap");
        Assert.Contains("LoadInsert", Game.Do("wait 0.3"));
        Assert.True(Game.Active("UI/GameOverView/ADSButton/Image"));
        Assert.Contains("ShowInsert", Game.Do("click UI/GameOverView/ADSButton", "wait 2.5"));
        Assert.Equal(100, PlayerPrefs.GetInt("Money"));
        Assert.False(GM._isDeath);

        Game.TrapAtRole("_kanifTrap");
        Game.Do("wait 0.3");
        // Going home reloads the scene: a new GameManager, the run view off, and the home star
        // label showing the best score of 1.
        GameManager before = GM;
        Game.Do("click UI/GameOverView/HomePageButton", "wait 0.02");
        Assert.NotSame(before, GM);
        Assert.False(Game.Active("UI/GamingView"));
        Assert.Equal("1", Game.Text("UI/DateView/StarButton/NumberLabel"));

        // From the game-over view, the hint label starts a new run at once, and the Restart pref
        // reads 0.
        Game.StartRun();
        Game.TrapAtRole("_kanifTrap");
        Game.Do("wait 0.3", "click UI/GameOverView/HintLabel", "wait 0.02");
        Assert.True(Game.Active("UI/GamingView"));
        Assert.True(GM._gameBegan);
        Assert.Equal(0, PlayerPrefs.GetInt("Restart"));
    }

    [Fact]
    public void TheRoleStoreSelectsBuysAndUpgradesRoles()
    {
        Game.LaterStart();
        // 2000 coins cover the 300 purchase and all five upgrades; dragging the role list by −190
        // brings RUNNER forward.
        PlayerPrefs.SetInt("Money", 2000);
        Game.Load();
        Game.Do("click UI/FirstView/RoleButton", "drag UI/RoleView/Scroll View -190", "wait 0.3");
        Assert.Equal("RUNNER", Game.Text("UI/RoleView/RoleTitle"));
        Assert.Equal("300", Game.Text("UI/RoleView/BuyButton/Text"));
        Assert.False(Game.Active("UI/RoleView/StarMutiButton"));

        // Buying saves role 1 as owned and selected, takes 300 (2000 → 1700), switches the model
        // to Ninja1 and hides the buy button.
        Game.Do("click UI/RoleView/BuyButton");
        Assert.True(new MyModule().LoadPlayerInfo()._dic_DLCRole[1]._isBuy);
        Assert.Equal(1, PlayerPrefs.GetInt("DLCplayer"));
        Assert.Equal("1700", Game.Text("UI/DateView/GoldCoinButton/NumberLabel"));
        Assert.True(Game.Active("Tower/Role/Ninja1"));
        Assert.False(Game.Active("UI/RoleView/BuyButton"));

        // The first upgrade costs 50 (1700 → 1650) and opens a BlackPanel with the role's title
        // and level; the scroll list stays disabled until Back closes it.
        Game.Do("click UI/RoleView/StarMutiButton");
        Assert.Equal(1650, PlayerPrefs.GetInt("Money"));
        Assert.Equal("LEVEL 1", Game.Text("UI/RoleView/StarMutiButton/Text"));
        Assert.Equal("RUNNER", Game.Text("UI/RoleView/BlackPanel/BoardBG/RoleTitle"));
        Assert.Equal("LEVEL 1", Game.Text("UI/RoleView/BlackPanel/BoardBG/Level"));
        Assert.False(Game.Obj("UI/RoleView/Scroll View").GetComponent<ScrollRect>().enabled);
        Game.Do("click UI/RoleView/BlackPanel/BoardBG/Back");
        Assert.False(Game.Active("UI/RoleView/BlackPanel"));

        // The next four upgrades cost 100, 200, 350 and 550, leaving 1650 − 1200 = 450; after them
        // the price reads max and a click prints disabled.
        foreach (string cost in new[] { "100", "200", "350", "550" })
        {
            Assert.Equal(cost, Game.Text("UI/RoleView/StarMutiButton/coin"));
            Game.Do("click UI/RoleView/StarMutiButton");
        }
        Assert.Equal("max", Game.Text("UI/RoleView/StarMutiButton/coin"));
        Assert.Contains("disabled", Game.Do("click UI/RoleView/StarMutiButton"));
        Assert.Equal(450, PlayerPrefs.GetInt("Money"));

        Game.Do("click UI/RoleView/BackButton");
        Assert.False(Game.Active("UI/RoleView"));
    }

    [Fact]
    public void SettingsSwitchTheLanguage()
    {
        Game.LaterStart();
        // The choice applies at once to every view, including GameOverView and RoleView, which are
        // not showing, and to the logo's sprite and width.
        Game.Do("click UI/FirstView/SettingButton", "click UI/SettingView/LanguageButton",
            "click UI/LanguageView/SimplifiedChinese", "click UI/SettingView/BackButton");
        Assert.False(Game.Active("UI/SettingView"));
        Assert.Equal("点击开始", Game.Text("UI/FirstView/HintLabel"));
        Assert.Equal("商店", Game.Text("UI/FirstView/StoreLabel"));
        Assert.Equal("点击重新开始", Game.Text("UI/GameOverView/HintLabel"));
        Assert.Equal("忍者", Game.Text("UI/RoleView/RoleTitle"));
        Image logo = Game.Obj("UI/DateView/LogoImageC").GetComponent<Image>();
        Assert.Equal("logoCH", logo.sprite.name);
        Assert.Equal(155, logo.GetComponent<RectTransform>().sizeDelta.x);
        Assert.False(GM._EN);
        Assert.Equal("SimplifiedChineseButton", PlayerPrefs.GetString("Language"));

        // The knife is placed at once, so the Chinese score labels show 0.
        Game.StartRun();
        Game.TrapAtRole("_kanifTrap");
        Game.Do("wait 0.3");
        Assert.Equal("最高 : 0", Game.Text("UI/GameOverView/Panel/BestLabel"));
        Assert.Equal("本次 : 0", Game.Text("UI/GameOverView/Panel/NowLabel"));

        // Home, then back to English: the hint, the logo and _EN follow.
        Game.Do("click UI/GameOverView/HomePageButton", "wait 0.02", "click UI/FirstView/SettingButton",
            "click UI/SettingView/LanguageButton", "click UI/LanguageView/English");
        Assert.Equal("TAP TO START", Game.Text("UI/FirstView/HintLabel"));
        Assert.Equal("logoEN", Game.Obj("UI/DateView/LogoImageC").GetComponent<Image>().sprite.name);
        Assert.True(GM._EN);
    }

    [Fact]
    public void MusicTogglesAndStaysAcrossStarts()
    {
        Game.LaterStart();
        // Music plays by default; the off setting survives a reload, where the button shows
        // audioClose, and turning it on saves HaveMusic as 1.
        AudioSource music = GM.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Game.Do("click UI/FirstView/AudioButton");
        Assert.False(music.isPlaying);
        Game.Load();
        Assert.False(GM.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("audioClose", Game.Obj("UI/FirstView/AudioButton/Image").GetComponent<Image>().sprite.name);
        Game.Do("click UI/FirstView/AudioButton");
        Assert.True(GM.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("HaveMusic"));
    }

    [Fact]
    public void AboutOpensInTheLanguageAndShareOpensTheShareMenu()
    {
        Game.LaterStart();
        // In English the About button opens the E view, and after Chinese is saved and the scene
        // reloaded it opens the C view; Share prints the share menu line.
        Game.Do("click UI/FirstView/AboutButton");
        Assert.True(Game.Active("UI/AboutViewE"));
        Assert.False(Game.Active("UI/AboutViewC"));
        Game.Do("click UI/AboutViewE/BackButton");
        Assert.False(Game.Active("UI/AboutViewE"));
        Assert.Contains("[share] menu", Game.Do("click UI/FirstView/ShareButton"));

        PlayerPrefs.SetString("Language", "SimplifiedChineseButton");
        Game.Load();
        Game.Do("click UI/FirstView/AboutButton");
        Assert.True(Game.Active("UI/AboutViewC"));
    }

    [Fact]
    public void ACoinVideoAnsweredZeroAddsFiftyCoins()
    {
        Game.LaterStart();
        // RemoveADSButton opens the coin view, whose GetCoinAD requests a video; the callback pays
        // 50 only for result 0, and a second 0 adds nothing more.
        Assert.Contains("ShowVideo", Game.Do("click UI/FirstView/RemoveADSButton", "click UI/GoldCoinView/GetCoinAD"));
        Game.Do("send UI ADCallBack 1");
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Game.Do("send UI ADCallBack 0");
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));
        Assert.Equal("50", Game.Text("UI/DateView/GoldCoinButton/NumberLabel"));
        Game.Do("send UI ADCallBack 0");
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void InterstitialHooksPauseAndStart()
    {
        Game.LaterStart();
        Game.StartRun();
        // S stays held while DoPause and Dostart are sent by name; while paused the role stays,
        // and after Dostart it moves on toward lower z.
        Game.Do("key S down", "wait 0.1");
        Vector3 at = Game.Role;
        Game.Do("send GameManager DoPause", "wait 0.2");
        Assert.True(GM._ispause);
        Assert.Equal(at, Game.Role);
        Game.Do("send GameManager Dostart", "wait 0.2", "key S up");
        Assert.True(Game.Role.z < at.z);
    }

    [Fact]
    public void EffectsSpinStopAndFall()
    {
        Game.LaterStart();
        Game.StartRun();
        // A coin already on the road at start turns about one degree around y in a second.
        Transform coin = GameObject.Find("money(Clone)").transform;
        Game.Do("wait 1");
        Assert.InRange(coin.eulerAngles.y, 0.9f, 1.1f);

        Game.TrapAtRole("_kanifTrap");
        Game.Do("wait 0.2");
        // The dead effect plays after the knife kills; 0.5 s later it has stopped and its
        // CFX_Demo_Translate is disabled.
        GameObject dead = GameObject.Find("dead");
        Assert.True(dead.GetComponent<ParticleSystem>().isPlaying);
        Game.Do("wait 0.5");
        Assert.False(dead.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(dead.GetComponent<CFX_Demo_Translate>().enabled);
    }
}

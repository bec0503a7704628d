// The host's part of scene "game": placeholder objects named as the scripts find them, with the
// values of their inspector fields. Art, sound and fonts are blank named placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public static class GameScene
{
    /// <summary>
    /// Must run before SceneManager.LoadScene("game") so that Build is known as the builder of that
    /// scene, and Host.Start keeps this order. The "Assets" holder survives scene loads through
    /// DontDestroyOnLoad and is switched off, so the ADEffect widget placed under it stays inactive
    /// while it is handed to Resources under that name.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("game", Build);
        GameObject assets = new GameObject("Assets");
        UnityEngine.Object.DontDestroyOnLoad(assets);
        assets.SetActive(false);
        Resources.Register("ADEffect", Widget("ADEffect", assets.transform, 0, 0, typeof(Image)));
    }

    /// <summary>
    /// Builds an object with the given component types. The parent is set with worldPositionStays
    /// false, so the object keeps its fresh local transform under the parent; a null parent leaves
    /// it at the scene root.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Puts RectTransform first in the type list so every widget is a UI element, then places it
    /// relative to its parent; for example, Widget("LogoImageE", date, 0, 580) lands at local (0,
    /// 580, 0) under DateView.
    /// </summary>
    static GameObject Widget(string name, Transform parent, float x, float y, params Type[] types)
    {
        var all = new List<Type> { typeof(RectTransform) };
        all.AddRange(types);
        GameObject go = Make(name, parent, all.ToArray());
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// A clickable widget: Host.Click looks up the Button component added here and invokes its
    /// onClick.
    /// </summary>
    static GameObject Button(string name, Transform parent, float x = 0, float y = 0) => Widget(name, parent, x, y, typeof(Image), typeof(Button));

    /// <summary>
    /// A widget whose Text starts with the given string; NumberLabel labels start at "0" and most
    /// others start empty.
    /// </summary>
    static GameObject Label(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        GameObject go = Widget(name, parent, x, y, typeof(Text));
        go.GetComponent<Text>().text = text;
        return go;
    }

    /// <summary>
    /// Creates a panel and stacks one button per name downward in steps of 100, so in SettingView
    /// the fourth name, BackButton, sits at local y -300. The active flag is applied only after the
    /// children exist, so an inactive view hides all of its buttons.
    /// </summary>
    static Transform View(string name, Transform parent, bool active, params string[] buttons)
    {
        GameObject view = Widget(name, parent, 0, 0);
        for (int i = 0; i < buttons.Length; i++)
            Button(buttons[i], view.transform, 0, -100 * i);
        view.SetActive(active);
        return view.transform;
    }

    /// <summary>
    /// Adds a LanguageText that reads the given key from the loaded language dictionary; the key
    /// need not match the object's name, since the game-over HintLabel uses "RestartLabel".
    /// </summary>
    static LanguageText Translated(GameObject label, string key)
    {
        LanguageText text = label.AddComponent<LanguageText>();
        text._key = key;
        return text;
    }

    /// <summary>
    /// A trigger box makes the Physics stub report contacts with it as OnTriggerEnter instead of
    /// OnCollisionEnter, because one trigger in a pair is enough.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return box;
    }

    // The object a trap kills with: tagged "trap", a Rigidbody, its box, and the "break" and "dead" effects.
    static GameObject TrapPart(GameObject go, Vector3 size, Vector3 center, bool colliderOn)
    {
        go.tag = "trap";
        // A kinematic body is not moved by gravity, yet it gives the box a body, and contact pairs
        // where neither collider has a body are never checked.
        go.AddComponent<Rigidbody>().isKinematic = true;
        // The kill box is always a trigger; only its enabled flag varies, off for the fire and
        // sword traps and on for the others.
        Box(go, size, center, true).enabled = colliderOn;
        // The inactive "break" piece has a non-kinematic body and a solid 0.3 box, so once
        // switched on it falls under gravity.
        GameObject piece = Make("break", go.transform, typeof(Rigidbody), typeof(AudioSource), typeof(CollisionSound));
        Box(piece, new Vector3(0.3f, 0.3f, 0.3f), Vector3.zero, false);
        piece.SetActive(false);
        GameObject dead = Make("dead", go.transform, typeof(ParticleSystem), typeof(CFX_AutoStopLoopedEffect), typeof(CFX_Demo_Translate));
        // Play runs before the effect is hidden, so its particle system already reports isPlaying
        // while inactive.
        dead.GetComponent<ParticleSystem>().Play();
        dead.GetComponent<CFX_AutoStopLoopedEffect>().effectDuration = 0.5f;
        dead.SetActive(false);
        return go;
    }

    /// <summary>
    /// An empty child at a local offset, used to place a trap's part away from the object holding
    /// the trap script.
    /// </summary>
    static GameObject Part(string name, GameObject root, Vector3 localPosition)
    {
        GameObject go = Make(name, root.transform);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Prefabs are built first because the Tower's AutoRoad fields point at them, and BuildUI runs
    /// before GameManager so that the translated labels and TeachUI exist when the manager's fields
    /// are filled.
    /// </summary>
    public static void Build()
    {
        // Prefabs sit under an inactive root so that they do not run.
        Transform prefabs = Make("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        // Road pieces have solid boxes without a body of their own, so they only report contacts
        // with objects that carry a Rigidbody, such as Role.
        GameObject road = Make("road", prefabs);
        road.tag = "road";
        Box(road, new Vector3(1.2f, 0.4f, 0.5f), Vector3.zero, false);
        GameObject sideRoad = Make("sideroad", prefabs);
        sideRoad.tag = "sideroad";
        Box(sideRoad, new Vector3(1.2f, 0.4f, 1.2f), Vector3.zero, false);
        GameObject money = Make("money", prefabs, typeof(AudioSource), typeof(NinJaMoney));
        money.tag = "money";
        Box(money, new Vector3(0.5f, 0.5f, 0.5f), Vector3.zero, true);
        Make("model", money.transform);
        GameObject fast = Make("fast", prefabs);
        fast.tag = "fast";
        // The box is raised by its center: size 0.6 with center y 0.4 spans local y 0.1 to 0.7.
        Box(fast, new Vector3(0.6f, 0.6f, 0.6f), new Vector3(0, 0.4f, 0), true);
        GameObject shield = Make("shield", prefabs);
        shield.tag = "shield";
        Box(shield, new Vector3(0.6f, 0.6f, 0.6f), new Vector3(0, 0.4f, 0), true);

        // The fire trap's root is itself the kill part, with its box off at start; FireTrap gets
        // the two particle children as _fireParticle and _fireParticle2, and its loop timer is
        // 1.5.
        GameObject fire = TrapPart(Make("fireTrap", prefabs, typeof(FireTrap)), new Vector3(1, 1.2f, 0.5f), new Vector3(0, 0.6f, 0), false);
        FireTrap fireTrap = fire.GetComponent<FireTrap>();
        fireTrap._loopTimer = 1.5f;
        fireTrap._fireParticle = Make("fire1", fire.transform, typeof(ParticleSystem));
        fireTrap._fireParticle2 = Make("fire2", fire.transform, typeof(ParticleSystem));
        GameObject sword = TrapPart(Make("swordTrap", prefabs, typeof(SwordTrap)), new Vector3(1, 1.2f, 0.3f), new Vector3(0, 0.6f, 0), false);
        sword.GetComponent<SwordTrap>()._loopTimer = 1;
        // The sword body starts flattened to a y scale of 0.
        Part("swordBody", sword, Vector3.zero).transform.localScale = new Vector3(1, 0, 1);
        // For the knife, spikes, remote and bomb traps, the trap tag and kill box sit on a child,
        // not on the object holding the script.
        GameObject knife = Make("kanifTrap", prefabs, typeof(KanifTrap));
        TrapPart(Part("kanif", knife, new Vector3(0, 1.5f, 0)), new Vector3(0.8f, 0.2f, 0.3f), Vector3.zero, true);
        GameObject spikes = Make("spikesTrap", prefabs, typeof(SpikesTrap));
        TrapPart(Part("Spikes", spikes, new Vector3(1.56f, 0, 0)), new Vector3(1, 0.4f, 0.3f), new Vector3(0, 0.5f, 0), true);
        GameObject remote = Make("remoteTrap", prefabs, typeof(RemoteTrap));
        remote.GetComponent<RemoteTrap>()._speed = 180;
        // The blade hangs from a pivot: center is 2 above the root and blade is 1.2 below center,
        // so while unrotated the blade sits 0.8 above the root.
        TrapPart(Part("blade", Part("center", remote, new Vector3(0, 2, 0)), new Vector3(0, -1.2f, 0)), new Vector3(0.3f, 0.8f, 0.3f), Vector3.zero, true);
        GameObject bomb = Make("bombTrap", prefabs, typeof(BombTrap));
        TrapPart(Part("Sphere", bomb, new Vector3(0, 4, 0)), new Vector3(0.5f, 0.5f, 0.5f), Vector3.zero, true);
        // An empty piece and the only entry in AutoRoad's _towerList.
        GameObject towerPiece = Make("towerPiece", prefabs);

        // Tower, with the role rolling up its road.
        GameObject tower = Make("Tower", null, typeof(AutoRoad));
        // Every prefab that AutoRoad uses is wired here; the shield pickup goes to _blueScroll and
        // the fast pickup to _redScroll.
        AutoRoad autoRoad = tower.GetComponent<AutoRoad>();
        autoRoad._road = road;
        autoRoad._sideRoad = sideRoad;
        autoRoad._money = money;
        autoRoad._fireTrap = fire;
        autoRoad._swordTrap = sword;
        autoRoad._kanifTrap = knife;
        autoRoad._spikesTrap = spikes;
        autoRoad._remoteTrap = remote;
        autoRoad._bombTrap = bomb;
        autoRoad._blueScroll = shield;
        autoRoad._redScroll = fast;
        autoRoad._towerList = new List<GameObject> { towerPiece };
        autoRoad._roadDestoryTime = 2.5f;
        // Role is a child of Tower and carries the player scripts. Its kinematic body and trigger
        // box let each overlap with roads, pickups and traps report OnTriggerEnter.
        GameObject role = Make("Role", tower.transform, typeof(Rigidbody), typeof(DLC), typeof(RoleController));
        role.GetComponent<Rigidbody>().isKinematic = true;
        Box(role, new Vector3(0.8f, 0.8f, 0.8f), Vector3.zero, true);
        DLC dlc = role.GetComponent<DLC>();
        dlc._dlcPlayers = new List<GameObject>();
        // Six character models, Ninja0 to Ninja5, in list order. This count matches the six role
        // sprites, the six Grid entries and the Role0 to Role5 titles that UGUI_Store reads, and
        // all of these must change together.
        for (int i = 0; i < 6; i++)
        {
            GameObject model = Make("Ninja" + i, role.transform);
            Make("trail", model.transform, typeof(Animator));
            dlc._dlcPlayers.Add(model);
        }
        RoleController roleController = role.GetComponent<RoleController>();
        // The shield carries an Animator, and its break effect starts inactive.
        roleController._shield = Make("Shield", role.transform, typeof(Animator)).transform;
        roleController._shieldBreak = Make("ShieldBreak", role.transform, typeof(ParticleSystem), typeof(AudioSource));
        roleController._shieldBreak.SetActive(false);

        GameObject camera = Make("Camera", null, typeof(DoCamera));
        Make("Main Camera", camera.transform, typeof(Camera));
        // The video player starts disabled; GameManager reaches it through _Video.
        GameObject video = Make("Video", null, typeof(VideoPlayer));
        video.GetComponent<VideoPlayer>().enabled = false;

        BuildUI(out List<LanguageText> texts, out GameObject teach);

        GameObject gameManager = Make("GameManager", null, typeof(AudioSource), typeof(GameManager));
        GameManager manager = gameManager.GetComponent<GameManager>();
        manager._Video = video;
        // The audio clips are named placeholders with no data.
        manager._starGame_clip = new AudioClip { name = "startGame" };
        manager._index_clip = new AudioClip { name = "index" };
        manager._languageTexts = texts;
        manager._teachUI = teach;
        // Finds TeachButton by name under TeachUI, so it depends on the name used in BuildUI.
        manager._btnTeach = teach.transform.Find("TeachButton").GetComponent<Button>();
        manager._roads = Make("MenuRoads", null);
    }

    /// <summary>
    /// Builds the one Canvas, whose object also carries UI, LanguageManager and the share Demo, and
    /// returns the translated labels and the TeachUI panel through the out parameters.
    /// </summary>
    static void BuildUI(out List<LanguageText> texts, out GameObject teach)
    {
        GameObject root = Widget("UI", null, 0, 0, typeof(Canvas), typeof(AudioSource), typeof(UI), typeof(LanguageManager), typeof(Demo));
        Transform t = root.transform;
        UI ui = root.GetComponent<UI>();
        // LanguageText reaches the dictionary through this field, so it must point at the
        // LanguageManager on this same object.
        ui.languagemanager = root.GetComponent<LanguageManager>();
        ui.ShareResurrection = root.GetComponent<Demo>();
        ui._audioOpenIcon = new Sprite("audioOpen");
        ui._audioCloseIcon = new Sprite("audioClose");
        ui._dlcSprits = new List<Sprite>();
        for (int i = 0; i < 6; i++)
            ui._dlcSprits.Add(new Sprite("role" + i));
        ui.en = new Sprite("logoEN");
        ui.ch = new Sprite("logoCH");
        ui.customFont = new Font("custom");

        // The menu items start off-screen; UIEffectsIn slides them in.
        Transform first = Widget("FirstView", t, 0, 0).transform;
        // Left buttons sit at x -420 and right ones at x 420, in rows at y 200, 100 and 0; for i =
        // 2 both land on y 0.
        string[] left = { "LeaderboardButton", "AudioButton", "SettingButton" }, right = { "RemoveADSButton", "AboutButton", "ShareButton" };
        for (int i = 0; i < 3; i++)
        {
            Button(left[i], first, -420, 200 - 100 * i);
            Button(right[i], first, 420, 200 - 100 * i);
        }
        Widget("Image", first.Find("AudioButton"), 0, 0, typeof(Image));
        // RoleButton sits at y -200 with an Image child and starts scaled to zero.
        Widget("Image", Button("RoleButton", first, 0, -200).transform, 0, 0, typeof(Image));
        first.Find("RoleButton").localScale = Vector3.zero;
        // The HintLabel also gets a Button so that it can be clicked; its empty text is filled
        // later through the "HintLabel" key.
        GameObject hint = Label("HintLabel", first, "", 0, -515);
        hint.AddComponent<Button>();
        GameObject store = Label("StoreLabel", first, "", 0, -260);
        store.transform.localScale = Vector3.zero;
        ui._firstView = first;

        // DateView holds the GoldCoinButton and StarButton counters, each with a NumberLabel
        // starting at "0", plus two logo images at the same spot.
        Transform date = Widget("DateView", t, 0, 0).transform;
        Label("NumberLabel", Button("GoldCoinButton", date, -200, 520).transform, "0");
        Label("NumberLabel", Button("StarButton", date, 200, 520).transform, "0");
        Widget("LogoImageE", date, 0, 580, typeof(Image));
        Widget("LogoImageC", date, 0, 580, typeof(Image));
        ui._dateView = date;

        // All these panels start hidden, with their buttons laid out by View at y 0, -100 and so
        // on.
        ui._settingView = View("SettingView", t, false, "ResumeButton", "LikeButton", "LanguageButton", "BackButton");
        ui._languageView = View("LanguageView", t, false, "SimplifiedChinese", "English");
        ui._shareViewC = View("ShareViewC", t, false, "WechatButton", "QQButton", "BackButton");
        ui._shareViewE = View("ShareViewE", t, false, "FacebookButton", "BackButton");
        ui._aboutViewC = View("AboutViewC", t, false, "MoreGameButton", "PrivacyButton", "WechatButton", "WeiboButton", "BackButton");
        ui._aboutViewE = View("AboutViewE", t, false, "MoreGameButton", "PrivacyButton", "FacebookButton", "BackButton");
        ui._goldCoinView = View("GoldCoinView", t, false, "BackButton", "GetCoinAD");

        // RoleView starts active. CenterOnChild_UGUI finds RoleTitle and UGUI_Store on the parent
        // of the Scroll View, and UGUI_Store finds "Scroll View/Grid" by path, so these names and
        // this nesting must stay as they are.
        Transform roleView = View("RoleView", t, true, "BackButton", "BuyButton");
        roleView.gameObject.AddComponent<UGUI_Store>();
        roleView.gameObject.AddComponent<AudioSource>();
        Transform scroll = Widget("Scroll View", roleView, 0, 200, typeof(ScrollRect), typeof(CenterOnChild_UGUI)).transform;
        Widget("RoleBG", scroll, 0, 0, typeof(Image));
        Transform grid = Widget("Grid", scroll, 0, 0).transform;
        // Role entries sit 200 apart: Role3 is at x 600, so centring it puts the Grid at x -600.
        for (int i = 0; i < 6; i++)
            Widget("Role" + i, grid, 200 * i, 0, typeof(Image));
        Label("Text", roleView.Find("BuyButton"), "");
        Label("RoleTitle", roleView, "", 0, 400);
        Label("RoleDetail", roleView, "", 0, 350);
        // Five buttons along y -300, from x -400 for i = 0 to x 400 for i = 4. Each has a coin
        // label, a Text label and an imgcoin image 85 below its centre.
        string[] muti = { "StarMutiButton", "MoneyMutiButton", "ShieldMutiButton", "SpeedMutiButton", "DissipationSpeedMutiButton" };
        for (int i = 0; i < 5; i++)
        {
            Transform b = Button(muti[i], roleView, -400 + 200 * i, -300).transform;
            Label("coin", b, "");
            Widget("imgcoin", b, 0, -85, typeof(Image));
            Label("Text", b, "");
        }
        // The BlackPanel, with its BoardBG holding a Back button, four labels, a role image and
        // five Project images, starts hidden.
        GameObject panel = Widget("BlackPanel", roleView, 0, 0, typeof(Image));
        Transform board = Widget("BoardBG", panel.transform, 0, 0, typeof(Image)).transform;
        Button("Back", board, 0, -300);
        foreach (string name in new[] { "Level", "RoleTitle", "DetailLabel", "Title" })
            Label(name, board, "");
        Widget("RoleImage", board, 0, 100, typeof(Image));
        Transform project = Widget("ProjectImage", board, 0, 200).transform;
        for (int i = 0; i < 5; i++)
            Widget("Project" + i, project, 0, 0, typeof(Image));
        panel.SetActive(false);
        ui._roleView = roleView;

        // GamingView starts hidden. Its SkillButton is switched off on its own as well, so it
        // stays hidden even when the view is shown.
        Transform gaming = View("GamingView", t, false, "PauseButton");
        Label("NumberLabel", Button("StarButton", gaming, 0, 500).transform, "0");
        GameObject skill = Button("SkillButton", gaming, 300, -500);
        Label("Text", skill.transform, "");
        skill.SetActive(false);
        ui._gamingView = gaming;
        ui._skillButton = skill.transform;
        ui._pauseView = View("PauseView", t, false, "ReplayButton");
        // TimeView has no buttons; only a TimeLabel is added to it.
        ui._timeView = View("TimeView", t, false);
        Label("TimeLabel", ui._timeView, "");

        // GameOverView starts active, with a Cost label of "60" on ADSButton and a clickable
        // HintLabel that is translated through the "RestartLabel" key.
        Transform over = View("GameOverView", t, true, "ADSButton", "HomePageButton");
        Transform overPanel = Widget("Panel", over, 0, 200).transform;
        foreach (string name in new[] { "Level", "BestLabel", "NowLabel" })
            Label(name, overPanel, "");
        Label("Cost", over.Find("ADSButton"), "60");
        Widget("Image", over.Find("ADSButton"), 0, 0, typeof(Image));
        GameObject restart = Label("HintLabel", over, "", 0, -400);
        restart.AddComponent<Button>();
        ui._gameOverView = over;

        // TeachUI is hidden at start; GameManager finds its TeachButton by name.
        teach = Widget("TeachUI", t, 0, 0, typeof(Image));
        Button("TeachButton", teach.transform);
        teach.SetActive(false);

        // Only these three labels get a LanguageText, and GameManager receives them, in this
        // order, as _languageTexts.
        texts = new List<LanguageText> { Translated(hint, "HintLabel"), Translated(store, "StoreLabel"), Translated(restart, "RestartLabel") };
    }
}

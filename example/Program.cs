// The example plays the Unity host's part: it builds a scene in code, as a Unity scene would hold
// it (fields wired as the Inspector would, blank sprites and textures for the art), runs frames,
// and turns typed commands into clicks, touches and messages. See README.md.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// Builds the menu scene unless the first argument is game, then runs one command per input
    /// line until input ends or Application.Quit sets Engine.quit.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "game") Scenes.Game(); else Scenes.Menu();
        // This first frame ends the building phase: active objects get Awake and OnEnable, then
        // Start, so listeners added in Start exist before the first click.
        Engine.Frame();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // A missing word, an unknown or inactive name or a bad number throws and is reported
            // here, and so do exceptions from click listeners and SendMessage receivers;
            // exceptions in lifecycle messages and coroutines are logged by the engine instead.
            try { Host.Run(line); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        }
    }
}

/// <summary>The scenes, built as Unity would load them; the first frame wakes them.</summary>
public static class Scenes
{
    /// <summary>
    /// Reset empties the scene and PlayerPrefs; objects are then made while Engine.building is set,
    /// so AddComponent wakes nothing and every field below is wired before the first frame sends
    /// Awake.
    /// </summary>
    public static void Menu()
    {
        Engine.Reset();
        // The name must stay MiliPay: the Java activity answers through
        // GameObject.Find("MiliPay").SendMessage.
        Add<MiliPay>("MiliPay").new_au = new AudioMixer();
        var canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();

        var load = Add<JALRITIA_LoadGame>("JALRITIA_LoadGame", canvas);
        load.slider = Add<Slider>("slider", canvas);
        load.NeedLoadSceneName = "Newmenu";

        var main = Add<DemoMainUI>("DemoMainUI", canvas);
        main.ExitBtn = Add<Button>("ExitBtn", canvas);
        main.ShopBtn = Add<Button>("ShopBtn", canvas);
        main.NoticeBtn = Add<Button>("NoticeBtn", canvas);
        main.SevenBtn = Add<Button>("SevenBtn", canvas);
        main.showPop = Add<Button>("showPop", canvas);
        main.LotteryBtn = Add<Button>("LotteryBtn", canvas);
        main.InputText = Add<InputField>("InputText", canvas);

        var ui = Add<UIManager>("UIManager");
        ui.shangdian = Obj("shangdian", canvas);
        ui.guanggao = Obj("guanggao", canvas);
        // The shop script sits on shangdian, but ADBtn is under guanggao, so that button shows or
        // hides with guanggao.
        var shop = ui.shangdian.AddComponent<DemoShopUI>();
        shop.SixBtn = Add<Button>("SixBtn", ui.shangdian);
        shop.TenBtn = Add<Button>("TenBtn", ui.shangdian);
        shop.TwnBtn = Add<Button>("TwnBtn", ui.shangdian);
        shop.GiftBtn = Add<Button>("GiftBtn", ui.shangdian);
        shop.BackBtn = Add<Button>("BackBtn", ui.shangdian);
        shop.ADBtn = Add<Button>("ADBtn", ui.guanggao);

        var manager = Add<JALRITIA_Manager>("JALRITIA_Manager");
        // An inactive root acts as a prefab: Find and Look skip it, and its scripts get no Awake.
        // An Instantiate copy stays inactive, and its fields, such as GetBtn, point at the copy's
        // own parts.
        manager.pfNotice = Obj("pfNotice", null, false);
        var notice = manager.pfNotice.AddComponent<JALRITIA_NoticeUI>();
        Add<Text>("NoticeText", manager.pfNotice).text = "公告：每日登陆领取金币";
        notice.GetBtn = Add<Button>("GetBtn", manager.pfNotice);
        manager.pfPop = Obj("pfPop", null, false);
        var pop = manager.pfPop.AddComponent<JALRITIA_PopUI>();
        pop.PopText = Add<Text>("PopText", manager.pfPop);
        pop.CloseBtn = Add<Button>("CloseBtn", manager.pfPop);

        var game = Add<JALRITIA_GameManager>("JALRITIA_GameManager");
        // Inactive under the canvas, so its scripts get Awake and Start only after it is
        // activated.
        game.LoginDay = Obj("LoginDay", canvas, false);
        var sign = game.LoginDay.AddComponent<JALRITIA_LoginDayUI>();
        sign.IsTest = false;
        // Both fields hold one Button; Add<Button> makes no Image, so one is added for
        // signBtn.image.
        sign.SignBtn = sign.signBtn = Add<Button>("SignBtn", game.LoginDay);
        sign.signBtn.image = sign.signBtn.gameObject.AddComponent<Image>();
        sign.CloseBtn = Add<Button>("CloseBtn", game.LoginDay);
        // Blank names its assets btnSprite0 and btnSprite1, the names Look prints for an Image's
        // sprite.
        sign.btnSprite = Blank<Sprite>("btnSprite", 2);
        sign.signIma = Enumerable.Range(0, 7).Select(i => Obj("signIma" + i, game.LoginDay)).ToArray();

        game.Lottery = Obj("Lottery", canvas, false);
        var lottery = game.Lottery.AddComponent<JALRITIA_Lottery>();
        lottery.LotteryBtn = Add<Button>("LotteryBtn", game.Lottery);
        lottery.ItemIma = Add<Image>("ItemIma", game.Lottery);
        lottery.ExplainText = Add<Text>("ExplainText", game.Lottery);
        lottery.BackBtn = Add<Button>("BackBtn", game.Lottery);
        lottery.HintUI = Obj("HintUI", game.Lottery);
        lottery.HintBtn = Add<Button>("HintBtn", lottery.HintUI);
        lottery.HintText = Add<Text>("HintText", lottery.HintUI);
        lottery.ItemSprite = Blank<Sprite>("ItemSprite", 4);
        lottery.ExplainStr = "抽奖：随机获得一件物品";
        lottery.HintStr = "获得物品";
        lottery.ChangeAllTime = 0.1f;

        var gift = Add<libao>("libao");
        gift.all_pic = Obj("all_pic", canvas);
        // There is no Button component here, so Host.Click reaches these through
        // SendMessage("OnMouseUpAsButton").
        gift.allbuuton = Enumerable.Range(0, 3).Select(i => Add<newButton>("allbuuton" + i, gift.all_pic)).ToArray();
        gift.button = Add<GUITexture>("button", gift.all_pic);
        gift.button_pic = Blank<Texture>("button_pic", 2);
        gift.libao_obj = Enumerable.Range(0, 2).Select(i => Obj("libao_obj" + i, gift.all_pic)).ToArray();
        gift.miaosu = Add<GUIText>("miaosu", gift.all_pic);

        var browser = Add<milisb_Shop>("milisb_Shop", canvas);
        browser.button_UI = Enumerable.Range(0, 4).Select(i => Add<newButton>("button_UI" + i, browser.gameObject).gameObject).ToArray();
        browser.button_NowJingBi = Add<Text>("button_NowJingBi", browser.gameObject);
        browser.zhongjianlibao = Add<Image>("zhongjianlibao", browser.gameObject);
        browser.zhongjianlibao_pic = Blank<Sprite>("zhongjianlibao_pic", 3);
        browser.zhongjianlibao_Text = Add<Text>("zhongjianlibao_Text", browser.gameObject);
        browser.theAudioSource = browser.gameObject.AddComponent<AudioSource>();

        var gpa = Add<GPA>("GPA");
        gpa.isLog = true;
        // Host.Send to GPA calls the method on each of these two components that has it.
        gpa.gameObject.AddComponent<Leadbolt>();
    }

    public static void Game()
    {
        Engine.Reset();
        Add<MiliPay>("MiliPay").new_au = new AudioMixer();
        Add<nextSencen>("nextSencen");
        var camera = Add<Camera>("Main Camera").gameObject;
        // Camera.main looks for an active camera with this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<AudioListener>();
        Add<MobileJoystick>("MobileJoystick");
        var player = Obj("Player");
        player.tag = "Player";
        player.transform.localPosition = new Vector3(5f, 0f, 3f);
        Add<NavMeshAgent>("TestNav").gameObject.AddComponent<TestNav>();
        var spawn = Add<EnemySpawn>("EnemySpawn");
        spawn.EnemyPf = Obj("EnemyPf", null, false);
        spawn.MaxCount = 10;
        spawn.isSpawn = true;
        Add<custembtn>("custembtn").functionname_Gun2 = "SelectGun2";
        Obj("Gun_Select");
    }

    /// <summary>
    /// The GameObject constructor appends to Engine.Objects, so creation order is the order that
    /// Host.Find and Look rely on.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Blank&lt;Texture&gt;("button_pic", 2) gives button_pic0 and button_pic1; these are not
    /// GameObjects, so they never enter Engine.Objects.
    /// </summary>
    static T[] Blank<T>(string name, int count) where T : UnityEngine.Object, new() =>
        Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
}

/// <summary>Typed commands, each what a player, the Java layer or an ad SDK does, then a frame.</summary>
public static class Host
{
    /// <summary>
    /// Empty words are dropped, so extra spaces are harmless and unused trailing words are ignored;
    /// a blank line prints the usage.
    /// </summary>
    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "click": Click(w[1]); break;
            // Only the fourth word is passed, so an argument cannot hold a space; without one, the
            // method gets null.
            case "send": Send(w[1], w[2], w.Length > 3 ? w[3] : null); break;
            case "drag": Drag(w[1], Number(w[2]), Number(w[3])); break;
            // Engine.Run rounds to whole 0.02 s frames: wait 1 runs 50 frames, and wait 0.005 runs
            // none.
            case "wait": Engine.Run(Number(w[1])); break;
            case "look": Look(); break;
            default: Console.WriteLine("commands: click NAME | send NAME METHOD [ARG] | drag NAME X Y | wait SECONDS | look"); break;
        }
    }

    /// <summary>The newest active object of that name: an open panel's button before the menu's.</summary>
    public static GameObject Find(string name) =>
        Engine.Objects.LastOrDefault(o => o.name == name && o.activeInHierarchy) ?? throw new ArgumentException("no active object named " + name);

    /// <summary>A Button's onClick (not while disabled), else Unity's OnMouseUpAsButton, as a newButton takes it.</summary>
    public static void Click(string name)
    {
        // With the Lottery panel open, click LotteryBtn reaches the panel's button, which is
        // created after the menu's.
        var o = Find(name);
        var button = o.GetComponent<Button>();
        // With no receiver for OnMouseUpAsButton, SendMessage logs an error rather than throwing.
        if (button == null) o.SendMessage("OnMouseUpAsButton");
        else if (button.enabled) button.onClick.Invoke();
        else Console.WriteLine(name + " is disabled");
        // One frame after each click lets Update, coroutines and scene loads react.
        Engine.Frame();
    }

    public static void Send(string name, string method, string arg)
    {
        // On each component, the first method of that name with at most one parameter is called,
        // and it gets arg only if it takes one.
        Find(name).SendMessage(method, arg);
        Engine.Frame();
    }

    /// <summary>The EventSystem's pointer calls: touch the object, drag to x,y and hold for 0.2 s, release.</summary>
    public static void Drag(string name, float x, float y)
    {
        // The touch starts at the world position, the object's and its parents' local positions
        // summed, with z dropped.
        var o = Find(name);
        var data = new PointerEventData(EventSystem.current) { position = o.transform.position };
        o.GetComponent<IPointerDownHandler>()?.OnPointerDown(data);
        data.position = new Vector2(x, y);
        // A single OnDrag carries the final point, not a path; components lacking a handler are
        // skipped.
        o.GetComponent<IDragHandler>()?.OnDrag(data);
        // Ten frames of 0.02 s pass with the pointer still down before OnPointerUp.
        Engine.Run(0.2f);
        o.GetComponent<IPointerUpHandler>()?.OnPointerUp(data);
        Engine.Frame();
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Look()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Roots include inactive templates such as pfNotice, which the inner Look skips along with
        // their children.
        foreach (var o in Engine.Objects.Where(o => o.transform.parent == null).ToArray()) Look(o, "");
        // Missing keys print as PlayerPrefs' defaults, 0 and an empty string.
        Console.WriteLine("PlayerPrefs Earnings=" + PlayerPrefs.GetInt("Earnings") + " SignNum=" + PlayerPrefs.GetInt("SignNum") + " SignData=" + PlayerPrefs.GetString("SignData"));
    }

    // Each active object with what it shows, then its children.
    static void Look(GameObject o, string indent)
    {
        if (!o.activeInHierarchy) return;
        var s = indent + o.name;
        if (o.GetComponent<Text>() is Text t) s += " text \"" + t.text + "\"";
        // Newlines are escaped so each object stays on one output line.
        if (o.GetComponent<GUIText>() is GUIText g) s += " text \"" + g.text.Replace("\n", "\\n") + "\"";
        // A sprite prints by name via Object.ToString; with none set, nothing follows the word
        // sprite.
        if (o.GetComponent<Image>() is Image i) s += " sprite " + i.sprite;
        if (o.GetComponent<GUITexture>() is GUITexture x) s += " texture " + x.texture;
        if (o.GetComponent<Slider>() is Slider l) s += " value " + l.value;
        if (o.GetComponent<Button>() is Button b) s += b.enabled ? " [button]" : " [button, disabled]";
        if (o.GetComponent<newButton>() != null) s += " [button]";
        if (o.GetComponent<MobileJoystick>() is MobileJoystick j) s += " knob " + o.transform.localPosition + " x " + j.x + " y " + j.y;
        Console.WriteLine(s);
        foreach (var c in Engine.Objects.Where(c => c.transform.parent == o.transform).ToArray()) Look(c, indent + "  ");
    }
}

/*
 * Builds the game's objects in code and wires panels, labels, buttons, tracks, cars and sounds
 * into one GameManager, then drives them from typed lines. Root creates each top-level object
 * inactive and records it, so the constructor can switch them all on together and Unload can
 * destroy them. Execute turns a line into a tap through UICamera, a run of frames, or a call into
 * the network or ad code. It then prints Describe's summary of the state, the shown panel and both
 * cars.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scene, built in code as the scene file would hold it, and the host's commands.
/// </summary>
public class GameScene
{
    public const string Help = "Commands: start, tap, wait S, ok, share, leaderboard, login, token TEXT, verify RECEIPT ORDER, notify TEXT, reward N, quit";

    private readonly List<GameObject> roots = new List<GameObject>();
    private readonly Dictionary<string, Action> commands;
    /// <summary>
    /// Every label made through Label; Describe lists only those whose object is active in the
    /// hierarchy.
    /// </summary>
    private readonly List<UILabel> labels = new List<UILabel>();

    public GameManager manager;
    public PanelGame panelGame;
    public GameObject buttonShare;

    public GameScene()
    {
        GameObject centre = this.Root("Track Centre");
        GameObject mainCamera = this.Root("Main Camera");
        mainCamera.transform.position = new Vector3(0, 100, -60);
        mainCamera.AddComponent<CameraControl>().target = centre.transform;

        GameObject nguiCamera = Child("Camera", this.Root("UI Root (2D)"));
        nguiCamera.tag = "NGUI";
        nguiCamera.AddComponent<UICamera>();
        GUIInit init = nguiCamera.AddComponent<GUIInit>();
        init.atlasGUIRef = Child("GUI", nguiCamera).AddComponent<UIAtlas>();
        init.fontB1Ref = Child("Font_B1", nguiCamera).AddComponent<UIFont>();
        init.fontB2Ref = Child("Font_B2", nguiCamera).AddComponent<UIFont>();
        init.fontGRef = Child("Font_G", nguiCamera).AddComponent<UIFont>();

        // Panels and buttons hang under the UI camera because UICamera.Tap delivers a tap only
        // when it finds a UICamera on the target or one of its parents.
        GameObject panelStart = Child("PanelStart", nguiCamera);
        panelStart.AddComponent<PanelStart>().bestScore = this.Label("best score", panelStart);
        GameObject buttonStart = Child("Start", panelStart);
        buttonStart.AddComponent<StartGame>();
        GameObject buttonLeaderboard = Child("Leaderboard", panelStart);
        buttonLeaderboard.AddComponent<ButtonLeaderboard>().buttonScore = buttonLeaderboard.AddComponent<UIImageButton>();

        GameObject panelGame = Child("PanelGame", nguiCamera);
        // The game and end panels start off, so PanelStart is the one shown at load, and taps on
        // the other panels' buttons fail until the game shows them.
        panelGame.SetActive(false);
        this.panelGame = panelGame.AddComponent<PanelGame>();
        this.panelGame.scoreBar = Child("Score Bar", panelGame);
        this.panelGame.score = this.Label("score", this.panelGame.scoreBar);
        this.panelGame.countDown = this.Label("count down", panelGame);
        GameObject touch = Child("Touch", panelGame);
        touch.AddComponent<FullScreenTouch>();

        GameObject panelEnd = Child("PanelEnd", nguiCamera);
        panelEnd.SetActive(false);
        PanelEnd end = panelEnd.AddComponent<PanelEnd>();
        end.score = this.Label("score", panelEnd);
        end.bestScore = this.Label("best score", panelEnd);
        end.buttonOK = Child("OK", panelEnd);
        end.buttonOK.AddComponent<ResetGame>();
        end.buttonShare = this.buttonShare = Child("Share", panelEnd);
        this.buttonShare.AddComponent<ButtonShare>();

        GameObject game = this.Root("GameManager");
        this.manager = game.AddComponent<GameManager>();
        // Two arcs of radius 30 at z 20 and z -20, the first covering angles 0 to 180 and the
        // second 180 to 360.
        this.manager.trackUp = Track(game, 20, 0, 180);
        this.manager.trackDown = Track(game, -20, 180, 360);
        this.manager.AISetPoint = new Vector3(30, 0, 0);
        this.manager.carRoot = Child("Cars", game);
        // The AI car starts at point 0 in the outside lane going counter-clockwise; the player's
        // car starts at point 31 in the inside lane going clockwise.
        this.manager.carAI = Car("AI", this.manager.carRoot, CarType.AI, ClockWise.CCW, 0, TrackType.OUTSIDE);
        this.manager.carOperate = Car("Player", this.manager.carRoot, CarType.OPERATE, ClockWise.CW, 31, TrackType.INSIDE);
        this.manager.panelStart = panelStart;
        this.manager.panelGame = panelGame;
        this.manager.panelEnd = panelEnd;
        this.manager.score = this.panelGame.score;
        this.manager.as_changeTrack = Child("as_changeTrack", game).AddComponent<AudioSource>();
        this.manager.as_crash = Child("as_crash", game).AddComponent<AudioSource>();
        this.manager.as_score = Child("as_score", game).AddComponent<AudioSource>();
        this.manager.cameras = new Camera[] { mainCamera.AddComponent<Camera>(), nguiCamera.AddComponent<Camera>() };

        // Only commands of one word; wait, token, verify, notify and reward take arguments and are
        // parsed in Execute.
        this.commands = new Dictionary<string, Action>
        {
            { "start", () => Tap(buttonStart) },
            { "tap", () => Tap(touch) },
            { "ok", () => Tap(end.buttonOK) },
            { "share", () => Tap(this.buttonShare) },
            { "leaderboard", () => Tap(buttonLeaderboard) },
            { "login", () => SHDataShare.Instance.Login(LoginDidFinish) },
        };

        // As a scene load does: Awake and OnEnable now, Start with the first frame.
        this.roots.ForEach(root => root.SetActive(true));
        // One frame runs Start and the first Update of each active behaviour before the first
        // command: Advance(1/60) at the default rate rounds to exactly one frame.
        Time.Advance(Time.deltaTime);
    }

    /// <summary>
    /// Runs one command; false once it is quit.
    /// </summary>
    public bool Execute(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Everything after the first word with inner spaces kept, so 'notify hello there' gives
        // 'hello there'; a single word gives null.
        string text = (words.Length > 1) ? line.Trim().Substring(words[0].Length).Trim() : null;
        float seconds;
        int rewards;
        if (words.Length == 1 && words[0] == "quit")
        {
            return false;
        }
        if (words.Length == 1 && this.commands.ContainsKey(words[0]))
        {
            this.commands[words[0]]();
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
        {
            // Parsed with the invariant culture, so 'wait 1.5' is one and a half seconds on any
            // locale and runs 90 frames at 60 a second; a negative time shows the help.
            Time.Advance(seconds);
        }
        else if (words.Length > 1 && words[0] == "token")
        {
            SHDataShare.Instance.uploadToken(text);
        }
        else if (words.Length == 3 && words[0] == "verify")
        {
            // Exactly a receipt and an order, neither with spaces; any other count of words shows
            // the help.
            Verify(words[1], words[2]);
        }
        else if (words.Length > 1 && words[0] == "notify")
        {
            SHDataShare.Instance.showNotification(text);
        }
        else if (words.Length == 2 && words[0] == "reward" && int.TryParse(words[1], out rewards))
        {
            DDAD.onTapjoyReward(rewards);
        }
        else
        {
            // A line that matches nothing prints the help and skips the state summary.
            Console.WriteLine(Help);
            return true;
        }
        Console.WriteLine(this.Describe());
        return true;
    }

    public string Describe()
    {
        // The first of the three panels that is itself active names the screen; First throws if
        // none of them is.
        GameObject panel = new[] { this.manager.panelStart, this.manager.panelGame, this.manager.panelEnd }.First(p => p.activeSelf);
        // Each visible label shows as its name and text, so labels on hidden panels drop out.
        IEnumerable<string> shown = this.labels.Where(l => l.gameObject.activeInHierarchy).Select(l => l.name + " " + l.text);
        return string.Format("{0} | {1}: {2}\nAI car: {3} {4} | player's car: {5} {6}", this.manager.gameState, panel.name, string.Join(", ", shown),
            this.manager.carAI.trackType, this.manager.carAI.transform.position, this.manager.carOperate.trackType, this.manager.carOperate.transform.position);
    }

    public void Unload()
    {
        this.roots.ForEach(root => UnityEngine.Object.Destroy(root));
    }

    private static void LoginDidFinish(SHInterface net, SHRcvLogin result)
    {
        // A success prints UID and nick from the reply's game part; any other status prints the
        // server's message.
        Console.WriteLine((result.status == SHStatus.statusSuccess) ? string.Format("Login: {0}, UID {1}, Nick {2}", result.status, result.game.UID, result.game.Nick) : "Login: " + result.status + ", " + result.message);
    }

    private static void Verify(string receipt, string order)
    {
        // The receipt, type and order are set after fillData, so the typed values are the ones
        // sent; the goods type is always goodsLife.
        SHSendIapVerify data = new SHSendIapVerify();
        data.fillData();
        data.receipt = receipt;
        data.type = SHTypeIapGoods.goodsLife;
        data.orderID = order;
        SHInterfaceShop shop = new SHInterfaceShop();
        shop.verifyDelegate = (SHInterface net, SHRcvIapVerify result) => Console.WriteLine("Verify: {0}, {1} {2}", result.status, result.result, result.message);
        shop.verify(data);
    }

    // A tap reaches the object only through the UICamera, as on the phone.
    private static void Tap(GameObject target)
    {
        // Fails when the target or a parent is inactive or no enabled UICamera sits above it, as
        // when tapping OK while the end panel is hidden.
        if (!UICamera.Tap(target))
        {
            Console.WriteLine("(the tap did not get through)");
        }
    }

    private GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        // Inactive until the constructor ends, so no Awake or OnEnable runs while components are
        // still being added and their fields set.
        root.SetActive(false);
        this.roots.Add(root);
        return root;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private UILabel Label(string name, GameObject parent)
    {
        UILabel label = Child(name, parent).AddComponent<UILabel>();
        this.labels.Add(label);
        return label;
    }

    private static Track Track(GameObject game, float z, float beginAngle, float endAngle)
    {
        GameObject arc = Child("Track", game);
        arc.transform.position = new Vector3(0, 0, z);
        Track track = arc.AddComponent<Track>();
        track.radius = 30;
        track.delta = 6;
        track.beginAngle = beginAngle;
        track.endAngle = endAngle;
        return track;
    }

    private static CarControl Car(string name, GameObject carRoot, CarType type, ClockWise direction, int pointIndex, TrackType lane)
    {
        GameObject car = Child(name, carRoot);
        // With gravity off the car keeps its height; with it on, the physics step would add -9.81
        // to its vertical speed every second.
        car.AddComponent<Rigidbody>().useGravity = false;
        CarControl control = car.AddComponent<CarControl>();
        control.carType = type;
        control.carDirection = direction;
        control.pointIndex = pointIndex;
        control.trackType = lane;
        return control;
    }
}

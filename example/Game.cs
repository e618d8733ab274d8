// The engine's part for the scripts in src/: builds the scene they expect in code, wired as Unity's
// inspector would, runs the frame loop and turns typed commands into input. Art is left out: each
// object is a name, and a box where something can be hit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, drives it frame by frame through Engine and reports what is on screen
/// as one line of text. The constructor resets Engine and loads the game scene. command turns a
/// typed line into a click, a key press, a wait or a swipe, runs frames for it and returns screen.
/// After each frame that run steps, a level named in Engine.levelToLoad is loaded: load empties the
/// shown and texts lists and drops the ball, and then Engine.load calls menuScene or gameScene,
/// which fill them again. screen lists only objects registered through ui, Text components
/// registered through text, and the ball, so an object made with item alone never appears.
/// </summary>
public class Game
{
    /// <summary>
    /// Objects whose names screen lists while they are active in the hierarchy, in the order they
    /// were added.
    /// </summary>
    readonly List<GameObject> shown = new List<GameObject>();
    /// <summary>
    /// Text components that screen lists as "name: text" while enabled, active and not blank.
    /// </summary>
    readonly List<Text> texts = new List<Text>();
    /// <summary>
    /// The scene's ball body; it stays null in the menu scene, so that screen shows no ball
    /// position.
    /// </summary>
    public Rigidbody ball;

    public Game()
    {
        // Gives every game the same clock, PlayerPrefs and Random seed, so the same commands play
        // out the same way.
        Engine.reset();
        // Only MainScreen and Levels map to menuScene, so this first load builds the game scene.
        load("");
    }

    void load(string level)
    {
        // The scene builders only add to these lists and set ball, so the previous scene's entries
        // must go first.
        shown.Clear();
        texts.Clear();
        ball = null;
        // Engine.load clears levelToLoad, which keeps run from loading the same level again after
        // the next frame.
        Engine.load(level == "MainScreen" || level == "Levels" ? menuScene : gameScene);
        // One frame right away lets the new scripts run Start and a first Update before anything
        // reads the screen.
        Engine.frame();
    }

    public string command(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Holds a number for each word after the first, or NaN where a word doesn't parse, so n[0]
        // belongs to w[1]; for example "wait 0.5" at the default 0.02 s a frame gives 25 frames.
        var n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
        // A click that no script's method answers falls through to the unknown reply, as do a
        // wrong word count, a wait that is negative or NaN (NaN fails >= 0) and a swipe with any
        // unparsed number.
        if (w.Length == 2 && w[0] == "click" && click(w[1])) run(1);
        else if (w.Length == 2 && w[0] == "key" && Enum.TryParse(w[1], out KeyCode key))
        {
            // Down and up are pressed in separate frames; Engine clears the key sets at the end of
            // each frame, so GetKeyDown and GetKeyUp each hold for exactly one frame.
            Engine.press(key, true);
            run(1);
            Engine.press(key, false);
            run(1);
        }
        else if (w.Length == 2 && w[0] == "wait" && n[0] >= 0) run((int)Math.Round(n[0] / Engine.frameTime));
        else if (w.Length == 6 && w[0] == "swipe" && !n.Any(float.IsNaN)) swipe(n[0], n[1], n[2], n[3], n[4]);
        else return "unknown: " + line;
        // Every handled command answers with the screen as it stands after its frames.
        return screen();
    }

    bool click(string method)
    {
        // Searches every script in object order, active or not, for a public method of that name
        // with no parameters; the first match is called.
        var script = Engine.scripts.FirstOrDefault(s => s.GetType().GetMethod(method, Type.EmptyTypes) != null);
        script?.GetType().GetMethod(method, Type.EmptyTypes).Invoke(script, null);
        return script != null;
    }

    // One finger in a straight line, one sample a frame, from Began to Ended.
    void swipe(float x0, float y0, float x1, float y1, float seconds)
    {
        // Example: 0.2 s at 0.02 s a frame gives 10 frames and 11 samples (Began, nine Moved,
        // Ended); Max keeps even a very short swipe at two samples, Began and Ended.
        int frames = Math.Max(1, (int)Math.Round(seconds / Engine.frameTime));
        // Stops as soon as a frame quits the game, so the swipe can end without an Ended sample.
        for (int i = 0; i <= frames && !Engine.quit; i++)
        {
            float t = (float)i / frames;
            // Each sample stands alone in its frame, because Engine clears the touch list at the
            // end of every frame.
            Engine.touch(new Vector2(x0 + (x1 - x0) * t, y0 + (y1 - y0) * t), i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved);
            run(1);
        }
    }

    void run(int frames)
    {
        // Stops early once the game has quit.
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.frame();
            // A load in the middle of a run rebuilds the scene, and the remaining frames run in
            // the new one.
            if (Engine.levelToLoad != null) load(Engine.levelToLoad);
        }
    }

    public string screen()
    {
        if (Engine.quit) return "the game has quit";
        // Order: listed objects as they were added, then texts, then the ball, joined by bars; the
        // menu scene, for example, shows only Menu.
        var parts = shown.Where(o => o.activeInHierarchy).Select(o => o.name)
            .Concat(texts.Where(t => t.enabled && t.gameObject.activeInHierarchy && t.text.Trim() != "").Select(t => t.gameObject.name + ": " + t.text.Trim()));
        // Vector3.ToString formats the position with one decimal place.
        if (ball != null) parts = parts.Append("ball " + ball.position);
        return string.Join(" | ", parts);
    }

    /// <summary>
    /// Makes an object that screen never lists; scene builds run with Engine.loading set, so
    /// SetActive here wakes no scripts.
    /// </summary>
    static GameObject item(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Like item, but the object is listed by screen.
    /// </summary>
    GameObject ui(string name, GameObject parent, bool active = true)
    {
        var o = item(name, parent, active);
        shown.Add(o);
        return o;
    }

    Text text(string name, GameObject parent)
    {
        var t = item(name, parent).AddComponent<Text>();
        texts.Add(t);
        return t;
    }

    static readonly PhysicMaterial bouncy = new PhysicMaterial { bounciness = 0.5f };

    // Nets take the ball's speed; everything else solid sends it back at half speed.
    static GameObject box(string name, float x, float y, float z, float width, float height, float depth, bool trigger = false, string tag = "Untagged", GameObject parent = null)
    {
        var o = item(name, parent);
        o.tag = tag;
        o.transform.position = new Vector3(x, y, z);
        var c = o.AddComponent<Collider>();
        // x, y and z give the centre, and width, height and depth give full sizes: LeftPoll at x
        // -42 with width 4 spans -44..-40, just outside the goal mouth.
        c.size = new Vector3(width, height, depth);
        c.isTrigger = trigger;
        // A null material counts as bounciness 0 in the physics step, which zeroes the speed along
        // the axis of the hit.
        c.material = name.Contains("Net") ? null : bouncy;
        return o;
    }

    static Rigidbody body(GameObject o, bool kinematic)
    {
        var b = o.AddComponent<Rigidbody>();
        // The physics step never moves a kinematic body, though moving bodies still hit its
        // collider.
        b.isKinematic = kinematic;
        return b;
    }

    void menuScene()
    {
        // Menu is the only listed object, so this scene's screen reads just "Menu".
        var menu = ui("Menu", null);
        menu.AddComponent<LoadGameLevel>();
        menu.AddComponent<StartAppBackPlugin>();
    }

    // Scripts start in the order they are added here: Dives before GetMouseAxis, whose first ball
    // reset puts the keeper back on Dives' start spot.
    void gameScene()
    {
        // Canvas is made with item and is not listed; the panels made with ui under it are listed
        // while they are active.
        var canvas = item("Canvas");
        var gui = canvas.AddComponent<GUI_Manager>();
        canvas.AddComponent<LoadGameLevel>();
        gui.MainMenu = ui("MainMenu", canvas);
        gui.GameModes = ui("GameModes", canvas);
        gui.HighScore = ui("HighScore", canvas);
        gui.topScoreArcade = text("BestArcade", gui.HighScore);
        gui.topScoreTime = text("BestTime", gui.HighScore);
        gui.streaks = text("BestStreak", gui.HighScore);
        gui.pausePanel = ui("Pause", canvas);
        gui.GOver = ui("GameOver", canvas);
        gui.ScoreonGameOver = text("YourScore", gui.GOver);
        gui.GOverHighscore = text("BestScore", gui.GOver);
        gui.GOMode = text("Mode", gui.GOver);
        gui.Quit = ui("QuitDialog", canvas);
        gui.instructions = ui("Instructions", canvas);
        gui.image1 = ui("Page1", gui.instructions);
        gui.image2 = ui("Page2", gui.instructions);
        gui.image3 = ui("Page3", gui.instructions);
        gui.pauseButton = ui("PauseButton", canvas);
        gui.instructionButton = ui("InstructionButton", canvas);
        // SoundOff starts inactive, so it is hidden until a script activates it.
        gui.buttonSoundOff = ui("SoundOff", canvas, false);
        // goal, life and time are not listed themselves, but the texts made under them are.
        gui.goal = item("goal", canvas);
        gui.life = item("life", canvas);
        gui.time = item("time", canvas);

        var sound = item("Sound").AddComponent<soundManager>();
        // Six sources on the Sound object, handed to the fields in the tuple's order.
        AudioSource source() => sound.gameObject.AddComponent<AudioSource>();
        (sound.audioKick, sound.audioCrowd, sound.whistleSource, sound.goalSource, sound.ThemeSource, sound.missGoal) = (source(), source(), source(), source(), source(), source());
        sound.impact = new AudioClip { name = "kick" };
        sound.crowd = new AudioClip { name = "crowd" };
        sound.whistle = new AudioClip { name = "whistle" };
        sound.goal = new AudioClip { name = "goal" };
        sound.Theme = new AudioClip { name = "theme" };
        sound.soundOnOff = 1;

        var messages = item("Messages", canvas).AddComponent<PopMessages>();
        var from = item("MessageStart");
        from.transform.position = new Vector3(540, 900, 0);
        var to = item("MessageEnd");
        to.transform.position = new Vector3(540, 1300, 0);
        GameObject message(string name)
        {
            // Each message starts inactive under Messages and is listed, so it shows on the screen
            // only while active.
            var o = ui(name, messages.gameObject, false);
            var pop = o.AddComponent<PopUp>();
            (pop.startPos, pop.endPos, pop.posDuration, pop.scaleDuration, pop.scaleResize) = (from.transform, to.transform, 1, 1, 2);
            return o;
        }
        messages.goalShow = message("GoalMessage");
        messages.CGoal3 = message("ThreeInARow");
        messages.CGoal5 = message("FiveInARow");
        messages.missShot = message("MissMessage");
        messages.pole = message("PostMessage");
        messages.saved = message("SavedMessage");
        messages.skillShot = message("SkillShotMessage");
        messages.close = message("CloseMessage");

        // The goal mouth spans x -40..40 and y 0..35 on the line z = 200; balls are reset at
        // z -100..100, and the keeper stands on z = 195.
        box("Ground", 0, -5, 0, 2000, 10, 2000);
        var goalPost = item("Goal");
        goalPost.tag = "goalPost";
        // Goal has no collider; its position is the centre of the goal mouth.
        goalPost.transform.position = new Vector3(0, 17.5f, 200);
        box("LeftPoll", -42, 18.5f, 200, 4, 37, 4);
        box("RightPoll", 42, 18.5f, 200, 4, 37, 4);
        box("TopPoll", 0, 37, 200, 88, 4, 4);
        box("BackNet", 0, 20, 232, 88, 40, 4);
        box("BackNetSupport", 0, 1, 224, 88, 2, 12);
        box("LeftNet", -46, 20, 216, 4, 40, 32);
        box("RightNet", 46, 20, 216, 4, 40, 32);
        box("TopNet", 0, 41, 216, 96, 4, 32);
        box("TopNetSupport", 0, 39, 230, 96, 2, 4);
        // The bonus triggers are centred at (-35, 30), (35, 30) and (-35, 5) and span z 199..203,
        // across the goal line.
        box("BonusCollider1", -35, 30, 201, 10, 10, 4, true);
        box("BonusCollider2", 35, 30, 201, 10, 10, 4, true);
        box("BonusCollider3", -35, 5, 201, 10, 10, 4, true);
        // Spans z 204..208, just behind the line, and x -40..40 and y 0..35, the whole mouth.
        box("GoalDetector", 0, 17.5f, 206, 80, 35, 4, true);
        // The close triggers frame the goal just outside it: CloseLeft spans x -56..-44 and
        // CloseTop spans y 41..51.
        box("CloseLeft", -50, 22, 200, 12, 44, 4, true, "CloseCollider");
        box("CloseRight", 50, 22, 200, 12, 44, 4, true, "CloseCollider");
        box("CloseTop", 0, 46, 200, 112, 10, 4, true, "CloseCollider");

        // Ground spans y -10..0, so this 3.6 box centred at y 1.8 rests on its top.
        var ballObject = box("Ball", 0, 1.8f, 0, 3.6f, 3.6f, 3.6f, false, "ball");
        ball = body(ballObject, false);
        var court = ballObject.AddComponent<BallCollisionWithCourt>();
        court.rb = ball;

        // The keeper spans x -4..4 and y 0..24; its body is kinematic.
        var keeper = box("Goalkeeper", 0, 12, 195, 8, 24, 4, false, "OpponentPlayer");
        var dives = keeper.AddComponent<Dives>();
        (dives.player, dives.ball) = (body(keeper, true), ball);

        // The wall stands in front of the middle of the goal.
        var wall = item("Wall");
        wall.transform.position = new Vector3(0, 10, 175);
        var defenders = wall.AddComponent<staticPlayers>();
        defenders.ball = ball;
        GameObject defender(string name, float x) => box(name, x, 10, 175, 5, 20, 3, false, "OpponentPlayer", wall);
        (defenders.Player1, defenders.Player2, defenders.Player3) = (defender("Player1", 0), defender("Player2", -5), defender("Player3", 5));
        // The defenders are made with box, so they are added here to be listed while active.
        shown.AddRange(new[] { defenders.Player1, defenders.Player2, defenders.Player3 });

        var camera = item("Camera");
        camera.AddComponent<cameraLookat>();

        var axis = item("FreeKickManager").AddComponent<GetMouseAxis>();
        (axis.rb, axis.camera) = (ball, body(camera, true));
        axis.minXYZForce = new Vector3(-100, 4, 80);
        axis.maxXYZForce = new Vector3(100, 40, 160);
        axis.minMaxCurlPower = new Vector2(-40, 40);
        axis.minMaxdipPower = new Vector2(0, 6);
        // These two Texts are not made through text(), so screen never lists them.
        axis.countText = item("Count", canvas).AddComponent<Text>();
        axis.axisText = item("Axis", canvas).AddComponent<Text>();
        axis.Lifes = text("Lives", gui.life);
        // Both scripts share one Text.
        axis.Score = court.Score = text("Score", gui.goal);
        axis.GoalIndicator = court.GoalIndicator = text("GoalIndicator", gui.goal);
        axis.timeText = text("Clock", gui.time);

        // The keeper's model turns to the ball once it is on its first spot.
        var model = item("KeeperModel", keeper);
        // Giving an object a parent doesn't move it here, so the model is placed on the keeper
        // directly.
        model.transform.position = keeper.transform.position;
        model.AddComponent<Animator>();
        model.AddComponent<OpponentMovement>();
        model.AddComponent<playerLookatball>();
    }
}

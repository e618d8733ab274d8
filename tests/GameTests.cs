/*
 * Plays scripted sessions against a fresh Game and checks the returned screens, the scripts'
 * public fields and the lines printed to the console. The constructor points Console at a
 * StringWriter, so said holds every sound, ad, address and log line printed since the test began;
 * new Game resets Engine, so tests share no time, PlayerPrefs or random rolls. Test
 * parallelization is off because Engine, Input, PlayerPrefs and the console are static and only
 * one game can run at a time. kick turns a target on the goal line into a swipe, and shoot, goal
 * and miss wrap it with the waits a shot needs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a new game through the example's scene, as a player would.
public class GameTests
{
    readonly StringWriter output = new StringWriter();
    readonly Game game;

    public GameTests()
    {
        Console.SetOut(output);
        game = new Game();
    }

    string play(params string[] commands)
    {
        var screen = "";
        // Only the last command's screen is returned.
        foreach (var c in commands) screen = game.command(c);
        return screen;
    }

    // A swipe that sends the ball from where it lies to (x, y) on the goal line.
    void kick(float x, float y)
    {
        var p = game.ball.position;
        // t is the flight time to the goal line z = 200 at 160 a second along z; vx covers the
        // sideways gap in t, and vy reaches height y from the resting height 1.8 against a fall of
        // 15.81 t²/2. For a ball at (0, 1.8, 0) aimed at (25, 15): t = 1.25, vx = 20 and vy ≈
        // 20.44.
        float t = (200 - p.z) / 160, vx = (x - p.x) / t, vy = (y - 1.8f + 15.81f * t * t / 2) / t;
        // The swipe starts at (540, 400) and moves 10 pixels per unit of vx and 19.2 per unit of
        // vy, over 0.2 s; in the example above it ends near (740, 792). Invariant formatting keeps
        // the decimal point that command parses.
        play(FormattableString.Invariant($"swipe 540 400 {540 + 10 * vx} {400 + 19.2f * vy} 0.2"));
    }

    // Returns the screen once the shot's message is up, then lets the ball be put back.
    string shoot(float x, float y = 15)
    {
        kick(x, y);
        // 3.5 s is 175 frames at the default frame time.
        var screen = play("wait 3.5");
        // Makes 4.1 s after the kick in all.
        play("wait 0.6");
        return screen;
    }

    /// <summary>
    /// The +0.01 makes a ball at x = 0 count as the positive side, so shots always aim at the side
    /// the ball lies on.
    /// </summary>
    float side => Math.Sign(game.ball.position.x + 0.01f);
    /// <summary>
    /// (25, 28) lies inside the mouth, x -40..40 and y 0..35.
    /// </summary>
    string goal() => shoot(25 * side, 28);
    /// <summary>
    /// x 100 is past the mouth and past the close triggers, which end at 56.
    /// </summary>
    string miss() => shoot(100 * side);
    string said => output.ToString();
    /// <summary>
    /// Split gives one more piece than there are matches.
    /// </summary>
    static int count(string text, string part) => text.Split(part).Length - 1;
    /// <summary>
    /// GameObject.Find skips inactive objects, so the named object must be active.
    /// </summary>
    static Transform find(string name) => GameObject.Find(name).transform;
    /// <summary>
    /// The same yaw that Transform.LookAt stores in localEulerAngles.y.
    /// </summary>
    static float yawTo(Vector3 from, Vector3 to) => (float)(Math.Atan2(to.x - from.x, to.z - from.z) * 180 / Math.PI);

    [Fact]
    public void opens_on_the_main_menu_and_the_menu_buttons_show_and_hide_the_panels()
    {
        // Before any click, only MainMenu and the ball are listed.
        Assert.StartsWith("MainMenu | ball", game.screen());
        Assert.StartsWith("GameModes | ball", play("click modePanel"));
        Assert.StartsWith("ball", play("click LevelPanel"));
        play("click modePanel");
        Assert.StartsWith("ball", play("click gameSetting"));
        // The kick sound printed after the swipe shows that shooting is on after Reload.
        play("click Reload", "swipe 540 400 540 800 0.2");
        Assert.Contains("sound: kick", said);
    }

    [Fact]
    public void practice_turns_shooting_on_with_pause_and_instructions_and_no_lives_or_clock()
    {
        // Level01's screen has no Lives or Clock text.
        Assert.StartsWith("PauseButton | InstructionButton | Score: 0 | ball", play("click Level01"));
        Assert.Contains("| Score: 1 |", goal());
    }

    [Fact]
    public void a_swipe_kicks_the_ball_which_is_put_back_after_four_seconds_or_on_space()
    {
        // The whistle count brackets the four seconds: one whistle at 3.8 s, and a second by 4.1
        // s, when the ball is back on a spot.
        play("click Arcade", "swipe 540 400 540 800 0.2", "wait 3.8");
        var flying = game.ball.position;
        Assert.Equal(1, count(said, "sound: whistle"));
        play("wait 0.3");
        var spot = game.ball.position;
        Assert.Equal(2, count(said, "sound: whistle"));
        play("wait 1");
        // The spot differs from the flight position and holds still through the following second.
        Assert.NotEqual(flying, spot);
        Assert.Equal(spot, game.ball.position);
        // Space puts the ball back before its flight ends; 1.8 is its resting height.
        play("swipe 540 400 540 800 0.2", "key Space");
        Assert.NotEqual(spot, game.ball.position);
        Assert.Equal(1.8f, game.ball.position.y);
    }

    [Fact]
    public void a_swipe_of_five_samples_or_fewer_is_dropped_and_a_longer_one_kicks_once()
    {
        play("click Arcade");
        var spot = game.ball.position;
        // 0.08 s rounds to 4 frames and so 5 samples, and the ball must not move.
        play("swipe 540 400 540 800 0.08", "wait 0.5");
        Assert.Equal(spot, game.ball.position);
        // 5 s gives 250 frames and 251 samples, yet only one kick sound.
        play("swipe 540 400 540 3000 5");
        Assert.NotEqual(spot, game.ball.position);
        Assert.Equal(1, count(said, "sound: kick"));
        // A swipe while the ball flies leaves the shot as it was.
        play("wait 4.1");
        kick(25 * side, 15);
        play("wait 2", "swipe 540 400 900 800 0.2");
        Assert.Contains("GoalMessage", play("wait 1"));
        // At 100 frames a second, the swipe's Began and Ended fall on frames with no physics step.
        play("wait 1");
        // Set after new Game's reset, so it holds only for the rest of this test; a 0.2 s swipe is
        // now 20 frames, with a physics step every second frame.
        Engine.frameTime = 0.01f;
        spot = game.ball.position;
        play("swipe 540 400 540 800 0.2", "wait 0.1");
        Assert.NotEqual(spot, game.ball.position);
    }

    [Fact]
    public void in_arcade_a_swipe_at_the_goal_scores()
    {
        play("click Arcade");
        kick(25 * side, 15);
        var screen = play("wait 3.5");
        var message = find("GoalMessage");
        // The message started at y 900 with scale 1, so both checks show that it moved and grew.
        Assert.True(message.position.y > 900 && message.localScale.x > 1);
        Assert.Contains("GoalMessage", screen);
        Assert.Contains("| Score: 1 |", screen);
        Assert.Contains("sound: goal", said);
        // One second later the message is gone.
        Assert.DoesNotContain("GoalMessage", play("wait 1"));
    }

    [Fact]
    public void saved_post_close_and_miss_pop_their_own_message_and_end_the_streak()
    {
        play("click Level01");
        // x 3 hits the keeper (x -4..4), 42 the post's centre and 50 a close trigger, and 100
        // misses.
        foreach (var (x, message) in new[] { (3f, "SavedMessage"), (42f, "PostMessage"), (50f, "CloseMessage"), (100f, "MissMessage") })
        {
            // A streak of 2 is set first, so that its drop to 0 can be seen.
            BallCollisionWithCourt.instance.continuousgoals = 2;
            Assert.Contains(message, shoot(x * side));
            Assert.Equal(0, BallCollisionWithCourt.instance.continuousgoals);
        }
    }

    [Fact]
    public void a_net_hit_stops_the_curl()
    {
        play("click Arcade");
        // A high shot at y 28 into the net; swipeEnable is still true just after the kick and
        // false by 2.5 s.
        kick(25 * side, 28);
        Assert.True(GetMouseAxis.instance.swipeEnable);
        play("wait 2.5");
        Assert.False(GetMouseAxis.instance.swipeEnable);
    }

    [Fact]
    public void arcade_lives_fall_on_a_miss_come_back_on_a_skill_goal_up_to_three_and_end_the_game_at_zero()
    {
        Assert.Contains("Lives: Life 3", play("click Arcade"));
        Assert.Contains("Lives: Life 2", miss());
        // (35, 30) is a bonus trigger's centre, so this is a skill shot; the second one shows that
        // lives stop at 3.
        var skill = shoot(35 * side, 30);
        Assert.Contains("SkillShotMessage | Lives: Life 3", skill);
        Assert.Contains("Lives: Life 3", shoot(35 * side, 30));
        miss();
        miss();
        Assert.Contains("GameOver | MissMessage | YourScore: 2 | BestScore: 2 | Mode: Arcade", miss());
    }

    [Fact]
    public void time_mode_gains_time_for_goals_skill_goals_and_streaks_and_ends_when_the_clock_runs_out()
    {
        Assert.Contains("Clock: 58.98", play("click TimeMode", "wait 1"));
        float gained(Func<string> shot, string message)
        {
            // Adding back the time that passed cancels the clock's own countdown, leaving only
            // what the shot added.
            float clock = GetMouseAxis.instance.timeCount, time = Time.time;
            Assert.Contains(message, shot());
            return GetMouseAxis.instance.timeCount - clock + Time.time - time;
        }
        // Checked to one decimal place: 3 for a goal, 8 on the third in a row, 5 for a skill goal
        // and 13 on the fifth in a row.
        Assert.Equal(3, gained(goal, "GoalMessage"), 1);
        Assert.Equal(3, gained(goal, "GoalMessage"), 1);
        Assert.Equal(8, gained(goal, "ThreeInARow"), 1);
        Assert.Equal(5, gained(() => shoot(35 * side, 30), "SkillShotMessage"), 1);
        Assert.Equal(13, gained(goal, "FiveInARow"), 1);
        // All five shots scored, so the stored streak is 5.
        Assert.Equal(5, PlayerPrefs.GetInt("Streak"));
        // Waiting one second past the clock's remaining time ends the game.
        play("wait " + (GetMouseAxis.instance.timeCount + 1));
        Assert.StartsWith("GameOver | YourScore: 5 | BestScore: 5 | Mode: Time", game.screen());
    }

    [Fact]
    public void the_keeper_dives_at_a_shot_within_reach_and_walks_back_and_keys_and_skill_buttons_dive_by_hand()
    {
        play("click Arcade");
        float s = side;
        // A low shot near the keeper: 2 s later the keeper is more than 3 units over to that side,
        // and 1.5 s after that it is back within 5 of the middle.
        kick(12 * s, 10);
        play("wait 2");
        var keeper = find("Goalkeeper");
        Assert.True(keeper.position.x * s > 3);
        play("wait 1.5");
        Assert.True(Math.Abs(keeper.position.x) < 5);
        play("wait 1");
        var anim = find("KeeperModel").GetComponent<Animator>();
        // LeftArrow sets state 1 and moves the keeper left of centre.
        play("key LeftArrow");
        Assert.Equal(1, anim.GetInteger("GoalKeeperState"));
        Assert.True(keeper.position.x < 0);
        play("click leftBelow");
        Assert.Equal(12, anim.GetInteger("DiveBelow"));
    }

    [Fact]
    public void the_keeper_picks_its_dive_by_the_balls_side_and_height_then_goes_back_to_idle()
    {
        var anim = find("KeeperModel").GetComponent<Animator>();
        var cases = new[] { (0f, 10f, "GoalKeeperState", 4, 0), (20f, 10f, "DiveBelow", 11, 10), (-20f, 10f, "DiveBelow", 12, 10), (-20f, 25f, "GoalKeeperState", 1, 0), (20f, 25f, "GoalKeeperState", 2, 0) };
        foreach (var (x, y, state, dive, idle) in cases)
        {
            // Each case starts from the keeper's start spot, with diving on and the ball at z 170,
            // in front of the goal.
            Dives.instance.resetPlayerPositions();
            Dives.instance.getBallPosition(true);
            Dives.instance.diveEnable = true;
            game.ball.transform.position = new Vector3(x, y, 170);
            // One frame later the chosen dive is in the animator; 0.6 s later it holds the idle
            // value.
            play("wait 0.02");
            Assert.Equal(dive, anim.GetInteger(state));
            play("wait 0.6");
            Assert.Equal(idle, anim.GetInteger(state));
        }
    }

    [Fact]
    public void the_keeper_dives_faster_and_farther_every_two_goals_up_to_the_caps()
    {
        play("click Arcade");
        goal();
        // The values after one goal and after two goals.
        Assert.Equal((15, 40), (Dives.instance.diveSpeed, Dives.instance.diveDistance));
        goal();
        Assert.Equal((20, 45), (Dives.instance.diveSpeed, Dives.instance.diveDistance));
        (Dives.instance.diveSpeed, Dives.instance.diveDistance) = (65, 100);
        // Starting from 65 and 100, two goals give 70 and 105, and two more leave them there:
        // these are the caps.
        goal();
        goal();
        Assert.Equal((70, 105), (Dives.instance.diveSpeed, Dives.instance.diveDistance));
        goal();
        goal();
        Assert.Equal((70, 105), (Dives.instance.diveSpeed, Dives.instance.diveDistance));
    }

    [Fact]
    public void wall_players_appear_at_three_six_and_eight_goals_turn_to_the_ball_and_go_on_restart()
    {
        play("click Arcade");
        for (int goals = 1; goals <= 8; goals++)
        {
            goal();
            // Player1 from 3 goals, Player2 from 6, Player3 from 8.
            var wall = new[] { goals >= 3, goals >= 6, goals >= 8 };
            Assert.Equal(wall, new[] { "Player1", "Player2", "Player3" }.Select(p => game.screen().Contains(p)));
        }
        // One more frame lets the wall turn to the ball's new spot.
        play("wait 0.02");
        Assert.Equal(yawTo(find("Wall").position, game.ball.position), find("Wall").localEulerAngles.y, 3);
        Assert.DoesNotContain("Player", play("click restart"));
    }

    [Fact]
    public void the_camera_stands_above_each_ball_spot_looking_at_the_goal_and_the_keeper_turns_to_the_ball()
    {
        var ball = game.ball.position;
        var camera = find("Camera");
        // Before any click, the model already faces the ball.
        Assert.Equal(yawTo(find("KeeperModel").position, ball), find("KeeperModel").localEulerAngles.y, 3);
        play("click Arcade", "swipe 540 400 540 800 0.2", "key Space");
        // After Space the ball is on a new spot, and the camera stands 26 units straight above it.
        Assert.Equal(new Vector3(game.ball.position.x, 26, game.ball.position.z), camera.position);
        Assert.Equal(yawTo(camera.position, find("Goal").position), camera.localEulerAngles.y, 3);
    }

    [Fact]
    public void pause_resume_restart_game_over_and_main_menu()
    {
        play("click Arcade");
        Assert.StartsWith("Pause | ball", play("click pause"));
        // Pausing sets timeScale to 0, so frames add no time.
        Assert.Equal(0, Time.timeScale);
        Assert.StartsWith("PauseButton | Lives: Life 3", play("click resume"));
        Assert.Equal(1, Time.timeScale);
        // Waits out the 2 s before shooting comes back after resume.
        play("wait 2");
        miss();
        Assert.StartsWith("PauseButton | Lives: Life 3 | Score: 0", play("click restart"));
        goal();
        // The game over screen shows the one goal as both the score and the best.
        Assert.StartsWith("GameOver | YourScore: 1 | BestScore: 1 | Mode: Arcade", play("click GameOver"));
        Assert.StartsWith("MainMenu | ball", play("click GotoMainPanel"));
        // Back at the main menu, the mode flag and the goal count are reset.
        Assert.False(GUI_Manager.instance.arcade);
        Assert.Equal(0, BallCollisionWithCourt.instance.GoalCount);
    }

    [Fact]
    public void after_resume_shooting_comes_back_once_two_seconds_have_passed()
    {
        // 2.1 s is just past the 2 s wait.
        play("click Arcade", "click pause", "click resume", "wait 2.1");
        var before = game.ball.position;
        play("swipe 540 400 540 800 0.2");
        Assert.NotEqual(before, game.ball.position);
    }

    [Fact]
    public void escape_resumes_closes_the_instructions_pauses_and_leaves_the_high_scores()
    {
        play("click highScore");
        // From high scores, Escape returns to the main menu; in play it pauses, then resumes, then
        // closes the instructions.
        Assert.StartsWith("MainMenu | ball", play("key Escape"));
        play("click Level01");
        Assert.StartsWith("Pause | ball", play("key Escape"));
        Assert.StartsWith("PauseButton | InstructionButton", play("key Escape"));
        play("click Ibutton");
        Assert.StartsWith("PauseButton | InstructionButton | Score", play("key Escape"));
    }

    [Fact]
    public void high_scores_show_the_best_arcade_and_time_scores_and_streak()
    {
        play("click Arcade");
        goal();
        goal();
        play("click GotoMainPanel", "click TimeMode");
        miss();
        goal();
        // The arcade run gives 2, time mode's miss then goal gives 1, and the arcade streak of 2
        // stays the best.
        Assert.StartsWith("HighScore | BestArcade: 2 | BestTime: 1 | BestStreak: 2 | ball", play("click GotoMainPanel", "click highScore"));
    }

    [Fact]
    public void instructions_show_three_pages_in_turn_then_play_goes_on()
    {
        play("click Level01");
        Assert.StartsWith("Instructions | Page1 | PauseButton", play("click Ibutton"));
        // The instructions stop time.
        Assert.Equal(0, Time.timeScale);
        Assert.StartsWith("Instructions | Page2", play("click nextInstruction"));
        Assert.StartsWith("Instructions | Page3", play("click nextInstruction"));
        Assert.StartsWith("PauseButton | InstructionButton", play("click nextInstruction"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("| Score: 1 |", goal());
    }

    [Fact]
    public void theme_and_crowd_loop_and_swap_volumes_on_pause_and_unmute_brings_the_sound_back()
    {
        var sound = soundManager.instance;
        // The theme and the crowd play as the scene starts, before any click.
        Assert.Contains("sound: theme", said);
        Assert.Contains("sound: crowd", said);
        play("click Arcade");
        Assert.Equal((1f, 0.1f), (sound.audioCrowd.volume, sound.ThemeSource.volume));
        play("click pause");
        Assert.Equal((0.1f, 1f), (sound.audioCrowd.volume, sound.ThemeSource.volume));
        // Mute shows SoundOff and stores 0 under soundOnOff; a second click undoes both.
        Assert.Contains("SoundOff", play("click muteAudioSound"));
        Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
        Assert.DoesNotContain("SoundOff", play("click muteAudioSound"));
        Assert.Equal(1, PlayerPrefs.GetInt("soundOnOff"));
        play("click resume", "wait 2", "swipe 540 400 540 800 0.2");
        Assert.Contains("sound: kick", said);
    }

    [Fact]
    public void mute_silences_every_source_of_the_sound_manager()
    {
        play("click Arcade", "click muteAudioSound");
        // Cleared so that only the calls below can print.
        output.GetStringBuilder().Clear();
        var sound = soundManager.instance;
        sound.play();
        sound.goalPlay();
        sound.whistlePlay();
        sound.iwhistlePlay();
        sound.playTheme();
        Assert.DoesNotContain("sound:", said);
    }

    [Fact]
    public void escape_on_the_menu_asks_to_quit_no_goes_back_and_yes_quits()
    {
        Assert.StartsWith("QuitDialog | ball", play("key Escape"));
        Assert.StartsWith("MainMenu | ball", play("click noButton"));
        play("key Escape");
        Assert.Equal("the game has quit", play("click yesButton"));
    }

    [Fact]
    public void more_apps_opens_the_store_page_and_share_sends_the_high_scores()
    {
        play("click moreapps");
        Assert.Contains("open https://", said);
        play("click Arcade");
        goal();
        play("click highScore", "click share");
        Assert.Contains("open mailto:?subject=My%20best%20scores&body=Best%20arcade%20score%3A%201%2C%20best%20time-mode%20score%3A%200%2C%20best%20streak%3A%201", said);
    }

    [Fact]
    public void an_ad_is_asked_for_at_pause_game_over_once_high_scores_instructions_and_the_quit_dialog()
    {
        const string ad = "ad asked for";
        play("click Arcade", "click pause");
        // Pausing asks for one ad.
        Assert.Equal(1, count(said, ad));
        // Two GameOver clicks give only one more ad.
        play("click resume", "click GameOver", "click GameOver");
        Assert.Equal(2, count(said, ad));
        play("click GotoMainPanel", "click highScore");
        Assert.Equal(3, count(said, ad));
        // The first Escape leaves high scores; the second opens the quit dialog, which asks for
        // the fourth ad.
        play("key Escape", "key Escape");
        Assert.Equal(4, count(said, ad));
        // Opening the instructions asks for the fifth.
        play("click noButton", "click Level01", "click Ibutton");
        Assert.Equal(5, count(said, ad));
    }

    [Fact]
    public void the_level_loaders_clear_the_stored_score_and_load_their_scene()
    {
        // Set before loading, so that the clearing can be seen.
        PlayerPrefs.SetInt("GC_score", 7);
        // The menu scene's screen is just Menu, with no ball and no panels.
        Assert.Equal("Menu", play("click loadLevelsScreen"));
        Assert.Equal(0, PlayerPrefs.GetInt("GC_score"));
        Assert.StartsWith("MainMenu | ball", play("click loadLevel01"));
        play("click TimeMode");
        Assert.Equal("Menu", play("click BackToMain"));
        Assert.False(GUI_Manager.instance.timeMode);
        Assert.StartsWith("MainMenu | ball", play("click loadLevel"));
        Assert.Equal("the game has quit", play("click Exit"));
    }

    [Fact]
    public void the_back_key_on_the_menu_loads_a_startapp_ad_and_quits_when_no_exit_ad_shows()
    {
        play("click loadLevelsScreen");
        Assert.Contains("StartApp: no ad loaded", said);
        // The exit ad call reports that none was shown, so Escape quits.
        Assert.Equal("the game has quit", play("key Escape"));
    }
}

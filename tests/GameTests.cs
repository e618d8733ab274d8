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
        foreach (var c in commands) screen = game.command(c);
        return screen;
    }

    // A swipe that sends the ball from where it lies to (x, y) on the goal line; returns the screen
    // once the outcome's message is up, and lets the ball be put back.
    string shoot(float x, float y = 15)
    {
        var p = game.ball.position;
        float t = (200 - p.z) / 160, vx = (x - p.x) / t, vy = (y - 1.8f + 15.81f * t * t / 2) / t;
        var screen = play(FormattableString.Invariant($"swipe 540 400 {540 + 10 * vx} {400 + 19.2f * vy} 0.2"), "wait 3.5");
        play("wait 0.6");
        return screen;
    }

    float side => Math.Sign(game.ball.position.x + 0.01f);
    string goal() => shoot(25 * side);
    string miss() => shoot(100 * side);

    [Fact]
    public void opens_on_the_main_menu_with_every_other_panel_hidden()
    {
        Assert.StartsWith("MainMenu | ball", game.screen());
    }

    [Fact]
    public void in_arcade_a_swipe_at_the_goal_scores()
    {
        play("click Arcade");
        var screen = goal();
        Assert.Contains("GoalMessage", screen);
        Assert.Contains("Score: 1", screen);
        Assert.Contains("sound: goal", output.ToString());
    }

    [Fact]
    public void after_resume_shooting_comes_back_once_two_seconds_have_passed()
    {
        play("click Arcade", "click pause", "click resume", "wait 2.1");
        var before = game.ball.position;
        play("swipe 540 400 540 800 0.2");
        Assert.NotEqual(before, game.ball.position);
    }

    [Fact]
    public void mute_silences_every_source_of_the_sound_manager()
    {
        play("click Arcade", "click muteAudioSound");
        output.GetStringBuilder().Clear();
        var sound = soundManager.instance;
        sound.play();
        sound.goalPlay();
        sound.whistlePlay();
        sound.iwhistlePlay();
        sound.playTheme();
        Assert.DoesNotContain("sound:", output.ToString());
    }
}

/*
 * xUnit tests that play the science scene through Scene's Click, Enter, Wait, Walk and Scroll,
 * then check the shown panels, the texts, the appended score file and the player and camera
 * transforms.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine's state is static, as in Unity, so the tests run one after another.
public class ScienceTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts from a freshly built Scene
    /// with Start already sent.
    /// </summary>
    readonly Scene scene = new Scene();

    bool Shows(string panel) => scene.Showing.Contains(panel);

    [Fact]
    public void SignInAndEndGameAppendsTheScoreLine()
    {
        Directory.CreateDirectory("/home/experiment_platform");
        scene.manager.NameText.text = "李雷";
        scene.manager.StudentNumberText.text = "2026042";
        scene.Click("StartBtn");
        scene.Enter("Door");
        scene.Click("BG1YesBtn");
        scene.Wait(6.1f);
        scene.Click("BG2YesBtn");
        scene.Click("EndGame");
        Assert.Equal("姓名：李雷     学号：2026042     分数：20", File.ReadLines("/home/experiment_platform/score.txt").Last());
    }

    [Fact]
    public void TheDoorShowsBG1ThenBG22ThenBG2()
    {
        scene.Click("StartBtn");
        scene.Enter("Door");
        // Showing follows the order in which the Scene constructor added the panels, so these
        // Equal checks test the order as well.
        Assert.Equal(new[] { "BG1", "BG1Panel", "BG11" }, scene.Showing);
        scene.Click("BG1YesBtn");
        // The waits straddle each change. 2.9 s is 145 frames, 3.1 s is 155 and shows BG22, 5.9 s
        // is 295 and still shows BG1, and 6.1 s is 305 and shows BG2 alone.
        scene.Wait(2.9f);
        Assert.Equal(new[] { "BG1", "BG11" }, scene.Showing);
        scene.Wait(0.2f);
        Assert.Equal(new[] { "BG1", "BG22" }, scene.Showing);
        scene.Wait(2.8f);
        Assert.True(Shows("BG1"));
        scene.Wait(0.2f);
        Assert.Equal(new[] { "BG2" }, scene.Showing);
    }

    [Fact]
    public void ARoundThroughTheInstrumentsScoresEachAnswer()
    {
        scene.Enter("Door");
        scene.Click("BGNo1Btn");
        Assert.True(Shows("BG2") && !Shows("BG1"));
        scene.Enter("Door");
        Assert.False(Shows("BG1"));
        scene.Click("BG2YesBtn");
        Assert.True(Shows("BG3") && !Shows("BG2"));
        foreach (var (tag, answer, most) in new[] { ("A", "RightBtn", 80f), ("B", "RightBtn2", 80f), ("C", "WrongBtn", 90f), ("D", "RightBtn", 80f) })
        {
            scene.Enter(tag);
            Assert.True(Shows("BG" + tag) && Shows("BG" + tag + "Panel"));
            // The trigger is expected to be destroyed on entry; the bool conversion turns false
            // once Object.Destroy has run.
            Assert.False(scene.triggers[tag].gameObject);
            scene.Click("BG" + tag + "YesBtn");
            scene.Wait(1.9f);
            Assert.True(Shows("BG" + tag) && !Shows("BG" + tag + "Panel") && !Shows("BG4"));
            scene.Wait(0.2f);
            Assert.True(Shows("BG4") && !Shows("BG" + tag));
            scene.Click(answer);
            Assert.True(Shows("BG5") && !Shows("BG4"));
            Assert.Matches(@"^测量结果：leq =\d\d\.\ddB$", scene.manager.BD5Text.text);
            // The range drops the ten-character prefix and the trailing dB, leaving the number,
            // such as 63.4.
            Assert.InRange(float.Parse(scene.manager.BD5Text.text[10..^2]), 50f, most);
            scene.Wait(2.1f);
            scene.Enter(tag);
            Assert.False(Shows("BG5") || Shows("BG" + tag));
        }
        Assert.True(scene.triggers["Door"].gameObject);
        Assert.True(Shows("BG6"));
        // One wrong answer in four, at C, is expected to give 75.
        Assert.Equal("得分：75", scene.manager.BD6Text.text);
    }

    [Fact]
    public void BGNoBtnHidesEveryDialog()
    {
        var dialogs = "BG1 BG2 BG3 BGA BGB BGC BGD".Split(' ');
        foreach (var dialog in dialogs)
            ((GameObject)typeof(GameManager).GetField(dialog).GetValue(scene.manager)).SetActive(true);
        scene.Click("BGNoBtn");
        Assert.Empty(scene.Showing.Intersect(dialogs));
    }

    [Fact]
    public void WalkingMovesAlongTheHeadingAndTurns()
    {
        var body = scene.player.transform;
        scene.Walk(0, 1, 1);
        Assert.True(scene.player.anim.IsPlaying("walk1"));
        scene.Wait(0.5f);
        Assert.True(scene.player.anim.IsPlaying("idle1"));
        // One second of Vertical 1 is 50 frames and 5 units along +z, 0.1 a frame. Walk resets the
        // axes, so the next half second adds nothing.
        Assert.Equal("(0.00, 0.00, 5.00)", body.position.ToString());
        scene.Walk(1, 0, 0.5f);
        // Half a second of Horizontal 1 is 25 frames, and 50 degrees means 2 degrees a frame.
        Assert.Equal(50, scene.Heading, 2);
        Assert.True(body.position.x > 2);
    }

    [Fact]
    public void TheCameraStandsAboveAndBehindThePlayerLookingAtIt()
    {
        scene.Walk(1, 1, 1);
        scene.Wait(6);
        var player = scene.player.transform;
        var camera = Camera.main.transform;
        Assert.Equal((player.position + Vector3.up * 10 - player.forward * 10).ToString(), camera.position.ToString());
        // The camera sits ten up and ten behind, so it is sqrt(200) from the player; this checks
        // that camera.forward points straight at the player.
        Assert.Equal((player.position - camera.position).ToString(), (camera.forward * MathF.Sqrt(200)).ToString());
    }

    [Fact]
    public void ScrollingZoomsWithinTheBounds()
    {
        // Each unit of y moves the field of view by 0.4, as 60 to 59.6 and +100 to 99.6. The third
        // and fifth scrolls are expected to leave it unchanged.
        foreach (var (y, fieldOfView) in new[] { (-1, 59.6f), (100, 99.6f), (1, 99.6f), (-1000, -300.4f), (-1, -300.4f) })
        {
            scene.Scroll(y);
            Assert.Equal(fieldOfView, Camera.main.fieldOfView, 3);
        }
    }
}

using System.IO;
using System.Linq;
using Xunit;

// One class: the engine's state is static, as in Unity, so the tests run one after another.
public class ScienceTests
{
    readonly Scene scene = new Scene();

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
}

/*
 * Drives the game through Host as a player would: each test loads a scene, runs frames with held
 * keys or clicks menu buttons, and checks the printed scene line or the state of components and
 * GameRun's static fields.
 */
using UnityEngine;
using Xunit;
using static Host;

public class GameTests
{
    static Rigidbody2D Vole => GameObject.Find("Vole").GetComponent<Rigidbody2D>();
    /// <summary>
    /// Only hostiles in the scene list count; the prefab templates were removed from it.
    /// </summary>
    static GameObject[] Hostiles => GameObject.scene.FindAll(g => g.GetComponent<HostileMovement>()).ToArray();

    [Fact]
    public void HelpAndBackToTitle()
    {
        Assert.DoesNotContain("Play", Load(0, "click Help"));
        Assert.Contains("Play", Run("1 Escape"));
        Assert.Contains("Play", Load(0, "click Help", "click BackToTitle"));
    }

    [Fact]
    public void PlayStartsTheRun() => Assert.StartsWith("scene 1", Load(0, "click Play"));

    [Fact]
    public void QuitEndsTheProgram()
    {
        Load(0, "click Quit");
        Assert.True(Application.quit);
        // Load does not clear the flag, so it is reset here.
        Application.quit = false;
    }

    [Fact]
    public void MeteorSpinsWhileShown()
    {
        Load(0, "9");
        var meteor = GameObject.Find("Meteor");
        meteor.SetActive(false);
        Run("9");
        // Load's own frame plus nine make ten frames to reach -18; the nine frames while hidden
        // must add nothing.
        Assert.Equal(-18, meteor.transform.angle, 3);
    }

    [Fact]
    public void ScoreGrowsWithSpeedUpToItsCap()
    {
        Assert.Contains("Score: 000008", Load(1, "49"));
        Assert.Equal(8.05f, GameRun.runSpeed, 3);
        GameRun.runSpeed = 17.999f;
        Run("1");
        Assert.Equal(18, GameRun.runSpeed);
    }

    [Fact]
    public void GroundScrollsAndLoops()
    {
        Load(1);
        GameObject.Find("Ground").transform.position = new(-23.2f, -4, 0);
        Assert.Contains("Ground(-0.8,-4)", Run("10"));
    }

    [Fact]
    public void JumpIsShortenedOnReleaseAndLands()
    {
        // This gives five frames to land, one pressing UpArrow and one releasing it; "on jump" is
        // the vole's source having played one of jump1 to jump4.
        Assert.Contains("on jump", Load(1, "5", "1 UpArrow", "1"));
        Assert.Equal(10.51f, Vole.velocity.y, 2);
        Run("30");
        Run("1 UpArrow");
        Assert.Equal(22, Vole.velocity.y);
    }

    [Fact]
    public void CrouchWithoutJumpAndDropInAir()
    {
        // With localScale.y at 0.5 the 1.2 collider scales to 0.6, and Step rests it at -4 + (2 +
        // 0.6)/2 = -2.7.
        Assert.Contains("Vole(-6,-2.7)", Load(1, "5", "1 DownArrow", "1 DownArrow UpArrow"));
        Assert.Equal((0.5f, 0f), (Vole.transform.localScale.y, Vole.velocity.y));
        Assert.Contains("Vole(-6,-2.4)", Run("1"));
        Load(1, "5", "5 UpArrow", "1 UpArrow DownArrow");
        Assert.Equal(-22, Vole.velocity.y);
        Run("1 UpArrow");
        Assert.Equal(-5.5f, Vole.velocity.y);
    }

    [Fact]
    public void HostilesComeOneAfterAnother()
    {
        Load(1);
        var first = Assert.Single(Hostiles).transform;
        Assert.Contains(first.position.y, first.GetComponent<HostileMovement>().pivotPosition);
        first.position = new(-11.9f, 0, 0);
        Run("1 V");
        Assert.Equal(3, Hostiles.Length);
        Run("10");
        Assert.Equal(2, Hostiles.Length);
    }

    [Fact]
    public void TouchingAHostileEndsTheRun()
    {
        Load(1);
        Hostiles[0].transform.position = Vole.transform.position;
        // Game Over shows, and the audio manager's first source is now off and its second on.
        Assert.Contains("Game Over(0,0), Audio Manager(0,0) off on", Run("10"));
        Assert.Equal((false, 0f, RigidbodyType2D.Static), (GameRun.running, GameRun.runSpeed, Vole.bodyType));
    }

    [Fact]
    public void RRestartsTheRun()
    {
        Load(1, "30", "1 R", "1");
        Assert.True(GameRun.score < 1);
    }
}

// In the Unity player's place: builds the scenes, feeds keys and clicks, runs frames, prints the scene.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Console.WriteLine(Load(0));
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
    }

    /// <summary>
    /// Rebuilds the scene and runs one frame so scripts get Start, then runs each line and returns
    /// only the last printout, or the loaded scene if there are no lines.
    /// </summary>
    public static string Load(int scene, params string[] lines)
    {
        // Set before loading so that later LoadScene calls also build through Build.
        SceneManager.build = Build;
        SceneManager.LoadScene(scene);
        PlayerLoop.Frame();
        return lines.Aggregate(Run("0"), (shown, line) => Run(line));
    }

    public static string Run(string line)
    {
        // A line is "click Name" or a frame count followed by keys held in every one of those
        // frames, so GetKeyDown fires only in the first of them; "0" just prints.
        var words = line.Split(' ');
        // A click calls the MenuUI method named after the button, and only while that button is
        // active; BackToTitle's button is the object named Back.
        if (words[0] != "click") for (int i = int.Parse(words[0]); i > 0; i--) PlayerLoop.Frame(words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
        else if (GameObject.Find(words[1] == "BackToTitle" ? "Back" : words[1])) typeof(MenuUI).GetMethod(words[1]).Invoke(GameObject.Find("Menu").GetComponent<MenuUI>(), null);
        return $"scene {(GameObject.Find("Canvas") ? 0 : 1)}: " + string.Join(", ", GameObject.scene.Where(g => g.activeInHierarchy).Select(Show));
    }

    static string Show(GameObject g)
    {
        var (t, text) = (g.transform, g.GetComponent<Text>());
        var s = $"{g.name}({t.position.x:0.##},{t.position.y:0.##})" + (t.angle != 0 ? $" turned {t.angle:0.#}" : "") + (text ? $" \"{text.text}\"" : "");
        // Each AudioSource prints on or off plus the clip it last played, so "off on" is a
        // disabled source followed by an enabled one.
        foreach (var audio in g.GetComponents<AudioSource>()) s += (audio.enabled ? " on" : " off") + (audio.played ? " " + audio.played.name : "");
        return s;
    }

    static void Build(int scene)
    {
        if (scene == 0)
        {
            var canvas = Make("Canvas", 0, 0);
            Make("Backdrop", 0, 0, canvas);
            var title = Make("Title", 0, 0, canvas);
            var help = Make("Help Panel", 0, 0, canvas, "activeSelf", false);
            foreach (var name in new[] { "Play", "Help", "Quit" }) Make(name, 0, 0, title);
            Make("Back", 0, 0, help);
            // Meteor is made while Menu's arguments are evaluated, so it comes before Menu in the
            // scene and fills MenuAnimator's meteor field.
            Make("Menu", 0, 0, new MenuUI(), new MenuAnimator(), "meteor", Make("Meteor", 4, 2));
            return;
        }
        var prefabs = new[]
        {
            Make("Runner", 0, 0, "layer", 7, new BoxCollider2D { isTrigger = true }, new HostileMovement { pivotPosition = [-2.5f] }, "flySpeed", 2f),
            Make("Flier", 0, 0, "layer", 7, new BoxCollider2D { size = new(1, 0.6f), isTrigger = true }, new HostileMovement { pivotPosition = [-1.9f, -0.8f] }, "flySpeed", 4f)
        };
        // Drops the prefabs just made from the scene so they never run or show; they survive only
        // as templates in the array.
        GameObject.scene.Clear();
        // At y -2.4 the vole sits on Ground: the ground's top is -4 + 2/2 = -3, plus half the
        // vole's 1.2 height.
        var vole = Make("Vole", -6, -2.4f, new Rigidbody2D { gravityScale = 5 }, new BoxCollider2D { size = new(1.6f, 1.2f) }, new AudioSource(), new Movement(),
            "groundMask", new LayerMask(1 << 6), "hostileMask", new LayerMask(1 << 7), "jumpSounds", Enumerable.Range(1, 4).Select(i => new AudioClip { name = "jump" + i }).ToArray());
        Make("Ground", 0, -4, "layer", 6, new BoxCollider2D { size = new(40, 2) }, new EarthLoop(), "speedMultiplier", 1f);
        Make("Score", 0, 4, new Text { text = "Score: 000000" }, new Scoreboard());
        var panel = Make("Game Over", 0, 0, "activeSelf", false);
        var audioManager = Make("Audio Manager", 0, 0, new AudioSource(), new AudioSource { enabled = false });
        Make("Script Manager", 0, 0, new GameRun(), "gameOverPanel", panel, "audioManager", audioManager, "vole", vole, new HostileSpawner(), "hostilePrefabs", prefabs);
    }

    /// <summary>
    /// A GameObject part sets the parent, and a Component is attached and becomes the target. A
    /// string names a field of the target (the object itself before any component), which is set to
    /// the next part; that part is skipped even if it is a GameObject.
    /// </summary>
    static GameObject Make(string name, float x, float y, params object[] parts)
    {
        var made = new GameObject(name);
        made.transform.position = new(x, y, 0);
        object last = made;
        for (int i = 0; i < parts.Length; i++)
            if (parts[i] is GameObject parent) made.transform.parent = parent.transform;
            else if (parts[i] is Component component)
            {
                component.gameObject = made;
                made.components.Add(component);
                last = component;
            }
            else last.GetType().GetField((string)parts[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(last, parts[++i]);
        return made;
    }
}

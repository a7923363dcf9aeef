// The start: loads the scene "Gameplay" and plays it from typed keys, as the engine would.
// Each line of standard input is KEYS [FRAMES]: KEYS is -, A, D or AD, held for FRAMES frames of
// 1/60 s (1 if left out). After each line it prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Register must come first, because LoadScene runs Build, which reads the prefabs that
        // Register made.
        GameplayScene.Register();
        Engine.LoadScene("Gameplay");
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank and all-space lines are skipped silently, with no status printed.
            if (words.Length == 0) continue;
            KeyCode[] keys;
            int frames = 1;
            // frames stays 1 when there is no second word. For example, "ad 30" holds A and D for
            // 30 frames, half a second, while "d 0", "d x" and "a 2 3" print the error.
            if (words.Length > 2 || !TryKeys(words[0], out keys) || (words.Length == 2 && (!int.TryParse(words[1], out frames) || frames < 1)))
            {
                Console.WriteLine("error: cannot read \"" + line + "\"; type KEYS [FRAMES], KEYS being -, A, D or AD");
                continue;
            }
            Engine.Step(frames, keys);
            Console.WriteLine(Status());
        }
    }

    private static bool TryKeys(string word, out KeyCode[] keys)
    {
        // The keys are case-insensitive, "DA" equals "AD", and "-" steps with no key held.
        switch (word.ToUpperInvariant())
        {
            case "-": keys = new KeyCode[0]; return true;
            case "A": keys = new[] { KeyCode.A }; return true;
            case "D": keys = new[] { KeyCode.D }; return true;
            case "AD": case "DA": keys = new[] { KeyCode.A, KeyCode.D }; return true;
            default: keys = null; return false;
        }
    }

    /// <summary>What the screen shows, a few lines.</summary>
    public static string Status()
    {
        Player player = Player.Instance;
        Vector3 forward = player.sword.forward;
        // The heading is the sword's direction in degrees clockwise from +z, moved into 0 to 360.
        // Forward (1,0,0) gives 90 and (-1,0,0) gives atan2 -90, then (-90+360)%360 = 270.
        float heading = (Mathf.Atan2(forward.x, forward.z) * 180 / Mathf.PI + 360) % 360;
        string hearts = string.Concat(GameplayScene.Hud.healthList.Select(heart => heart.sprite != null && heart.sprite.name == "heart" ? "#" : "."));
        // Only one text is shown, in order of priority: the end screen, then game over, then the
        // dialogue.
        string text = GameplayScene.EndScreen.activeInHierarchy ? GameplayScene.EndText.text
            : GameplayScene.GameOverText.gameObject.activeInHierarchy ? GameplayScene.GameOverText.text
            : GameplayScene.Dialogue.gameObject.activeInHierarchy ? GameplayScene.Dialogue.text : "";
        // Passing true to GetComponentsInChildren includes inactive enemies, so hidden ones are
        // listed with their life.
        string enemies = string.Join("; ", GameplayScene.EnemyRoots.SelectMany(root => root.GetComponentsInChildren<BaseEnemy>(true))
            .Select(e => e.name + (e.gameObject.activeInHierarchy ? " shown " : " hidden ") + e.transform.position + " life " + e.CurrentLife));
        string scenery = string.Join(", ", GameplayScene.Scenery.Select(element => element.name + " " + element.type));
        return string.Format(
            "time {0:F2} s, timeScale {1}\n" +
            "player {2} heading {3:F0}, sword size {4:F2} of {5:F2}, life {6} hearts [{7}]\n" +
            "text \"{8}\"\n" +
            "screens: start {9}, game over {10}, end {11}; camera zoom {12:F2}, fade {13}\n" +
            "enemies: {14}\n" +
            "scenery: {15}; door {16}, bridge {17}, totem wind zone {18}",
            UnityEngine.Time.time, UnityEngine.Time.timeScale, player.transform.position, heading, player.swordModel.size, player.swordMaxSize,
            player.life, hearts, text.Replace("\n", " / "),
            Shown(GameplayScene.StartScreen), Shown(GameplayScene.GameOverScreen), Shown(GameplayScene.EndScreen),
            UnityEngine.Camera.main.orthographicSize, FadeManager.Instance.fade.isClosed ? "closed" : "open",
            enemies, scenery, Shown(GameplayScene.Door), Shown(GameplayScene.Bridge), Shown(GameplayScene.WindZone));
    }

    private static string Shown(GameObject go) { return go.activeInHierarchy ? "shown" : "hidden"; }
}

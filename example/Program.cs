// The start: builds the level, then plays a frame for each typed line of held keys ("-" for none,
// "xN" to hold them N frames) or presses a button ("click NAME"), and prints the state after each.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

Level level = new Level();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 2 && words[0] == "click")
    {
        // As a UI button would: the public method of that name on the script that has it.
        MonoBehaviour button = new MonoBehaviour[] { level.menu, level.esc }
            .FirstOrDefault(b => b.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
        if (button == null)
        {
            Console.WriteLine($"no button {words[1]}");
            continue;
        }
        button.GetType().GetMethod(words[1]).Invoke(button, null);
    }
    else
    {
        int frames = 1;
        if (words.Length > 1 && words[^1].StartsWith('x') && int.TryParse(words[^1][1..], out frames))
            words = words[..^1];
        if (words.Length == 0 || frames < 1 || !words.All(w => w == "-" || Enum.IsDefined(typeof(KeyCode), w)))
        {
            Console.WriteLine($"can't read: {line}");
            continue;
        }
        KeyCode[] keys = words.Where(w => w != "-").Select(Enum.Parse<KeyCode>).ToArray();
        for (int i = 0; i < frames; i++)
            Engine.Frame(keys);
    }
    Scene scene = SceneManager.GetActiveScene();
    Console.WriteLine($"frame {Time.frameCount} | scene {scene.name ?? (scene.buildIndex < 0 ? "-" : scene.buildIndex.ToString())}"
        + $" | time {Time.timeScale} | esc menu {Shown(level.escMenu)} | difficulty {level.difficulty.difficulty}"
        + $" | bar {Shown(level.bar)} border {Shown(level.border)} value {level.slider.value:0.00} | isPast {level.timeSwitch.isPast} mask {Shown(level.maskIn)} at {(Vector2)level.maskIn.transform.position} sound {level.sound.isPlaying}"
        + $" | player {(Vector2)level.player.transform.position} v {level.body.velocity} facing {(level.player.transform.localScale.x > 0 ? "right" : "left")}"
        + $" | items {string.Join(",", level.inventory.itemNames.Select(n => n ?? "-"))} | W {On(level.lookW)} | B {On(level.lookB)}");
}
if (Application.hasQuit)
    Console.WriteLine("the game quit");

static string Shown(GameObject go) => go.activeSelf ? "shown" : "hidden";

static string On(Animator look) => string.Join(",", new[] { "isWalk", "isJump", "isPickUp", "isFall" }.Where(look.GetBool).DefaultIfEmpty("-"));

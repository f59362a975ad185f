/*
 * Drives the game from text lines. Start loads scene 0 and records how many sounds have already
 * played. Run turns each line into a button click or a run of frames with keys held. Status builds
 * one line describing the scene. Status relies on _heard, so Start must run before the first
 * Status. Lines beginning with # are skipped and print nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part with the stand-in. It loads scene 0 and runs frames from key
/// lines on standard input, `[N] key, key, ...` holding the keys for N frames, or `click NAME`,
/// and prints after each line what the screen would show.
/// </summary>
public static class Program
{
    /// <summary>
    /// Count of AudioSource.played entries already reported; Start and each Status set it to the
    /// current count.
    /// </summary>
    static int _heard;

    public static void Main()
    {
        Start();
        string line;
        // The loop ends at the end of input or once Application.isPlaying turns false.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            if (!line.TrimStart().StartsWith("#"))
            {
                Run(line);
                Console.WriteLine(Status());
            }
        }
    }

    public static void Start()
    {
        Scene0.Register();
        Engine.LoadScene(0);
        _heard = AudioSource.played.Count;
    }

    /// <summary>Runs one key line.</summary>
    public static void Run(string line)
    {
        line = line.Trim();
        if (line.StartsWith("click "))
        {
            // The first Button whose name equals the text after "click " is invoked. An unknown
            // name invokes nothing, but one frame still steps.
            UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == line.Substring(6).Trim())?.onClick.Invoke();
            Engine.Step();
            return;
        }
        // Example: "3 Space, A" gives 3 frames with Space and A held; "Space" alone gives 1 frame.
        // Quotes and empty entries are dropped.
        Match match = Regex.Match(line, @"^(\d*)\s*(.*)$");
        int frames = match.Groups[1].Length > 0 ? int.Parse(match.Groups[1].Value) : 1;
        Input.SetKeys(match.Groups[2].Value.Split(',').Select(k => k.Trim().Trim('"')).Where(k => k.Length > 0));
        for (int i = 0; i < frames && Application.isPlaying; i++)
        {
            Engine.Step();
        }
        // Clearing the keys means a following click line steps its frame with nothing held.
        Input.SetKeys(new string[0]);
    }

    /// <summary>What the screen would show, and the sounds heard since the last status.</summary>
    public static string Status()
    {
        var status = new List<string>();
        status.Add("t " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
        status.Add("menus " + Names(UnityEngine.Object.FindObjectsOfType<AbstractMenu>().Where(m => m.IsVisible).Select(m =>
            m is DialogMenu dialog ? m.name + " \"" + dialog.LabelText.text + "\"" : m.name)));
        foreach (PlayerCharacter player in UnityEngine.Object.FindObjectsOfType<PlayerCharacter>())
        {
            // Running takes precedence over Walking.
            string gait = player.m_animator.GetBool("Running") ? "running" : player.m_animator.GetBool("Walking") ? "walking" : "still";
            string items = string.Join(", ", player.m_playerUI.items.Select(i => i.sprite == null ? "-" : i.sprite.name));
            status.Add($"{player.name} {(Vector2)player.transform.position} hp {player.m_currentHealth} {gait}{(player.isShielded ? " shielded" : "")} [{items}]");
        }
        status.Add("enemies " + Names(UnityEngine.Object.FindObjectsOfType<BaseEnemy>().Where(e => !e.Dead).Select(e => e.name.Replace("(Clone)", "") + " " + (Vector2)e.transform.position)));
        if (BossBar.Instance != null)
        {
            status.Add("boss " + BossBar.Instance.FillRatio.ToString("0.00", CultureInfo.InvariantCulture));
        }
        status.Add("on " + Names(UnityEngine.Object.FindObjectsOfType<TogglableObject>().Where(t => t.IsOn).Select(t => t.name)));
        Material motion = UnityEngine.Object.FindObjectOfType<ExampleWheelController>().motionVectorRenderer.material;
        // The third format section prints a value that rounds to zero, such as -0.001, as 0.00
        // rather than -0.00.
        status.Add("wheel " + motion.GetFloat(Shader.PropertyToID("_MotionAmount")).ToString("0.00;-0.00;0.00", CultureInfo.InvariantCulture));
        status.Add("heard " + Names(AudioSource.played.Skip(_heard)));
        _heard = AudioSource.played.Count;
        return string.Join(" | ", status);
    }

    /// <summary>Names with their counts, in the order first seen.</summary>
    static string Names(IEnumerable<string> names)
    {
        // GroupBy keeps first-seen order: ["a","b","a"] gives "a x2, b", and an empty sequence
        // gives "-".
        var groups = names.GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key).ToList();
        return groups.Count == 0 ? "-" : string.Join(", ", groups);
    }
}

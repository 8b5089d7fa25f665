/*
 * The host's part: registers the scenes, runs frames at 60 a second and passes on a player's
 * typed commands; show prints what a player sees.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame lasts a sixtieth of a second, about 0.0167 s; Wait divides by it, so "wait 1" runs
    /// 60 frames.
    /// </summary>
    const float frameTime = 1.0f / 60.0f;

    /// <summary>
    /// Printed by Run for any unknown command word and by Program once at start.
    /// </summary>
    public const string commands = "tap NAME [X Y] | type NAME TEXT | key NAME | swipe X1 X2 | wait SECONDS | show";

    /// <summary>
    /// Loads the scene, then runs its first frame.
    /// </summary>
    public static void Start(string scene)
    {
        // Scenes are registered before the load so that the name given can be found among them.
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        // A zero-length frame comes first, then one full frame, so the loaded scene has been
        // stepped once with real time passed before the first command.
        Engine.Frame(0.0f);
        Engine.Frame(frameTime);
    }

    /// <summary>
    /// Active, with its own image (if any) on, and not inside a closed submenu, which its
    /// animation keeps off the screen.
    /// </summary>
    static bool Visible(GameObject g)
    {
        // Only the ancestors are checked, not g itself: a SubMenus object is not hidden by its own
        // animator, only its children are.
        for (Transform t = g.transform.parent; t != null; t = t.parent)
        {
            Animator animator = t.GetComponent<SubMenus>() != null ? t.GetComponent<Animator>() : null;
            // A SubMenus ancestor whose Animator has no "Up" bool counts as closed, the same as
            // "Up" being false.
            if (animator != null && !(animator.bools.TryGetValue("Up", out bool up) && up)) return false;
        }
        Image image = g.GetComponent<Image>();
        // An object with no Image counts as visible whenever it is active in the hierarchy.
        return g.activeInHierarchy && (image == null || image.enabled);
    }

    static GameObject Find(string name)
    {
        // Returns the first match in Engine.objects order, or null; requiring a Selectable skips
        // labels and panels that share the name.
        return Engine.objects.Find(g => g.name == name && Visible(g) && g.GetComponent<Selectable>() != null);
    }

    public static void Run(string line)
    {
        // With a limit of three, the rest stays whole: "type BetField 10 coins" gives "type",
        // "BetField", "10 coins", and "tap Poster0 120 40" gives "tap", "Poster0", "120 40".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Looked up for every command with a second word, including swipe and wait, where it is
        // not used.
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        switch (words[0])
        {
            case "tap":
                Selectable selectable = target != null ? target.GetComponent<Selectable>() : null;
                if (selectable == null || !selectable.interactable)
                {
                    Console.WriteLine("Nothing to tap: " + words[1]);
                    break;
                }
                // The optional "X Y" after the name is split on single spaces into two numbers.
                string[] point = words.Length > 2 ? words[2].Split(' ') : null;
                ICanvasRaycastFilter filter = target.GetComponent<ICanvasRaycastFilter>();
                Action press = null;
                // The point goes to the target's raycast filter with no camera; when the filter
                // rejects it, press stays null and a frame still runs with nothing pressed.
                if (point != null && filter != null && !filter.IsRaycastLocationValid(new Vector2(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture)), null))
                {
                    Console.WriteLine("The tap goes through " + words[1]);
                }
                else if (selectable is Button button)
                {
                    press = button.onClick;
                }
                else if (selectable is Toggle toggle)
                {
                    // Flips the toggle and reports its new state, as a real click on a toggle
                    // would.
                    press = () => { toggle.isOn = !toggle.isOn; toggle.onValueChanged(toggle.isOn); };
                }
                // The press is handed to the frame, and the frame runs even when press is null.
                Engine.Frame(frameTime, press);
                break;
            case "type":
                InputField field = target != null ? target.GetComponent<InputField>() : null;
                if (field == null)
                {
                    Console.WriteLine("No field: " + words[1]);
                    break;
                }
                // With no text given, the field is cleared: "type BetField" leaves it empty.
                field.text = words.Length > 2 ? words[2] : string.Empty;
                // onEndEdit runs inside the next frame with the field's text, as when a player
                // finishes editing.
                Engine.Frame(frameTime, () => field.onEndEdit(field.text));
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
                Engine.Frame(frameTime);
                break;
            case "swipe":
                // X1 and X2 are screen x positions; the swipe runs at mid height.
                Swipe(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("Commands: " + commands);
                break;
        }
    }

    static void Wait(float seconds)
    {
        // Frame count is seconds / frameTime rounded: "wait 0.5" runs 30 frames, "wait 0.01" runs
        // 1; it stops early once the game quits.
        for (int i = 0; i < Math.Round(seconds / frameTime) && !Application.quitting; i++) Engine.Frame(frameTime);
    }

    /// <summary>
    /// One finger across the middle of the screen, over ten frames, then lifted.
    /// </summary>
    static void Swipe(float from, float to)
    {
        float y = Screen.height / 2.0f;
        Input.SetTouch(from, y, TouchPhase.Began);
        Engine.Frame(frameTime);
        // Ten moves with from 100 and to 600 land at 150, 200, …, 600, so twelve frames run in
        // all: began, ten moved, ended.
        for (int i = 1; i <= 10; i++)
        {
            Input.SetTouch(from + (to - from) * i / 10.0f, y, TouchPhase.Moved);
            Engine.Frame(frameTime);
        }
        Input.SetTouch(to, y, TouchPhase.Ended);
        Engine.Frame(frameTime);
    }

    static IEnumerable<T> Active<T>()
    {
        // Components of type T on visible objects in Engine.objects order; visible objects without
        // a T are dropped.
        return Engine.objects.Where(Visible).Select(g => g.GetComponent<T>()).Where(c => c != null);
    }

    public static string Show()
    {
        List<string> lines = new List<string> { "scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name };
        // Empty texts are left out, and line breaks become spaces so each text stays on the one
        // output line.
        lines.Add("texts: " + string.Join(" | ", Active<Text>().Where(t => t.text != string.Empty).Select(t => t.name + ": " + t.text.Replace("\n", " "))));
        // A toggle shows [x] or [ ], a field shows =text, and a control that is not interactable
        // ends in " (off)", e.g. "BuyTab (off)".
        lines.Add("controls: " + string.Join(", ", Active<Selectable>().Select(s => s.name + (s is Toggle t ? (t.isOn ? " [x]" : " [ ]") : "") + (s is InputField f ? "=" + f.text : "") + (s.interactable ? "" : " (off)"))));
        // Popups are picked by name ending and activeInHierarchy alone, not by Visible, so a
        // disabled image does not hide them.
        lines.Add("popups: " + string.Join(", ", Engine.objects.Where(g => g.activeInHierarchy && g.name.EndsWith("Popup")).Select(g => g.name)));
        foreach (SoundButton sound in Active<SoundButton>()) lines.Add("sound button: " + sound.GetComponent<Image>().sprite?.name);
        foreach (SceneFader fader in Active<SceneFader>()) lines.Add("fade: " + fader.fadeImage.color.a.ToString("0.00"));
        // The card reads as locked when any visible LevelSelector has an active unlock panel that
        // is a direct child of that card.
        foreach (LevelCard card in Active<LevelCard>()) lines.Add("card " + card.levelName + ": x " + card.transform.position.x.ToString("0.00") + ", scale " + card.transform.localScale.x.ToString("0.00") + (Active<LevelSelector>().Any(s => s.unlockPanels.Any(p => p.activeSelf && p.transform.parent == card.transform)) ? ", locked" : ""));
        foreach (GameController game in Active<GameController>())
        {
            for (int row = 0; row < 3; row++)
            {
                // Rows sit at y 150, 0 and -150; each column shows the icon whose local y is
                // closest to the row's y.
                float y = 150.0f - row * 150.0f;
                lines.Add("reels: " + string.Join(" ", game.slots.Select(s => s.iconsRects.OrderBy(r => Math.Abs(r.localPosition.y - y)).First().name)));
            }
            // A line counts as lit while its line renderer is enabled.
            lines.Add("lit lines: " + string.Join(" ", game.lines.Where(l => l.lineRenderer.enabled).Select(l => l.name)));
            // The auto roll panel reads "in" only when its anchored y is exactly 0; the slot scene
            // starts it at 150, which reads "out".
            lines.Add("crystal bar: " + game.crystalBar.fillAmount.ToString("0.000") + ", auto roll panel: " + (game.autoRollPanel.anchoredPosition.y == 0.0f ? "in" : "out"));
            // The three win effects and the crystal reward are listed when they are active on
            // their own.
            lines.Add("effects: " + string.Join(", ", game.winEffects.Append(game.crystalRewardEffect).Where(e => e.activeSelf).Select(e => e.name)));
        }
        if (GL.drawnVertices.Count > 0)
        {
            // Traced: 12 vertices give 6 segments and 12 / 6 + 1 = 3 heights, read from vertices
            // 0, 1 and 3.
            int points = GL.drawnVertices.Count / 6 + 1;
            lines.Add("graph: " + GL.drawnVertices.Count / 2 + " segments; heights " + string.Join(" ", Enumerable.Range(0, points).Select(i => Math.Round(GL.drawnVertices[Math.Max(0, 2 * i - 1)].y))));
        }
        // The trailing newline lets Run print with Console.Write and still end the line.
        return string.Join("\n", lines) + "\n";
    }
}

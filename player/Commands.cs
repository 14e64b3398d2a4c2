using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

//! The player's commands, standing in for the touch screen and the keyboard; "show" prints what the screen shows.
public class Commands
{
    readonly TextWriter m_out;
    readonly bool m_wallClock;

    //! wallClock: frames that take time (wait, a held key or button) are paced to the wall clock, as on a device; tests run them at full speed.
    public Commands(TextWriter output, bool wallClock = false) { m_out = output; m_wallClock = wallClock; }

    //! Runs one command line; false when the player should stop.
    public bool run(string line)
    {
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait": frames(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "click":
                arg = string.Join(" ", words.Skip(1));
                GameObject target = find(arg);
                if (target == null || !UICamera.Click(target)) m_out.WriteLine("nothing to click: " + arg);
                EngineLoop.step();
                break;
            case "press":
                GameObject button = find(words.Length > 1 ? words[1] : "");
                if (button == null) { m_out.WriteLine("nothing to press: " + arg); break; }
                UICamera.Notify(button, "OnPress", true);
                frames(words.Length > 2 ? float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture) : EngineLoop.FRAME_DELTA);
                UICamera.Notify(button, "OnPress", false);
                EngineLoop.step();
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                Input.PressKey(key);
                frames(words.Length > 2 ? float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture) : EngineLoop.FRAME_DELTA);
                Input.ReleaseKey(key);
                EngineLoop.step();
                break;
            case "swipe": swipe((YRSwipeDirection)Enum.Parse(typeof(YRSwipeDirection), arg, true)); break;
            case "push":
                var payload = new Dictionary<string, object>();
                for (int i = 2; i < Math.Min(words.Length, 5); i++) payload[i == 2 ? "action" : "param_" + (i - 2)] = words[i];
                SwrveComponent.Instance.SDK.DeliverPush(payload, arg == "opened");
                EngineLoop.step();
                break;
            case "button": SwrveComponent.Instance.SDK.DeliverCustomButtonAction(arg); EngineLoop.step(); break;
            case "show": show(); break;
            case "quit": return false;
            default: m_out.WriteLine("commands: wait SECONDS | click OBJECT | press OBJECT [SECONDS] | key KEYCODE [SECONDS] | swipe DIRECTION | push opened|received ACTION [PARAM_1 [PARAM_2]] | button ACTION | show | quit"); break;
        }
        return true;
    }

    //! Runs frames for that game time; on the wall clock each frame of 1/30 s waits for its time to come.
    void frames(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 1; i <= Math.Round(seconds / EngineLoop.FRAME_DELTA); i++)
        {
            EngineLoop.step();
            TimeSpan early = TimeSpan.FromSeconds(i * EngineLoop.FRAME_DELTA) - clock.Elapsed;
            if (m_wallClock && early > TimeSpan.Zero) Thread.Sleep(early);
        }
    }

    //! An active object by name or by the end of its path ("Home/Play"), else what answers a click under a shown label of that text ("Pride Pro").
    public static GameObject find(string path)
    {
        var objects = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList();
        return objects.FirstOrDefault(go => ("/" + pathOf(go.transform)).EndsWith("/" + path))
            ?? objects.Where(go => text(go.transform) == path).Select(go => touchable(go.transform)).FirstOrDefault(go => go != null);
    }

    static GameObject touchable(Transform t) { return t == null ? null : clickable(t) ? t.gameObject : touchable(t.parent); }

    static string pathOf(Transform t) { return t.parent == null ? t.name : pathOf(t.parent) + "/" + t.name; }

    //! A finger put down in the screen's middle, moved a third of the screen in the direction, and lifted.
    public static void swipe(YRSwipeDirection direction)
    {
        int i = (int)direction - 1;
        Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2);
        Vector2 to = from + (i < 0 ? Vector2.zero : new Vector2(Mathf.Sin(i * 45f * Mathf.Deg2Rad), Mathf.Cos(i * 45f * Mathf.Deg2Rad)) * Screen.height / 3);
        Input.SetTouches(new Touch { fingerId = 1, position = from, phase = TouchPhase.Began });
        EngineLoop.step();
        Input.SetTouches(new Touch { fingerId = 1, position = to, deltaPosition = to - from, phase = TouchPhase.Ended });
        EngineLoop.step();
        Input.SetTouches();
        EngineLoop.step();
    }

    //! Each active screen (an object holding a UIScreen, outside any other, or the tutorial's message) with what it shows:
    //! labels with text and icons (shown sprites and marker objects), a line for each widget in it; then its buttons (objects answering a click).
    void show()
    {
        var screens = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c is UIScreen && c.GetComponent<UIScreenFadeOut>() == null || c is TutorialGUIManager && c.GetComponentInChildren<UILabel>() != null).ToList();
        foreach (Component screen in screens.Where(s => !screens.Any(o => o.transform != s.transform && s.transform.IsChildOf(o.transform))))
        {
            m_out.WriteLine("[" + screen.name + "]");
            var shown = screen.GetComponentsInChildren<Transform>().Where(t => t != screen.transform && (text(t) != null || isIcon(t)));
            foreach (var widget in shown.GroupBy(t => widgetOf(t, screen.transform)))
            {
                var texts = widget.Where(t => text(t) != null).Select(t => t.name + ": " + text(t));
                string icons = widget.Any(isIcon) ? "{" + string.Join(" ", widget.Where(isIcon).Select(t => t.name)) + "}" : null;
                if (widget.Key == screen.transform)
                    foreach (string line in texts.Append(icons).Where(l => l != null)) m_out.WriteLine("  " + line);
                else
                    m_out.WriteLine("  " + widget.Key.name + (texts.Any() ? ": " + string.Join(" | ", texts) : "") + (icons != null ? " " + icons : ""));
            }
            var buttons = screen.GetComponentsInChildren<Transform>().Where(clickable).ToList();
            foreach (Transform button in buttons)
                m_out.WriteLine("  (" + (buttons.Count(b => b.name == button.name) > 1 ? button.parent.name + "/" : "") + button.name + ")");
        }
    }

    static string text(Transform t)
    {
        UILabel label = t.GetComponent<UILabel>();
        return label != null && !string.IsNullOrEmpty(label.text) ? label.text : null;
    }

    //! The widget of the screen that holds an object: its nearest parent with a component of the game's own, other than a screen or a button
    static Transform widgetOf(Transform t, Transform screen)
    {
        for (t = t.parent; t != screen && !t.GetComponents<MonoBehaviour>().Any(c => c.GetType().Assembly.GetName().Name == "Journey" && !(c is UIScreen) && !(c is SimpleButton)); t = t.parent) ;
        return t;
    }

    static bool isIcon(Transform t)
    {
        UISprite sprite = t.GetComponent<UISprite>();
        return sprite != null ? sprite.enabled && !t.name.Contains("Background") && !clickable(t) && !clickable(t.parent)
            : t.childCount == 0 && t.GetComponents<Component>().Length == 1;
    }

    static bool clickable(Transform t) { return t.GetComponents<MonoBehaviour>().Any(c => answers(c.GetType(), "OnClick")); }

    static bool answers(Type type, string message)
    {
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            if (t.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) != null) return true;
        return false;
    }
}

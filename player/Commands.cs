using System;
using System.IO;
using System.Linq;
using UnityEngine;

//! The player's commands, standing in for the touch screen and the keyboard; "show" prints what the screen shows.
public class Commands
{
    readonly TextWriter m_out;

    public Commands(TextWriter output) { m_out = output; }

    //! Runs one command line; false when the player should stop.
    public bool run(string line)
    {
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait": EngineLoop.run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "click":
                GameObject target = find(arg);
                if (target == null || !UICamera.Click(target)) m_out.WriteLine("nothing to click: " + arg);
                EngineLoop.step();
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                Input.PressKey(key);
                EngineLoop.run(words.Length > 2 ? float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture) : EngineLoop.FRAME_DELTA);
                Input.ReleaseKey(key);
                EngineLoop.step();
                break;
            case "swipe": swipe((YRSwipeDirection)Enum.Parse(typeof(YRSwipeDirection), arg, true)); break;
            case "show": show(); break;
            case "quit": return false;
            default: m_out.WriteLine("commands: wait SECONDS | click OBJECT | key KEYCODE [SECONDS] | swipe DIRECTION | show | quit"); break;
        }
        return !Application.isQuitting;
    }

    //! An active object by name or by the end of its path ("Home/Play").
    public static GameObject find(string path)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
            .FirstOrDefault(go => ("/" + pathOf(go.transform)).EndsWith("/" + path));
    }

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

    //! Each active screen (an object holding a UIScreen) with its shown labels and buttons (SimpleButtons).
    void show()
    {
        foreach (Component screen in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => isA(c, "UIScreen")))
        {
            m_out.WriteLine("[" + screen.name + "]");
            foreach (UILabel label in screen.GetComponentsInChildren<UILabel>())
                if (!string.IsNullOrEmpty(label.text)) m_out.WriteLine("  " + label.name + ": " + label.text);
            foreach (Component button in screen.GetComponentsInChildren<MonoBehaviour>().Where(c => isA(c, "SimpleButton")))
                m_out.WriteLine("  (" + button.name + ")");
        }
    }

    static bool isA(Component c, string typeName)
    {
        for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == typeName) return true;
        return false;
    }
}

// The host, in the place of the Unity player: it loads the scene, runs frames of 1/60 s and takes one
// command a line, as the player's touches and the phone would give them, then prints a status line.
// The commands are listed in README.md.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public static void Main()
    {
        Console.WriteLine(Load());
        for (string line; (line = Console.ReadLine()) != null; )
            if (line.Trim() != "") Console.WriteLine(Run(line));
    }

    public static string Load()
    {
        SceneManager.LoadScene(Scene.Build);
        PlayerLoop.Frame(1 / 60f);
        return Status();
    }

    // Each command but wait runs inside a frame, as a touch does: the frame ends before the status line.
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string note = "";
        float number = 0;
        if ((words[0] == "wait" || words[0] == "drag") && (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)))
            return Commands;
        switch (words[0])
        {
            case "wait":
                for (int i = (int)Math.Round(number * 60); i > 0; i--) PlayerLoop.Frame(1 / 60f);
                break;
            case "drag":
                // 720 px across the screen; 96 px turn the rings one slot.
                FingerGestures.RaiseFingerDragMove(0, new Vector2(Screen.width / 2f, Screen.height / 2f), new Vector2(number, 0));
                break;
            case "bounce":
                note = Bounce();
                break;
            case "call":
                note = Call(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "pause":
                foreach (GameObject g in Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.gameObject).Distinct().ToList())
                    g.SendMessage("OnApplicationPause", true);
                break;
            case "show":
                GameObject shown = GameObject.Find(words[1]);
                note = shown == null ? "no active object " + words[1] : Show(shown.transform, "");
                break;
            default:
                return Commands;
        }
        if (words[0] != "wait") PlayerLoop.Frame(1 / 60f);
        return (note == "" ? "" : note.TrimEnd() + "\n") + Status();
    }

    const string Commands = "commands: wait S, drag DX, bounce, call OBJECT METHOD [ARG], pause, show OBJECT";

    // The physics stand-in: the ball lands on what stands under it, falling through empty slots.
    static string Bounce()
    {
        Character ball = Object.FindObjectOfType<Character>();
        if (ball == null || ball.rb.isKinematic) return "no ball in flight";
        foreach (Transform ring in M_Game.I.gameCircleCont)
        {
            Transform slot = ring.GetChild(0).GetChild(SlotUnderBall(ring));
            if (slot.childCount > 0)
            {
                GameObject hit = slot.GetChild(0).gameObject;
                ball.gameObject.SendMessage("OnCollisionEnter", new Collision(hit));
                return "landed on " + hit.name;
            }
        }
        return "fell through";
    }

    // A button or a touch trigger of the scene: a public method of a component on the named object.
    static string Call(string objectName, string methodName, string arg)
    {
        if (objectName == "M_Heyzap" && methodName == "RemoveAdsPurchased") return "store: not paid";
        GameObject target = GameObject.Find(objectName);
        if (target == null) return "no active object " + objectName;
        foreach (MonoBehaviour c in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Skip(arg == null ? 0 : 1).All(p => p.IsOptional));
            if (method == null) continue;
            object[] args = method.GetParameters().Select((p, i) => i == 0 && arg != null ? Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
            try { method.Invoke(c, args); }
            catch (TargetInvocationException e) { return "error: " + e.InnerException; }
            return "";
        }
        return "no method " + methodName + " on " + objectName;
    }

    static string Show(Transform t, string indent)
    {
        Text text = t.GetComponent<Text>();
        string shown = indent + t.name + (t.gameObject.activeSelf ? " on" : " off") + (text != null ? " \"" + text.text + "\"" : "") + "\n";
        foreach (Transform child in t) shown += Show(child, indent + "  ");
        return shown;
    }

    // Angles of the rings add up; the ball falls at 180 degrees.
    public static int SlotUnderBall(Transform ring)
    {
        Transform slots = ring.GetChild(0);
        return Enumerable.Range(0, slots.childCount).OrderBy(j =>
        {
            float angle = ring.parent.localEulerAngles.z + ring.localEulerAngles.z + slots.GetChild(j).localEulerAngles.z;
            return Math.Abs(((angle - 180) % 360 + 540) % 360 - 180);
        }).First();
    }

    // W white, B box, D difficulty box, P white point, $ diamond, K black, . empty; [ ] under the ball.
    static string Slot(Transform slot)
    {
        if (slot.childCount == 0) return ".";
        GameObject o = slot.GetChild(0).gameObject;
        Box box = o.GetComponent<Box>();
        if (box == null) return o.GetComponent<WhiteBox>() != null ? "W" : "K";
        if (box.whitePointCont != null && box.whitePointCont != M_Game.I.whitePointContFake) return box.whitePointCont.tag == "Diamond" ? "$" : "P";
        return box.difficultyScore == 0 ? "B" : "D";
    }

    public static string Status()
    {
        Character ball = Object.FindObjectOfType<Character>();
        string texts = string.Join(" ", Object.FindObjectsOfType<Text>().Where(t => t.text != "").Select(t => t.name + "=\"" + t.text + "\""));
        string rings = string.Join(" ", M_Game.I.gameCircleCont.Cast<Transform>().Select(ring =>
        {
            int under = SlotUnderBall(ring);
            return string.Concat(ring.GetChild(0).Cast<Transform>().Select((slot, j) => j == under ? "[" + Slot(slot) + "]" : Slot(slot)));
        }));
        return string.Format(CultureInfo.InvariantCulture, "t={0:0.00} scene {1}/{2} ball {3} | {4} | rings {5}",
            Time.time, M_Menu.SelectedSN00, M_Menu.SelectedSN01, ball == null ? "-" : ball.name, texts, rings);
    }
}

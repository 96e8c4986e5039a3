// Does Unity's part: opens the start scene (the GameObject "Global" with its Global component), runs the
// frame loop in real time (30 frames a second, the rate the game is made for) and applies typed commands
// from standard input between frames, one a line:
//   click <ScreenClass> <Method> [<field>]   input <ScreenClass> <field> [<text>]   tap <GameObject>
//   doubletap <GameObject>   drag <GameObject> <dx> <dy> [<seconds>]   key <KeyCode>   message <GameObject> <Method> <text>
//   wait <seconds>   show   quit (end of input, or the game's Application.Quit, does the same)
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public static class Program
{
    const float Frame = 1f / 30f;
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static readonly BlockingCollection<string> commands = new BlockingCollection<string>();

    public static int Main(string[] args)
    {
        Prefabs.Build();
        new GameObject("Global").AddComponent<Global>();

        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                commands.Add(line);
            commands.Add("quit");
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double frameDue = 0, waitUntil = 0;
        while (true)
        {
            string command;
            while (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out command))
            {
                string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    return 0;
                if (words[0] == "wait")
                {
                    waitUntil = clock.Elapsed.TotalSeconds + double.Parse(words[1]);
                    continue;
                }
                try
                {
                    Apply(words, command);
                }
                catch (Exception e)
                {
                    Console.WriteLine("host: " + command + ": " + e.Message);
                }
            }

            Engine.Step(Frame);
            if (Engine.QuitRequested)
                return 0;
            frameDue += Frame;
            double ahead = frameDue - clock.Elapsed.TotalSeconds;
            if (ahead > 0)
                Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
    }

    static void Apply(string[] words, string line)
    {
        switch (words[0])
        {
            case "click":
                Click(Target(words[1]), words[2], words.Length > 3 ? words[3] : null);
                break;
            case "input":
                object field = Field(Screen(words[1]), words[2]);
                // No text: the field is emptied.
                string text = words.Length > 3 ? Rest(line, 3) : "";
                // A button object carrying its toggle (a tab) is set through the toggle.
                if (field is GameObject && ((GameObject)field).GetComponent<UIToggle>() != null)
                    field = ((GameObject)field).GetComponent<UIToggle>();
                if (field is UIToggle)
                    ((UIToggle)field).value = bool.Parse(text);
                else
                    ((UIInput)field).value = text;
                break;
            case "tap":
                FingerGestures.Tap(Find(words[1]));
                break;
            case "doubletap":
                FingerGestures.DoubleTap(Find(words[1]));
                break;
            case "drag":
                FingerGestures.Drag(Find(words[1]), new Vector2(float.Parse(words[2]), float.Parse(words[3])), words.Length > 4 ? float.Parse(words[4]) : 0f);
                break;
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "message":
                Find(words[1]).SendMessage(words[2], Rest(line, 3));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("host: unknown command: " + line);
                break;
        }
    }

    /// <summary>The open screen of that class: the live component whose type has that name.</summary>
    static MonoBehaviour Screen(string className)
    {
        foreach (GameObject go in Engine.Objects)
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb.GetType().Name == className && go.activeInHierarchy)
                    return mb;
        throw new Exception("no open screen " + className);
    }

    /// <summary>What a click reaches: the open screen of that class, or else the one object of a class that
    /// shows itself without a screen (its static i, e.g. TipMgr's tip box).</summary>
    static object Target(string className)
    {
        foreach (Type t in typeof(Global).Assembly.GetTypes())
            if (t.Name == className && !typeof(MonoBehaviour).IsAssignableFrom(t) && t.GetProperty("i", BindingFlags.Static | BindingFlags.Public) != null)
                return t.GetProperty("i", BindingFlags.Static | BindingFlags.Public).GetValue(null);
        return Screen(className);
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
            throw new Exception("no GameObject " + name);
        return go;
    }

    /// <summary>The words of the line from the given one on, as typed.</summary>
    static string Rest(string line, int from)
    {
        string rest = line.Trim();
        for (int i = 0; i < from; i++)
            rest = rest.Substring(rest.IndexOf(' ') + 1).TrimStart();
        return rest;
    }

    /// <summary>The object of a screen's field; "name[i]" is the element i of an array or list field (a
    /// row of buttons).</summary>
    static object Field(object screen, string name)
    {
        // "a.b": the field b of the object in the field a (a widget's own input or toggle).
        int dot = name.IndexOf('.');
        if (dot >= 0)
            return Field(Field(screen, name.Substring(0, dot)), name.Substring(dot + 1));
        int at = name.IndexOf('[');
        object value = screen.GetType().GetField(at < 0 ? name : name.Substring(0, at), Members).GetValue(screen);
        if (at < 0)
            return value;
        return ((System.Collections.IList)value)[int.Parse(name.Substring(at + 1).TrimEnd(']'))];
    }

    /// <summary>What a button wired in the screen's prefab does: calls the method, with the object of the
    /// named field (or its GameObject) where the method takes one argument.</summary>
    static void Click(object screen, string method, string fieldName)
    {
        object arg = fieldName == null ? null : Field(screen, fieldName);
        for (Type t = screen.GetType(); t != null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(Members | BindingFlags.DeclaredOnly))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method || ps.Length > 1)
                    continue;
                object[] args = new object[ps.Length];
                if (ps.Length == 1)
                    args[0] = arg is Component && ps[0].ParameterType == typeof(GameObject) ? ((Component)arg).gameObject : arg;
                try
                {
                    m.Invoke(screen, args);
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine("host: " + method + " threw " + e.InnerException);
                }
                return;
            }
        throw new Exception("no method " + method + " on " + screen.GetType().Name);
    }

    /// <summary>Each open screen (the live components deriving from YxBaseUI, the start object Global
    /// aside), its active child panels and the text of its active labels; then the tip box (TipMgr)
    /// when a tip is shown.</summary>
    static void Show()
    {
        foreach (GameObject go in Engine.Objects)
            foreach (YxBaseUI screen in go.GetComponents<YxBaseUI>())
            {
                if (screen is Global || !go.activeInHierarchy)
                    continue;
                Console.WriteLine("screen " + screen.GetType().Name);
                foreach (Transform child in go.transform)
                    if (child.gameObject.activeSelf && (child.GetComponents<Component>().Length == 1 || child.GetComponent<UIPanel>() != null))
                        Console.WriteLine("  panel " + child.name);
                foreach (UILabel label in go.GetComponentsInChildren<UILabel>())
                    if (label.text != "")
                        Console.WriteLine("  label " + label.name + ": " + label.text);
            }
        TipParam tip = TipMgr.i.curTip;
        if (tip != null)
            Console.WriteLine("tip (TipMgr) " + tip.title + ": " + tip.content + " [" + tip.okText + (tip.isConfirm ? " / " + tip.cancelText : "") + "]");
    }
}

// The start: the engine's part only. It starts the player (the game's start-up), creates the first scene's object
// (NewMMController), and runs the frame loop in real time. It stands in for the screen and the input devices: each
// line on standard input is a command, and after each one the active panels are printed with the texts they show.
//   click <object path>   a pointer click (down, up, click) on that UI object (paths as printed, e.g. UIManager/UI/UI_Eula/agree)
//   press <action>        a Rewired action held for one frame (e.g. press Context1)
//   quit                  quits through the platform (IPlatform.Quit)
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using SoldeNix;
using SoldeNix.PlatformServices;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    const float FrameTime = 1f / 60f;
    static bool quitting;

    static int Main()
    {
        Application.quitting += () => quitting = true;
        EngineLoop.StartPlayer();
        var firstScene = new GameObject("NewMMController");
        firstScene.SetActive(false);
        firstScene.AddComponent<NewMMController>().onAwake = true;
        firstScene.SetActive(true);

        var commands = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true };
        reader.Start();

        var clock = Stopwatch.StartNew();
        double last = 0;
        while (!quitting)
        {
            double now = clock.Elapsed.TotalSeconds;
            EngineLoop.Step((float)(now - last));
            last = now;
            while (!quitting && commands.TryTake(out string command))
            {
                Run(command.Trim());
                if (!quitting) PrintPanels();
            }
            int wait = (int)((FrameTime - (clock.Elapsed.TotalSeconds - now)) * 1000);
            if (wait > 0) Thread.Sleep(wait);
        }
        Console.WriteLine("quit");
        return 0;
    }

    static void Run(string command)
    {
        string verb = command.Split(' ')[0], arg = command.Substring(verb.Length).Trim();
        switch (verb)
        {
            case "click":
                GameObject target = GameObject.Find(arg);
                if (target == null) { Console.WriteLine("no active object at " + arg); return; }
                var pointer = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerDownHandler);
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerClickHandler);
                EngineLoop.Step(FrameTime);
                break;
            case "press":
                Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
                player.SetButton(arg, true);
                EngineLoop.Step(FrameTime);
                player.SetButton(arg, false);
                EngineLoop.Step(FrameTime);
                break;
            case "quit":
                ServiceLocator.GetService<IPlatform>().Quit();
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: click <object path> | press <action> | quit");
                break;
        }
    }

    static void PrintPanels()
    {
        foreach (UI_Panel panel in UnityEngine.Object.FindObjectsOfType<UI_Panel>().Where(p => !p.closing))
        {
            var line = new StringBuilder("[" + panel.GetType().Name + "]");
            foreach (TMP_Text text in panel.GetComponentsInChildren<TMP_Text>())
                if (!string.IsNullOrEmpty(text.text)) line.Append(" \"" + text.text + "\"");
            Console.WriteLine(line);
            foreach (Button button in panel.GetComponentsInChildren<Button>())
                Console.WriteLine("  button " + PathOf(button.transform));
        }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}

// The start: plays the engine host's part. It sets the project settings, registers scene 0 ("Game") and scene 1
// ("Tutorial"), loads scene 0 and runs frames on the commands read from standard input:
//   frames N     run N frames
//   key K        key K (a KeyCode name) goes down on the next frame and up on the one after
//   click NAME   click the button object NAME (the touch areas BlueTouch, RedTouch, UpZone, DownZone: pointer down, then
//                up) and run one frame
//   state        print scene, game state, distance, score, coins, high score and the continue price
// Settings: GAME_DATA, the persistentDataPath folder (PlayerPrefs, screenshots, cached icons);
// APPLIST_URL, where the app-list server is (default: this machine, port 8000).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
    public static void Main()
    {
        string data = Environment.GetEnvironmentVariable("GAME_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tworunner");
        Boot(data, Environment.GetEnvironmentVariable("APPLIST_URL") ?? "http://127.0.0.1:8000/");
        for (string line; !Engine.QuitRequested && (line = Console.ReadLine()) != null;) Execute(line, Console.Out);
    }

    /// Launches the game as the player does: settings, scenes, scene 0 and its first frame.
    public static void Boot(string dataPath, string appListUrl)
    {
        Engine.Reset(dataPath);
        Scenes.Settings();
        Scenes.Register(appListUrl);
        Engine.LoadFirstScene();
        Engine.Frame();
    }

    public static void Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(words[1]); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
                break;
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "click":
                Click(words[1], output);
                if (!Engine.QuitRequested) Engine.Frame();
                break;
            case "state":
                output.WriteLine(State());
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    static void Click(string name, TextWriter output)
    {
        GameObject go = GameObject.Find(name);
        TouchDown touch = go == null ? null : go.GetComponent<TouchDown>();
        Button button = go == null ? null : go.GetComponent<Button>();
        if (touch != null)
        {
            // A touch lands on the topmost UI graphic under the pointer: a disabled area or a blocker on top stops it.
            List<RaycastResult> hits = new List<RaycastResult>();
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = go.transform.position }, hits);
            if (hits.Count == 0 || hits[0].gameObject != go)
                output.WriteLine(name + " is not touchable" + (hits.Count > 0 ? ": " + hits[0].gameObject.name + " is on top" : ""));
            else
            {
                touch.TouchDownInput();
                touch.TouchUPInput();
            }
        }
        else if (button == null) output.WriteLine("no button " + name);
        else if (!button.enabled) output.WriteLine("button " + name + " is not interactable");
        else
        {
            try { button.onClick.Invoke(); }
            catch (Exception e) { Debug.LogException(e is System.Reflection.TargetInvocationException ? e.InnerException : e); }
        }
    }

    public static string State()
    {
        GameManager manager = UnityEngine.Object.FindObjectOfType<GameManager>();
        return string.Format(CultureInfo.InvariantCulture, "scene={0} state={1} distance={2:F1} score={3} coins={4} high={5} cost={6}",
            Application.loadedLevelName, GameManager.GameState, GameManager.Game_Distance,
            ScoreManager.instance_ == null ? 0 : ScoreManager.instance_.currentScore, PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("Score"),
            manager == null ? 0 : manager.requiredCoinForContinue);
    }
}

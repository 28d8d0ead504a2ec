// Part of the Unity player stand-in: the typed commands, in place of taps and the device's keys.
// The Player program and the tests drive the game through this class alike.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public class Commands
    {
        const string List = "show, click PATH, type PATH TEXT, toggle PATH, drag PATH, back, pause, resume, page TEXT, wait SECONDS, quit";

        readonly bool paced;
        readonly Stopwatch clock = Stopwatch.StartNew();
        double due;
        bool quit;

        Commands(bool paced)
        {
            this.paced = paced;
        }

        /// <summary>
        /// Registers the scene table and loads scene "FirstStart" (one frame). paced: each frame
        /// takes its real time, 1/Application.targetFrameRate; otherwise frames run as fast as
        /// they can.
        /// </summary>
        public static Commands Start(bool paced)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Scenes.Register();
            SceneManager.LoadScene("FirstStart");
            Commands commands = new Commands(paced);
            commands.Frame();
            return commands;
        }

        /// <summary>
        /// True after `quit` or once the game has called Application.Quit.
        /// </summary>
        public bool Ended
        {
            get { return quit || Engine.QuitRequested; }
        }

        /// <summary>
        /// Runs one frame, at real-time pace when paced.
        /// </summary>
        public void Frame()
        {
            Engine.Frame();
            if (!paced)
            {
                return;
            }
            due += Time.deltaTime;
            double now = clock.Elapsed.TotalSeconds;
            if (due > now)
            {
                Thread.Sleep(TimeSpan.FromSeconds(due - now));
            }
            else
            {
                due = now;
            }
        }

        /// <summary>
        /// Runs one command line, then one frame (unless the Player ends); prints what the command
        /// has to say on standard output and returns it.
        /// </summary>
        public string Run(string line)
        {
            string output;
            try
            {
                output = Execute(line.Trim());
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                output = "error: " + e.GetType().Name + ": " + e.Message + "\n";
            }
            if (!Ended)
            {
                Frame();
            }
            Console.Write(output);
            return output;
        }

        string Execute(string line)
        {
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            GameObject go;
            string error;
            switch (verb)
            {
                case "":
                    return "";
                case "show":
                    return Show();
                case "click":
                    go = Resolve(rest, "UIButton", g => g.GetComponent<UIButton>() != null, out error);
                    Tap(go);
                    return error;
                case "type":
                    space = rest.IndexOf(' ');
                    string text = space < 0 ? "" : rest.Substring(space + 1);
                    go = Resolve(space < 0 ? rest : rest.Substring(0, space), "UIInput or UILabel", g => g.GetComponent<UIInput>() != null || g.GetComponent<UILabel>() != null, out error);
                    if (go != null && go.GetComponent<UIInput>() != null)
                    {
                        go.GetComponent<UIInput>().value = text;
                    }
                    else if (go != null)
                    {
                        go.GetComponent<UILabel>().text = text;
                    }
                    return error;
                case "toggle":
                    go = Resolve(rest, "UIToggle", g => g.GetComponent<UIToggle>() != null, out error);
                    Tap(go);
                    return error;
                case "drag":
                    go = Resolve(rest, "UIDragDropItem", g => g.GetComponent<UIDragDropItem>() != null || g.GetComponent<UIDragObject>() != null, out error);
                    if (go == null)
                    {
                        return error;
                    }
                    if (!UIDragDropItem.Drag(go))
                    {
                        return "error: " + rest + " cannot be dragged now\n";
                    }
                    // The finger's drag takes under a second.
                    Wait(1f);
                    return "";
                case "back":
                    Engine.PressKey(KeyCode.Escape);
                    return "";
                case "pause":
                case "resume":
                    Engine.Pause(verb == "pause");
                    return "";
                case "page":
                    foreach (GameObject candidate in Engine.Objects())
                    {
                        WebViewObject view = candidate.GetComponent<WebViewObject>();
                        if (candidate.activeInHierarchy && view != null && view.visible)
                        {
                            view.ReceivePageMessage(rest);
                            return "";
                        }
                    }
                    return "error: no web page is open\n";
                case "wait":
                    float seconds;
                    if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        return "error: wait SECONDS\n";
                    }
                    Wait(seconds);
                    return "";
                case "quit":
                    quit = true;
                    return "";
            }
            return "error: unknown command '" + verb + "'; commands: " + List + "\n";
        }

        // A tap reaches the object's button and its toggle alike, as NGUI's OnClick message does,
        // unless an object lying over it takes the tap.
        static void Tap(GameObject go)
        {
            if (go == null || Scenes.Covered(go))
            {
                return;
            }
            if (go.GetComponent<UIButton>() != null)
            {
                go.GetComponent<UIButton>().OnClick();
            }
            if (go.GetComponent<UIToggle>() != null)
            {
                go.GetComponent<UIToggle>().OnClick();
            }
        }

        // Runs frames until that much game time has passed.
        void Wait(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-4f && !Ended)
            {
                Frame();
            }
        }

        // The scene's name, then by path each active UILabel's text, UISprite's sprite name (once
        // code has set one), UIButton and UIToggle.
        static string Show()
        {
            StringBuilder text = new StringBuilder();
            text.Append("scene: ").Append(SceneManager.GetActiveScene().name).Append('\n');
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                string path = Engine.PathOf(go);
                UILabel label = go.GetComponent<UILabel>();
                if (label != null && label.enabled)
                {
                    text.Append("label ").Append(path).Append(": ").Append(label.text.Replace("\n", "\\n")).Append('\n');
                }
                UISprite sprite = go.GetComponent<UISprite>();
                if (sprite != null && sprite.enabled && sprite.spriteName != null)
                {
                    text.Append("sprite ").Append(path).Append(": ").Append(sprite.spriteName).Append('\n');
                }
                UIButton button = go.GetComponent<UIButton>();
                if (button != null && button.enabled)
                {
                    text.Append("button ").Append(path).Append('\n');
                }
                UIToggle toggle = go.GetComponent<UIToggle>();
                if (toggle != null && toggle.enabled)
                {
                    text.Append("toggle ").Append(path).Append(": ").Append(toggle.value ? "on" : "off").Append('\n');
                }
            }
            return text.ToString();
        }

        // The active object that has what the command needs (named `what`) and whose path is PATH or
        // ends in "/PATH"; a whole path wins over an ending. PATH#N picks the N-th (from 1, in the
        // order `show` lists them) of several such objects. Else null, with a one-line error naming
        // the candidates.
        static GameObject Resolve(string path, string what, Func<GameObject, bool> has, out string error)
        {
            int pick;
            int hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out pick) && pick > 0)
            {
                path = path.Substring(0, hash);
            }
            else
            {
                pick = 0;
            }
            List<GameObject> candidates = new List<GameObject>();
            List<GameObject> whole = new List<GameObject>();
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.activeInHierarchy || !has(go))
                {
                    continue;
                }
                candidates.Add(go);
                string full = Engine.PathOf(go);
                if (full == path)
                {
                    whole.Add(go);
                }
                else if (path.Length > 0 && full.EndsWith("/" + path))
                {
                    found.Add(go);
                }
            }
            List<GameObject> fits = whole.Count > 0 ? whole : found;
            if (pick > 0 ? fits.Count >= pick : whole.Count > 0 || found.Count == 1)
            {
                error = "";
                return fits[Math.Max(pick, 1) - 1];
            }
            List<string> names = (found.Count > 1 ? found : candidates).ConvertAll(Engine.PathOf);
            error = "error: " + (found.Count > 1 ? "'" + path + "' is ambiguous (PATH#N picks the N-th): " : "no active " + what + " at '" + path + "'; there are: ")
                + (names.Count == 0 ? "none" : string.Join(", ", names)) + "\n";
            return null;
        }
    }
}

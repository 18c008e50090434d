// The host's part of the engine: sets up the application, builds scenes when the engine asks for
// them, runs frames, and reads commands on standard input (wait, tap, drag, native, show, quit).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>
    /// Drives the engine without a screen: a scene is picked from the arguments, then commands from
    /// standard input are executed one at a time.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// One simulated frame. For example, "wait 0.1" runs Math.Ceiling(0.1 / FrameTime) frames,
        /// which is at least 6, because the count is rounded up rather than cut short.
        /// </summary>
        const float FrameTime = 1f / 60f;

        /// <summary>
        /// Always returns 0. Failed commands are reported on standard output and never change the
        /// exit code.
        /// </summary>
        public static int Main(string[] args)
        {
            string scene = "GiftLoading";
            string prefs = Path.Combine(Path.GetTempPath(), "player-prefs.json");
            string root = FindRepoRoot();
            string androidData = Path.Combine(root, "stubs", "Android", "Data");
            // Arguments are read as flag and value pairs. A trailing flag without a value is
            // ignored, and an unknown flag also skips the word after it.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--scene") scene = args[i + 1];
                else if (args[i] == "--prefs") prefs = args[i + 1];
                else if (args[i] == "--android-data") androidData = args[i + 1];
            }
            // UTF-8 output, so label texts keep their characters when printed.
            Console.OutputEncoding = Encoding.UTF8;
            Application.dataPath = Path.Combine(root, "src");
            Application.productName = "GiftGame";
            Application.identifier = "com.pelderel.giftgame";
            EngineHost.PlayerPrefsPath = prefs;
            AndroidSide.Install(androidData);
            // The builder is assigned before the first LoadScene, so the starting scene is built
            // by Scenes.Build.
            EngineHost.SceneBuilder = Scenes.Build;
            SceneManager.LoadScene(scene);

            string line;
            // End of input stops the loop in the same way as "quit".
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Blank lines and lines starting with # are skipped without being echoed.
                if (words.Length == 0 || words[0].StartsWith("#")) continue;
                // Every executed command is echoed first, so the output that follows it can be
                // traced to it.
                Console.WriteLine("> " + line.Trim());
                try
                {
                    if (!Run(words)) break;
                }
                catch (Exception e)
                {
                    // A bad number or a missing argument throws inside Run, for example "drag 1 2"
                    // indexing past the end of its array. The exception is printed here and the
                    // next line is still read.
                    Console.WriteLine("error: " + e);
                }
            }
            return 0;
        }

        static bool Run(string[] words)
        {
            switch (words[0])
            {
                case "wait":
                    Frames((int)Math.Ceiling(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) / FrameTime));
                    return true;
                case "tap":
                    // The name is put back together with single spaces, so a name with spaces can
                    // be tapped. Runs of spaces in the input collapse to one space.
                    Tap(string.Join(" ", words.Skip(1)));
                    Frames(1);
                    return true;
                case "drag":
                    // Takes the first four numbers as x1 y1 x2 y2 and ignores any extra ones.
                    var p = words.Skip(1).Select(w => float.Parse(w, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                    Drag(new Vector3(p[0], p[1], 0), new Vector3(p[2], p[3], 0));
                    return true;
                case "native":
                    // Sends "native object method [text]": everything after the method name
                    // becomes the message, or an empty string if nothing follows.
                    EngineHost.UnitySendMessage(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : "");
                    Frames(1);
                    return true;
                case "show":
                    Show();
                    return true;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    return true;
            }
        }

        /// <summary>Runs frames at about four times real time, so network answers can arrive.</summary>
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineHost.Step(FrameTime);
                Thread.Sleep(4);
            }
        }

        /// <summary>
        /// A Button has its onClick invoked directly. Any other object gets a press, then a
        /// release, then a click message, and objects with no matching handler stay silent.
        /// </summary>
        static void Tap(string name)
        {
            GameObject target = Find(name);
            if (target == null)
            {
                Console.WriteLine("no active object: " + name);
                return;
            }
            var button = target.GetComponent<UnityEngine.UI.Button>();
            if (button != null)
            {
                button.onClick.Invoke();
                return;
            }
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        static void Drag(Vector3 from, Vector3 to)
        {
            // The pointer goes down at from, moves in 20 equal steps until it reaches to while
            // still held, then is released at to. That is 22 frames in all.
            const int steps = 20;
            EngineHost.SetMouse(from, true);
            Frames(1);
            for (int i = 1; i <= steps; i++)
            {
                EngineHost.SetMouse(Vector3.Lerp(from, to, i / (float)steps), true);
                Frames(1);
            }
            EngineHost.SetMouse(to, false);
            Frames(1);
        }

        /// <summary>The active object whose path ends with the given name or path; the newest wins,
        /// or with NAME#N the Nth in creation order.</summary>
        public static GameObject Find(string name)
        {
            // The # counts only after the first character. "CloseButton#2" finds the second match,
            // while "#2" is looked up as a plain name. Text after # that is not a number throws,
            // and "X#0" behaves like "X".
            int hash = name.LastIndexOf('#');
            int nth = hash > 0 ? int.Parse(name.Substring(hash + 1)) : 0;
            if (hash > 0) name = name.Substring(0, hash);
            var found = EngineHost.AllObjects()
                .Where(go => go && go.activeInHierarchy)
                .Where(go => PathOf(go) == name || PathOf(go).EndsWith("/" + name)).ToList();
            // An index past the end returns null, which Tap reports as "no active object".
            return nth > 0 ? found.ElementAtOrDefault(nth - 1) : found.LastOrDefault();
        }

        public static string PathOf(GameObject go)
        {
            // Builds the path from the root down, for example "Canvas/HomeView/PlayButton".
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            return path;
        }

        /// <summary>Prints the active objects with their texts and sprite names, in place of a screen.</summary>
        static void Show()
        {
            foreach (GameObject go in EngineHost.AllObjects().Where(g => g && g.transform.parent == null && g.activeInHierarchy))
                Show(go.transform, 0);
        }

        static void Show(Transform t, int depth)
        {
            // An inactive object hides its whole subtree from the listing.
            if (!t.gameObject.activeInHierarchy) return;
            // Each level of depth adds two spaces of indent.
            var line = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
            var label = t.GetComponent<UILabel>();
            if (label != null) line.Append(" label=\"").Append(label.text).Append('"');
            var sprite = t.GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) line.Append(" sprite=").Append(sprite.spriteName);
            var text = t.GetComponent<UnityEngine.UI.Text>();
            if (text != null && text.enabled) line.Append(" text=\"").Append(text.text).Append('"');
            Console.WriteLine(line);
            foreach (Transform child in t) Show(child, depth + 1);
        }

        static string FindRepoRoot()
        {
            // Walks up from the build output directory, then from the working directory, looking
            // for a folder that contains both src/Resources and stubs. If none is found, it falls
            // back to the working directory.
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    if (Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")) && Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                        return dir.FullName;
            return Directory.GetCurrentDirectory();
        }
    }
}

/*
 * Drives the game from typed command lines. Start resets shared state, registers the scenes, loads
 * the first one and runs a second of frames. Execute then parses each line and turns it into a
 * simulated input. Taps and holds call pointer handlers and send NGUI press and click messages
 * straight to a found object. Swipes feed three touches on separate frames, and hits send
 * OnTriggerEnter both ways between the player and a target. Each action ends by running at least
 * one frame so its effects show before the next command, and ScreenText walks the active
 * hierarchy, asking Scenes.Describe for a line per component.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Play
{
    /// <summary>
    /// Plays Unity's part for the game: registers the scenes, loads the first one, runs frames and
    /// turns the typed commands into taps, holds, swipes, collisions and waits.
    /// </summary>
    public class Session
    {
        private readonly TextWriter output;

        /// <summary>
        /// Set only by End, which saves player prefs the first time only, so a quit command
        /// followed by a quit request saves once.
        /// </summary>
        public bool Ended { get; private set; }

        public Session(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>Builds the first scene and runs it for a moment, as the device does at launch.</summary>
        public void Start()
        {
            // Console output goes to the same writer, so game code writing to Console lands
            // between the command echoes.
            Console.SetOut(output);
            // Statics and the engine loop are reset before scenes are registered, so registration
            // and the level load run on the reset state.
            Statics.Reset(typeof(GameManager).Assembly, typeof(GameObject).Assembly);
            EngineLoop.Reset();
            Scenes.Register();
            Application.LoadLevel(Scenes.First);
            // One second of frames, as the device runs at launch.
            EngineLoop.Run(1f);
        }

        public void End()
        {
            if (!Ended)
            {
                PlayerPrefs.Save();
                Ended = true;
            }
        }

        /// <summary>Runs one command line; unknown commands print a hint.</summary>
        public void Execute(string line)
        {
            // Splits on spaces and tabs with empty entries removed, so "tap   Play" gives the two
            // words tap and Play.
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with # are skipped without an echo.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            output.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "tap":
                    WithTarget(words, 2, go => Tap(go));
                    break;
                case "hold":
                    // hold needs exactly three words and the last is the time, so "hold Jump 1.5"
                    // holds Jump for 1.5 seconds.
                    WithTarget(words, 3, go => Hold(go, Seconds(words[words.Length - 1])));
                    break;
                case "swipe":
                    if (words.Length == 2) Swipe(words[1]); else Usage();
                    break;
                case "hit":
                    // Find must first locate an active object with the name, but when a player
                    // exists the nearest same-named object ahead of it wins, and Find's result is
                    // only the fallback.
                    WithTarget(words, 2, go => Hit(Ahead(words[1]) ?? go));
                    break;
                case "wait":
                    if (words.Length == 2) EngineLoop.Run(Seconds(words[1])); else Usage();
                    break;
                case "net":
                    // Only "net off" cuts the network; "net", "net on" or any other word makes it
                    // reachable over the local network.
                    EngineLoop.Reachability = words.Length == 2 && words[1] == "off"
                        ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    output.WriteLine("internet: " + Application.internetReachability);
                    break;
                case "screen":
                    output.Write(ScreenText());
                    break;
                case "quit":
                    End();
                    break;
                default:
                    Usage();
                    break;
            }
            // Checked after every command, so a quit the game requests during any action also ends
            // the session.
            if (EngineLoop.QuitRequested)
            {
                End();
            }
        }

        private void Usage()
        {
            output.WriteLine("commands: tap NAME | hold NAME SECONDS | swipe left/right/up/down | hit NAME | wait SECONDS | net on/off | screen | quit");
        }

        private static float Seconds(string text)
        {
            float value;
            // Text that doesn't parse gives 0, so "wait x" runs zero seconds; the invariant
            // culture makes "0.5" read the same in any locale.
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
        }

        private void WithTarget(string[] words, int count, Action<GameObject> act)
        {
            // count is the exact word count including the command, for example 2 for "tap NAME".
            if (words.Length != count)
            {
                Usage();
                return;
            }
            GameObject go = Find(words[1]);
            if (go == null)
            {
                output.WriteLine("nothing active named " + words[1]);
                return;
            }
            act(go);
        }

        /// <summary>
        /// The active object named NAME, else the active button whose click type is NAME; among
        /// several, the one that was made last (the popup on top).
        /// </summary>
        public static GameObject Find(string name)
        {
            // Objects later in AllObjects count as made later, which is why LastOrDefault picks
            // the newest match.
            List<GameObject> active = EngineLoop.AllObjects.Where(g => g != null && g.activeInHierarchy).ToList();
            GameObject named = active.LastOrDefault(g => g.name == name);
            if (named != null)
            {
                return named;
            }
            // The fallback looks for any MonoBehaviour whose clickType field, turned into a
            // string, equals the name, such as an enum value.
            return active.LastOrDefault(g => g.GetComponents<MonoBehaviour>().Any(m => ClickTypeOf(m) == name));
        }

        private static string ClickTypeOf(MonoBehaviour m)
        {
            if (m == null) return null;
            // GetField without binding flags finds only public fields.
            var field = m.GetType().GetField("clickType");
            return field == null ? null : Convert.ToString(field.GetValue(m));
        }

        /// <summary>NGUI's press, release and click on the object, or a uGUI click.</summary>
        public void Tap(GameObject go)
        {
            Press(go, true);
            // A press handler can destroy the object, so the Unity null test stops the tap before
            // the release.
            if (!go) return;
            Press(go, false);
            // A release that deactivates or destroys the object skips the click.
            if (!go || !go.activeInHierarchy) return;
            var button = go.GetComponent<UnityEngine.UI.Button>();
            if (button != null) button.onClick.Invoke();
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            EngineLoop.Frame();
        }

        public void Hold(GameObject go, float seconds)
        {
            Press(go, true);
            EngineLoop.Run(seconds);
            if (go) Press(go, false);
            EngineLoop.Frame();
        }

        private static void Press(GameObject go, bool down)
        {
            // NGUI's current touch becomes the controller entry pointed at this object, so
            // handlers reading UICamera.currentTouch see it.
            UICamera.currentTouch = UICamera.controller;
            UICamera.currentTouch.current = go;
            // The component list is copied, so handlers that add or remove components don't
            // disturb the loop.
            foreach (var m in go.GetComponents<MonoBehaviour>().ToList())
            {
                if (down && m is IPointerDownHandler d) d.OnPointerDown(new PointerEventData(null));
                if (!down && m is IPointerUpHandler u) u.OnPointerUp(new PointerEventData(null));
            }
            // Checked again because a pointer handler may have destroyed the object.
            if (go) go.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>A touch that starts mid-screen and ends 300 pixels away a few frames later.</summary>
        public void Swipe(string direction)
        {
            Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // Any word other than left, right or up falls through to down.
            Vector2 delta = direction == "left" ? new Vector2(-300, 0) : direction == "right" ? new Vector2(300, 0)
                : direction == "up" ? new Vector2(0, 300) : new Vector2(0, -300);
            // On an 800x600 screen, "left" starts at (400,300), moves to (250,300) and ends at
            // (100,300).
            Feed(new Touch { fingerId = 0, phase = TouchPhase.Began, position = start });
            Feed(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = start + delta / 2, deltaPosition = delta / 2 });
            Feed(new Touch { fingerId = 0, phase = TouchPhase.Ended, position = start + delta, deltaPosition = delta / 2 });
            EngineLoop.Frame();
        }

        private static void Feed(Touch touch)
        {
            // Each touch is present for exactly one frame and is cleared after, so later frames
            // see no touch.
            Input.SimulatedTouches.Clear();
            Input.SimulatedTouches.Add(touch);
            EngineLoop.Frame();
            Input.SimulatedTouches.Clear();
        }

        /// <summary>Of the active objects named NAME, the nearest one not behind the player.</summary>
        private static GameObject Ahead(string name)
        {
            GameObject player = Scenes.Player();
            if (player == null) return null;
            float z = player.transform.position.z;
            // The one unit margin keeps objects level with or just behind the player, so with the
            // player at z 10 an object at z 9.5 still counts.
            return EngineLoop.AllObjects.Where(g => g && g.activeInHierarchy && g.name == name && g.transform.position.z >= z - 1f)
                .OrderBy(g => g.transform.position.z).FirstOrDefault();
        }

        /// <summary>The player runs into GO: both get OnTriggerEnter with the other's collider.</summary>
        public void Hit(GameObject go)
        {
            GameObject player = Scenes.Player();
            if (player == null)
            {
                output.WriteLine("no player in the scene");
                return;
            }
            // Colliders may sit on child objects, so the object and its children are searched.
            Collider mine = player.GetComponentInChildren<Collider>();
            Collider theirs = go.GetComponentInChildren<Collider>();
            // The target gets the player's collider even when it is null; the player gets the
            // target's only when it has one and the player still exists after the target's
            // handler.
            go.SendMessage("OnTriggerEnter", mine, SendMessageOptions.DontRequireReceiver);
            if (player && theirs) player.SendMessage("OnTriggerEnter", theirs, SendMessageOptions.DontRequireReceiver);
            EngineLoop.Frame();
        }

        /// <summary>What the screen shows: active panels with labels and sprites, and the sound.</summary>
        public string ScreenText()
        {
            var sb = new StringBuilder();
            sb.AppendLine("display: quality " + QualitySettings.GetQualityLevel() + ", " + Screen.width + "x" + Screen.height);
            // Only active roots start a walk; below them, Describe skips children that are
            // inactive themselves.
            foreach (GameObject root in EngineLoop.AllObjects.Where(g => g && g.transform.parent == null && g.activeInHierarchy).ToList())
            {
                Describe(root.transform, root.name, sb);
            }
            // Playing sources anywhere in the active hierarchy are listed, with volume rounded to
            // two decimals.
            foreach (AudioSource source in EngineLoop.AllObjects.Where(g => g && g.activeInHierarchy).SelectMany(g => g.GetComponents<AudioSource>()))
            {
                if (source.isPlaying)
                    sb.AppendLine("audio " + source.gameObject.name + ": " + (source.clip ? source.clip.name : "-") + " volume " + source.volume.ToString("0.##", CultureInfo.InvariantCulture) + (source.mute ? " muted" : ""));
            }
            Scenes.DescribeTrack(sb);
            return sb.ToString();
        }

        /// <summary>
        /// path joins names with slashes, for example "UI Root/Menu/Play".
        /// </summary>
        private static void Describe(Transform t, string path, StringBuilder sb)
        {
            foreach (Component c in t.GetComponents<Component>())
            {
                string line = Scenes.Describe(c);
                if (line != null) sb.AppendLine(path + ": " + line);
            }
            foreach (Transform child in t)
            {
                // activeSelf is enough here because the parent is already known to be active in
                // the hierarchy.
                if (child.gameObject.activeSelf) Describe(child, path + "/" + child.name, sb);
            }
        }
    }
}

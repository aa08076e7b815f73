using System;
using System.Collections.Generic;
using System.IO;
using Play;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as `dotnet run --project play` does, with its own PlayerPrefs file and
    /// device settings, and runs commands against it.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        /// <summary>Stored values of a player past the first screens: storage granted, an adult, agreement accepted.</summary>
        public const string Settled = "\"RGPlugins.PermissionGranted.android.permission.WRITE_EXTERNAL_STORAGE\":1,\"ExternalGranted\":1,\"Age_Gate_User_Age\":20.0,\"EULA\":1";

        private readonly StringWriter log = new StringWriter();
        private readonly List<string> env = new List<string>();
        public readonly string PrefsPath;
        public Session Session;

        public Harness(Dictionary<string, string> settings = null, string prefsPath = null)
        {
            PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");
            Set("PLAYERPREFS_PATH", PrefsPath);
            Set("UNITY_RANDOM_SEED", "7");
            if (settings != null)
                foreach (var pair in settings) Set(pair.Key, pair.Value);
        }

        /// <summary>Stored values the player already has before the start, as a JSON object.</summary>
        public Harness Prefs(string json)
        {
            File.WriteAllText(PrefsPath, json);
            return this;
        }

        public Harness Start()
        {
            Session = new Session(log);
            Session.Start();
            return this;
        }

        private void Set(string name, string value)
        {
            env.Add(name);
            Environment.SetEnvironmentVariable(name, value);
        }

        /// <summary>Runs the commands and returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            int from = log.GetStringBuilder().Length;
            foreach (string c in commands) Session.Execute(c);
            return log.GetStringBuilder().ToString(from, log.GetStringBuilder().Length - from);
        }

        public string Screen() => Session.ScreenText();

        /// <summary>Quits (which saves PlayerPrefs) and returns the stored file's text.</summary>
        public string Stored()
        {
            Do("quit");
            return File.ReadAllText(PrefsPath);
        }

        public string Log => log.ToString();

        public void Dispose()
        {
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            foreach (string name in env) Environment.SetEnvironmentVariable(name, null);
            if (File.Exists(PrefsPath)) File.Delete(PrefsPath);
        }
    }
}

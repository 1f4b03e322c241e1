// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, PlayerPrefs, Resources, Debug.
namespace UnityEngine {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;

    public enum KeyCode {
        Space, Escape
    }

    public enum SystemLanguage {
        Belarusian, English, Russian, Ukrainian, Unknown
    }

    public static class Time {
        internal static double _time;
        internal static float _deltaTime;
        internal static int _frameCount;
        internal static bool _inFixedStep;

        /// <summary>The host runs frames at this fixed step, as fast as it can.</summary>
        public const float frameStep = 1f / 60f;

        public static float time { get { return (float) _time; } }
        public static float deltaTime { get { return _inFixedStep ? fixedDeltaTime : _deltaTime; } }
        /// <summary>
        /// This is fixed at 0.02 and read-only; in Unity, 0.02 is only the default and the value
        /// can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Input {
        internal static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) {
            return _pressed.Contains(key);
        }

        public static bool GetKeyDown(string name) {
            KeyCode key;
            return Enum.TryParse(name, true, out key) && GetKeyDown(key);
        }
    }

    public static class Screen {
        /// <summary>
        /// The size is fixed at 480 by 800, and it can be assigned; Unity's Screen.width and height
        /// are read-only and report the real window or display.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
    }

    public static class Application {
        /// <summary>
        /// LANG is read instead of the OS language: "ru_RU.UTF-8" gives "ru", whose English culture
        /// name "Russian" parses to SystemLanguage.Russian, while a language missing from this
        /// enum, such as German, gives Unknown where Unity would report it.
        /// </summary>
        public static SystemLanguage systemLanguage {
            get {
                var lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                var code = lang.Split('_', '.', '-')[0];
                SystemLanguage language;
                try {
                    if (code.Length > 0 && Enum.TryParse(CultureInfo.GetCultureInfo(code).EnglishName, out language)) {
                        return language;
                    }
                } catch (CultureNotFoundException) {
                }
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// The address is printed instead of opened.
        /// </summary>
        public static void OpenURL(string url) {
            Console.WriteLine("open url: " + url);
        }

        /// <summary>
        /// PlayerPrefs are saved and Runner.QuitRequested is set, rather than the player being shut
        /// down here.
        /// </summary>
        public static void Quit() {
            PlayerPrefs.Save();
            Runner.QuitRequested = true;
            Console.WriteLine("quit");
        }

        /// <summary>No renderer here: the file is a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename) {
            var directory = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(directory)) {
                Directory.CreateDirectory(directory);
            }
            var rows = new MemoryStream();
            using (var zlib = new ZLibStream(rows, CompressionLevel.Fastest, true)) {
                var row = new byte[1 + Screen.width * 4];
                for (var y = 0; y < Screen.height; y++) {
                    zlib.Write(row, 0, row.Length);
                }
            }
            using (var file = File.Create(filename)) {
                file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                var header = new byte[13];
                WriteInt(header, 0, Screen.width);
                WriteInt(header, 4, Screen.height);
                header[8] = 8;
                header[9] = 6;
                WriteChunk(file, "IHDR", header);
                WriteChunk(file, "IDAT", rows.ToArray());
                WriteChunk(file, "IEND", new byte[0]);
            }
            Console.WriteLine("screenshot: " + filename);
        }

        private static void WriteInt(byte[] buffer, int offset, int value) {
            buffer[offset] = (byte) (value >> 24);
            buffer[offset + 1] = (byte) (value >> 16);
            buffer[offset + 2] = (byte) (value >> 8);
            buffer[offset + 3] = (byte) value;
        }

        private static void WriteChunk(Stream stream, string type, byte[] data) {
            var chunk = new byte[data.Length + 12];
            WriteInt(chunk, 0, data.Length);
            for (var i = 0; i < 4; i++) {
                chunk[4 + i] = (byte) type[i];
            }
            Array.Copy(data, 0, chunk, 8, data.Length);
            var crc = 0xFFFFFFFFu;
            for (var i = 4; i < data.Length + 8; i++) {
                crc ^= chunk[i];
                for (var bit = 0; bit < 8; bit++) {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            WriteInt(chunk, data.Length + 8, (int) ~crc);
            stream.Write(chunk, 0, chunk.Length);
        }
    }

    /// <summary>Kept in memory, read from its file at first use and written there by Save; the
    /// PLAYERPREFS_FILE environment variable names the file (default: PlayerPrefs.txt in the working folder).</summary>
    public static class PlayerPrefs {
        private static Dictionary<string, int> _values;

        private static string FilePath {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
        }

        private static Dictionary<string, int> Values {
            get {
                if (_values == null) {
                    _values = new Dictionary<string, int>();
                    if (File.Exists(FilePath)) {
                        foreach (var line in File.ReadAllLines(FilePath)) {
                            var parts = line.Split('=');
                            int value;
                            if (parts.Length == 2 && int.TryParse(parts[1], out value)) {
                                _values[parts[0]] = value;
                            }
                        }
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            Values[key] = value;
        }

        public static void Save() {
            var lines = new List<string>();
            foreach (var pair in Values) {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reset() {
            _values = null;
        }
    }

    public class AsyncOperation : YieldInstruction {
        /// <summary>
        /// This is true at once, because LoadAsync loads its asset before returning; in Unity an
        /// operation finishes over later frames.
        /// </summary>
        public bool isDone { get { return true; } }
    }

    public class ResourceRequest : AsyncOperation {
        internal Object _asset;

        public Object asset { get { return _asset; } }
    }

    public static class Resources {
        public static ResourceRequest LoadAsync(string path) {
            return new ResourceRequest { _asset = Runner.LoadResource(path) };
        }

        public static AsyncOperation UnloadUnusedAssets() {
            return new AsyncOperation();
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogError(object message) {
            Console.WriteLine("error: " + message);
        }

        public static void LogException(Exception exception) {
            Console.Error.WriteLine("exception: " + exception);
        }
    }
}

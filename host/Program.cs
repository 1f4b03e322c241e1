/*
 * Reads commands from standard input, one per line, after Scene.Start has built the scene and let
 * it settle, and passes each line's words to Run, which checks them and calls the matching Driver
 * method. The loop stops at the end of input or once Runner.QuitRequested is set, and PlayerPrefs
 * are saved on the way out. Blank lines are skipped; each other line is echoed with a leading "> "
 * before its output.
 */
namespace Game.Host {
    using System;
    using System.Globalization;
    using UnityEngine;

    /// <summary>
    /// The start: does what Unity would (load the main scene, run the player loop) and plays it from typed
    /// commands, one a line: tap NAME, drag NAME X1 Y1 X2 Y2 [SECONDS], hold NAME SECONDS, key KEY, wait SECONDS, look.
    /// </summary>
    public static class Program {
        public static void Main() {
            Scene.Start();
            string line;
            while (!Runner.QuitRequested && (line = Console.ReadLine()) != null) {
                var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 0) {
                    Console.WriteLine("> " + line.Trim());
                    Run(words);
                }
            }
            PlayerPrefs.Save();
        }

        private static void Run(string[] words) {
            // Bad input is printed, and the loop goes on to the next line. That covers a missing
            // word, a number that won't parse, an unknown key or an object that isn't active.
            // Exceptions of other types are not caught here.
            try {
                switch (words[0]) {
                    case "tap":
                        Driver.Tap(Target(words[1]));
                        break;
                    case "drag":
                        // The seconds are optional because of the words.Length > 6 check. "drag
                        // Ring 0 0 1 1" has six words and drags for 0.5 seconds, and a seventh
                        // word sets the time.
                        Driver.Drag(Target(words[1]), new Vector2(Number(words[2]), Number(words[3])),
                            new Vector2(Number(words[4]), Number(words[5])), words.Length > 6 ? Number(words[6]) : 0.5f);
                        break;
                    case "hold":
                        Driver.Hold(Target(words[1]), Number(words[2]));
                        break;
                    case "key":
                        KeyCode key;
                        // Case is ignored, so "space" and "Space" both name KeyCode.Space.
                        if (!Enum.TryParse(words[1], true, out key)) {
                            throw new ArgumentException("unknown key " + words[1]);
                        }
                        Driver.Key(key);
                        break;
                    case "wait":
                        Driver.Wait(Number(words[1]));
                        break;
                    case "look":
                        Console.Write(Driver.Look());
                        break;
                    default:
                        Console.WriteLine("commands: tap NAME | drag NAME X1 Y1 X2 Y2 [SECONDS] | hold NAME SECONDS | key KEY | wait SECONDS | look");
                        break;
                }
            } catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) {
                Console.WriteLine(e.Message);
            }
        }

        private static GameObject Target(string name) {
            // Driver.Find matches a path ending or a shown text. A null here is turned into an
            // ArgumentException so that Run prints it.
            var target = Driver.Find(name);
            if (target == null) {
                throw new ArgumentException("no active object " + name);
            }
            return target;
        }

        private static float Number(string word) {
            // The invariant culture makes "0.5" parse as one half whatever the machine's locale.
            return float.Parse(word, CultureInfo.InvariantCulture);
        }
    }
}

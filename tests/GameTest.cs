/*
 * Base for the game tests. The constructor sends console output into Output, points
 * PLAYERPREFS_FILE at a fresh temporary file and starts the scene in en_US. Dispose unloads
 * everything, restores the console, deletes that file and fails the test if the runner recorded
 * any exception. Because the class swaps process-wide state (Console.Out and environment
 * variables) and the game keeps Instance singletons, the assembly attribute turns off parallel
 * test runs.
 */
using System;
using System.IO;
using Game.Components;
using Game.Data;
using Game.Host;
using Game.Managers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
    /// <summary>Starts the game through host/'s scene builder on a PlayerPrefs file of its own, and records what it prints.</summary>
    public abstract class GameTest : IDisposable {
        /// <summary>
        /// A new GUID for each test object, so no test sees another test's saved progress.
        /// </summary>
        private readonly string _prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        private readonly TextWriter _console = Console.Out;
        protected readonly StringWriter Output = new StringWriter();

        protected GameTest() {
            Console.SetOut(Output);
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", _prefs);
            Restart("en_US.UTF-8");
        }

        public void Dispose() {
            // The exceptions are copied before UnloadAll and asserted last, so the console is
            // restored and the file removed even when the test fails on recorded exceptions.
            var errors = Runner.Exceptions.ToArray();
            Runner.UnloadAll();
            Console.SetOut(_console);
            File.Delete(_prefs);
            Assert.Empty(errors);
        }

        /// <summary>A new start on the same PlayerPrefs file, as after quitting.</summary>
        protected void Restart(string lang = null) {
            // With no lang argument, LANG keeps its last value, so a plain Restart() starts in the
            // same system language as before.
            if (lang != null) {
                Environment.SetEnvironmentVariable("LANG", lang);
            }
            Scene.Start();
        }

        protected static void Save(string key, int value) {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        protected static GameObject Find(string name) {
            return Driver.Find(name);
        }

        protected static string Text(string name) {
            return Driver.Text(Driver.Find(name));
        }

        public static void Tap(string name) {
            var target = Driver.Find(name);
            Assert.True(target != null, "no active object " + name);
            Driver.Tap(target);
        }

        /// <summary>Loads a level the way a level button does.</summary>
        public static void Load(int id) {
            EventsManager.Instance.TriggerEvent(new LoadLevelEvent { level = GameManager.Instance.GetLevelData(id) });
            Driver.Settle();
        }

        protected static LevelController Current { get { return GameManager.Instance.GetCurrentLevelController(); } }

        /// <summary>The level is saved Completed and its doors have slid open.</summary>
        protected static void Solved(int id) {
            Assert.Equal(LevelData.State.Completed, StateOf(id));
            // Each door must have slid past 1.6 units from the centre on its own side.
            Assert.True(Current.doorLeft.localPosition.x < -1.6f && Current.doorRight.localPosition.x > 1.6f);
        }

        protected static void Unsolved(int id) {
            Assert.Equal(LevelData.State.Closed, StateOf(id));
        }

        protected static LevelData.State StateOf(int id) {
            return GameManager.Instance.GetLevelData(id).state;
        }
    }
}

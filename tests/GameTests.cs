/*
 * Plays the game end to end through taps, keys and direct level loads, starting from progress
 * written with Save and a Restart. Results are read from labels, from which objects are active,
 * from saved level states and PlayerPrefs, and from the lines the host prints to Output for ads,
 * sounds, analytics and opened links. In the saved level states used here, 1 marks a level as
 * opened and 2 as completed: a level saved as 2 shows as completed, and completing level 1 writes
 * 2.
 */
using System.Text.RegularExpressions;
using AppodealAds.Unity.Api;
using Game.Host;
using Game.Levels.Level001;
using Game.Managers;
using UnityEngine;
using Xunit;
using LevelState = Game.Data.LevelData.State;

namespace Game.Tests {
    /// <summary>The menu, the dialogs and the level loop, played from the start.</summary>
    public class GameTests : GameTest {
        /// <summary>
        /// Driver.Find gives null for an object that is missing or inactive, so this tells whether
        /// a dialog or mark is on screen.
        /// </summary>
        private static bool Shown(string name) {
            return Find(name) != null;
        }

        /// <summary>Gives a placeholder level a ring that completes it, as level 1's has.</summary>
        private static void WithRing(int id) {
            // The D3 format pads the id, so id 60 is registered as Levels/Level060.
            var level = Scene.Level("Level" + id, Components.LevelController.LevelType.Egypt);
            Scene.Piece("Ring", level.transform, 1.6f, 0.2f, typeof(Level001Ring));
            Runner.RegisterResource(string.Format("Levels/Level{0:D3}", id), level.gameObject);
        }

        [Fact]
        public void StartShowsTheMenuInTheSystemLanguageWithTheThemeAndTheBanner() {
            // en_US, set by the base constructor, gives English labels and starts the ads, the
            // banner and the main theme.
            Assert.Equal("Play", Text("Menu/Play/Label"));
            Assert.Contains("ads: initialised", Output.ToString());
            Assert.Contains("ad: banner shown", Output.ToString());
            Assert.Contains("sound UIMainTheme", Output.ToString());
            // A Ukrainian system language gets the Russian label, and a German one gets the
            // English label.
            Restart("uk_UA.UTF-8");
            Assert.Equal("Играть", Text("Menu/Play/Label"));
            Restart("de_DE.UTF-8");
            Assert.Equal("Levels", Text("Menu/Levels/Label"));
        }

        [Fact]
        public void PlayLoadsTheLastOpenedLevelOrShowsTheLastLevelDialog() {
            // Levels 1 and 2 are completed and level 3 is opened, so Play goes to level 3.
            Save("Level001.State", 2);
            Save("Level002.State", 2);
            Save("Level003.State", 1);
            Restart();
            Tap("Play");
            Assert.Equal("Level 003", Text("Game/LevelId"));
            // With every level completed, Play shows LastLevelDialog and loads no level.
            for (var id = 1; id <= Scene.LevelCount; id++) {
                Save(string.Format("Level{0:D3}.State", id), 2);
            }
            Restart();
            Tap("Play");
            Assert.True(Shown("LastLevelDialog"));
            Assert.Null(Current);
        }

        [Fact]
        public void LevelsDialogShowsEachLevelsStateAndLoadsOnlyOpenOnes() {
            Save("Level001.State", 2);
            Save("Level002.State", 1);
            Restart();
            Tap("Menu/Levels");
            var buttons = Find("LevelsDialog/Buttons").transform;
            // There is one button per level, 60 in all. The first child of a completed level's
            // button is active and that of an opened level is inactive, and a level with nothing
            // saved shows as closed.
            Assert.Equal(60, buttons.childCount);
            Assert.True(buttons.GetChild(0).GetChild(0).gameObject.activeSelf);
            Assert.Equal("LevelOpened", buttons.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.False(buttons.GetChild(1).GetChild(0).gameObject.activeSelf);
            Assert.Equal("LevelClosed", buttons.GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite.name);
            // Tapping closed level 3 loads nothing; tapping opened level 2 loads it and closes the
            // dialog.
            Tap("003");
            Assert.Null(Current);
            Tap("002");
            Assert.Equal(2, Current.GetLevelData().id);
            Assert.False(Shown("LevelsDialog"));
            Tap("Game/Pause");
            Tap("PauseDialog/Menu");
            Tap("Menu/Levels");
            // Reached again from the menu after leaving a level, Continue must also close the
            // dialog.
            Tap("LevelsDialog/Continue");
            Assert.False(Shown("LevelsDialog"));
        }

        [Fact]
        public void LoadingALevelClosesTheGatesWithAHintAndUnlocksThem() {
            Load(7);
            Assert.Equal("Level 007", Text("Game/LevelId"));
            Assert.NotNull(Find("Level007/Corridor"));
            Assert.StartsWith("Hint: Some items in the inventory", Text("Gates/GateBottom/Hint"));
            Assert.True(Shown("Gates/GateBottom/ContinueLabel"));
            // Each PrevHint tap steps back one hint, so two taps show a different hint text.
            Tap("PrevHint");
            Tap("PrevHint");
            Assert.StartsWith("Hint: Did you like the game?", Text("Gates/GateBottom/Hint"));
            Tap("Gates");
            Assert.False(Shown("Gates/GateTop"));
            // An interstitial is shown on loading level 20 but not level 10. The rate dialog first
            // appears at level 25, not 20, and once Game.Rated is saved as 1 it no longer appears
            // after a restart.
            Load(10);
            Assert.DoesNotContain("ad: interstitial shown", Output.ToString());
            Load(20);
            Assert.Contains("ad: interstitial shown", Output.ToString());
            Assert.False(Shown("RateDialog"));
            Load(25);
            Assert.True(Shown("RateDialog"));
            Save("Game.Rated", 1);
            Restart();
            Load(25);
            Assert.False(Shown("RateDialog"));
        }

        [Fact]
        public void CompletingALevelOpensTheDoorsSavesAndTheCorridorLeadsOn() {
            // With fresh prefs, Play starts level 1, and tapping its ring after the gates open
            // completes it.
            Tap("Play");
            Tap("Gates");
            Tap("Ring");
            Assert.True(Current.doorLeft.localPosition.x < -1.6f && Current.doorRight.localPosition.x > 1.6f);
            Assert.Equal(LevelState.Completed, StateOf(1));
            Assert.Equal(LevelState.Opened, StateOf(2));
            // Completing saves 2 at once and reports analytics with the zero-padded id.
            Assert.Equal(2, PlayerPrefs.GetInt("Level001.State"));
            Assert.Contains("analytics: LevelComplete id=001", Output.ToString());
            Tap("Corridor");
            Assert.Equal(2, Current.GetLevelData().id);
            // Level 60 is the last level. WithRing makes its placeholder completable, and its
            // corridor then leads to LastLevelDialog instead of a next level.
            WithRing(60);
            Load(60);
            Tap("Ring");
            Tap("Corridor");
            Assert.True(Shown("LastLevelDialog"));
        }

        [Fact]
        public void PauseDialogContinuesRestartsSkipsAndLeaves() {
            Tap("Play");
            Tap("Game/Pause");
            Assert.True(Shown("PauseDialog/Skip/VideoIcon"));
            Tap("PauseDialog/Continue");
            Assert.False(Shown("PauseDialog"));
            // Escape opens the pause dialog when it is closed and closes it when it is open.
            Driver.Key(KeyCode.Escape);
            Assert.True(Shown("PauseDialog"));
            Driver.Key(KeyCode.Escape);
            Assert.False(Shown("PauseDialog"));
            var level = Current;
            Tap("Game/Pause");
            Tap("PauseDialog/Restart");
            // Restart destroys the old controller, which Unity's == reports as null, and loads
            // level 1 again.
            Assert.True(level == null && Current.GetLevelData().id == 1);
            Tap("Game/Pause");
            // Skip plays a rewarded video, then moves on to level 2 and leaves it opened.
            Tap("PauseDialog/Skip");
            Assert.Contains("ad: rewarded video shown", Output.ToString());
            Assert.Equal(2, Current.GetLevelData().id);
            Assert.Equal(LevelState.Opened, StateOf(2));
            // After Appodeal is initialised again with only the banner type, the Skip button no
            // longer shows its video icon.
            Appodeal.initialize("", Appodeal.BANNER);
            Tap("Game/Pause");
            Assert.False(Shown("PauseDialog/Skip/VideoIcon"));
            Tap("PauseDialog/Menu");
            // Menu leaves the level: the menu shows, the game panel hides and no level controller
            // remains.
            Assert.True(Shown("Canvas/Menu") && !Shown("Canvas/Game"));
            Assert.Null(Current);
        }

        [Fact]
        public void SoundsSwitchMutesEverySoundAndAMutedGameStartsMuted() {
            Tap("Play");
            Tap("Game/Pause");
            // Unchecking Sounds mutes every AudioSource under AudioManager. Sounds that still play
            // are logged as muted, including the main theme after a restart.
            Tap("PauseDialog/Sounds");
            Assert.False(Shown("PauseDialog/Sounds/Checkmark"));
            var sources = Find("AudioManager").transform;
            for (var i = 0; i < sources.childCount; i++) {
                Assert.True(sources.GetChild(i).GetComponent<AudioSource>().mute);
            }
            Tap("PauseDialog/Continue");
            Assert.Contains("sound UIButtonClick (muted)", Output.ToString());
            Restart();
            Assert.Contains("sound UIMainTheme (muted)", Output.ToString());
            Tap("Play");
            Tap("Game/Pause");
            // The switch starts unchecked in the restarted game, and tapping it brings the
            // checkmark back.
            Assert.False(Shown("PauseDialog/Sounds/Checkmark"));
            Tap("PauseDialog/Sounds");
            Assert.True(Shown("PauseDialog/Sounds/Checkmark"));
            Assert.Equal(0, PlayerPrefs.GetInt("Game.SoundsEnabled"));
        }

        [Fact]
        public void TutorialShowsItsStatesUntilContinuedAndTheSwitchTurnsItOff() {
            Tap("Play");
            // The first tutorial step is fully visible on entering level 1. Continue hides it, and
            // tapping the ring shows the door step.
            Assert.Equal(1f, Find("Level001TapOnRing").GetComponent<CanvasGroup>().alpha);
            Tap("Level001TapOnRing/Continue");
            Assert.False(Shown("Level001TapOnRing"));
            Tap("Ring");
            Assert.True(Shown("Level001TapDoor"));
            Tap("Level001TapDoor/Continue");
            Tap("Game/Pause");
            // Switching the tutorial off keeps it hidden after a level restart and after a game
            // restart.
            Tap("PauseDialog/Tutorial");
            Assert.False(Shown("PauseDialog/Tutorial/Checkmark"));
            Tap("PauseDialog/Restart");
            Assert.False(Shown("Level001TapOnRing"));
            Restart();
            Tap("Play");
            Assert.False(Shown("Level001TapOnRing"));
        }

        [Fact]
        public void HelpDialogLinksOpenTheirAddresses() {
            Tap("Play");
            Tap("Game/Help");
            Tap("HelpDialog/Community");
            Tap("HelpDialog/Challenge");
            Assert.Contains("open url: https://example.com/community", Output.ToString());
            Assert.Contains("open url: market://details?id=com.example.challenge&referrer=utm_source%3Dhelp_dialog", Output.ToString());
            Tap("HelpDialog/Continue");
            Assert.False(Shown("HelpDialog"));
        }

        [Fact]
        public void RateDialogRatesOrAsksTwentyLevelsLater() {
            Load(25);
            Tap("RateDialog/Later");
            Assert.False(Shown("RateDialog"));
            // Later moves the prompt 20 levels on: shown at level 25, it is saved for level 45.
            Assert.Equal(45, PlayerPrefs.GetInt("Game.RateLevel"));
            Load(45);
            Tap("RateDialog/Rate");
            // The rate link must carry a package id made of word characters and dots, and end the
            // line. Carriage returns are removed first so the match works with either line ending.
            Assert.Matches(@"open url: market://details\?id=[\w.]+\n", Output.ToString().Replace("\r", ""));
            Assert.Equal(1, PlayerPrefs.GetInt("Game.Rated"));
            Load(45);
            Assert.False(Shown("RateDialog"));
        }

        [Fact]
        public void LanguageDialogSwitchesEveryLabelAndIsRemembered() {
            Tap("Menu/Language");
            // English is checked at start, and choosing Russian relabels both the open dialog and
            // the menu at once.
            Assert.True(Shown("English/Checkmark") && !Shown("Russian/Checkmark"));
            Tap("Russian");
            Assert.Equal("Язык", Text("LanguageDialog/Title"));
            Assert.Equal("Играть", Text("Menu/Play/Label"));
            Assert.True(Shown("Russian/Checkmark") && !Shown("English/Checkmark"));
            Tap("LanguageDialog/Continue");
            Tap("Menu/Quit");
            Tap("QuitDialog/Yes");
            // The language choice must survive quitting and starting again.
            Restart();
            Assert.Equal("Играть", Text("Menu/Play/Label"));
        }

        [Fact]
        public void QuitDialogQuitsOrCloses() {
            Tap("Menu/MoreGames");
            Tap("Menu/Rate");
            // Each of the two menu links must print an open-url line with nothing after the colon.
            Assert.Equal(2, Regex.Matches(Output.ToString().Replace("\r", ""), "open url: \n").Count);
            Tap("Menu/Quit");
            // No closes the dialog without asking to quit, while Yes sets Runner.QuitRequested.
            Tap("QuitDialog/No");
            Assert.False(Shown("QuitDialog"));
            Assert.False(Runner.QuitRequested);
            Tap("Menu/Quit");
            Tap("QuitDialog/Yes");
            Assert.True(Runner.QuitRequested);
        }

        [Fact]
        public void ProgressAndSettingsSurviveARestart() {
            Tap("Play");
            Tap("Ring");
            Tap("Game/Pause");
            // One tap on Tutorial switches the tutorial off. Both that setting and level 1's
            // completion must be read back after quitting and restarting.
            Tap("PauseDialog/Tutorial");
            Tap("PauseDialog/Menu");
            Tap("Menu/Quit");
            Tap("QuitDialog/Yes");
            Restart();
            Assert.Equal(LevelState.Completed, StateOf(1));
            Assert.Equal(LevelState.Opened, StateOf(2));
            Assert.False(GameManager.Instance.GetPreferencesData().showTutorial);
        }
    }
}

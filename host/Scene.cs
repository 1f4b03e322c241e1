/*
 * Builds in code the objects of the main scene and starts them. Start unloads what ran before,
 * hands Build to Runner.LoadScene and runs frames until tweens and coroutines finish. Build first
 * makes the inactive Prefabs container, then the camera, the manager objects and a GameManager
 * whose level prefabs are registered under Resources paths. Last it makes Engine, listing each UI
 * prefab as an element under "Canvas". The small helpers (Obj, Ui, Piece, Label, UiButton, Prefab)
 * compose each object from a name, a parent and a list of component types, so the prefab builders
 * mostly nest these calls.
 */
namespace Game.Host {
    using System;
    using System.Collections.Generic;
    using Components;
    using Data;
    using Levels.Level001;
    using Managers;
    using TMPro;
    using UI;
    using UI.Debug;
    using UI.Dialogs;
    using UI.Inventory;
    using UI.Tutorial;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    /// <summary>
    /// What Unity would load from the main scene file: the camera, the managers and Engine with the UI
    /// prefabs, and the level prefabs at their Resources paths. Missing art is a blank placeholder.
    /// </summary>
    public static class Scene {
        /// <summary>
        /// Used both as GameManager.maxLevelId and as the number of level prefabs registered, ids 1
        /// to 60.
        /// </summary>
        public const int LevelCount = 60;

        // Tutorial state names that the level scripts show, with the message that each one carries.
        private static readonly string[,] Tutorials = {
            {"Level001TapOnRing", "TutorialLevel001Message01"}, {"Level001TapDoor", "TutorialLevel001Message02"},
            {"Level002Drag", "TutorialLevel002Message01"}, {"Level003Pick", "TutorialLevel003Message01"},
            {"Level003Select", "TutorialLevel003Message02"}, {"Level003Use", "TutorialLevel003Message03"},
            {"Level003Drag", "TutorialLevel003Message04"}, {"Level004Notification", "TutorialLevel004Message01"},
            {"Level006Rotate", "TutorialLevel006Message01"}, {"Level009Combine", "TutorialLevel009Message01"},
            {"Level009Notification", "TutorialLevel009Message02"}
        };

        /// <summary>
        /// Each name becomes an AudioRecordData with a one-second silent clip. Names starting with
        /// "UI" are marked global.
        /// </summary>
        private static readonly string[] Sounds = {
            "Activate", "Bottle", "BreakBox", "Breathing", "Button", "Cauldron", "Chain", "Click", "ClickDown", "ClickUp",
            "Clicks", "Cloth", "Complete", "Creak", "Drag", "Drop", "Electricity", "Error", "Fireup", "Floor", "Gate",
            "Gears", "Hide", "Hit", "HitChain", "HitMetal", "HitWood", "Hum", "KeyboardButton", "KeyboardError",
            "KeyboardHide", "KeyboardRemove", "KeyboardShow", "Latch", "Lever", "Light", "Load", "OpenDoors", "OpenDrawer",
            "Paper", "PaperPlace", "Pick", "PickLetter", "Pickup", "Place", "PlaceKey", "PushCell", "PushRock", "Puzzle",
            "Rotate", "Shield", "Shot", "Show", "ShowHide", "Snake", "Snap", "Step", "Stone", "StoneButton", "StopRotation",
            "Success", "Switch", "Table", "Tap", "Tick", "Touch", "TouchDown", "TouchUp", "Tree", "Tune", "TurnLever",
            "UIButtonClick", "UIGameTheme", "UIMainTheme", "UINotification", "UISliding", "Unlock", "Water", "WaterOut",
            "Wind", "WindShort", "Zap", "Zoom", "test"
        };

        /// <summary>The inactive container that holds every prefab, so that none of them wakes itself.</summary>
        public static Transform Prefabs { get; private set; }

        /// <summary>Unloads whatever ran before, loads the main scene and runs it until it settles.</summary>
        public static void Start() {
            Runner.UnloadAll();
            Runner.LoadScene(Build);
            // Settle runs at most 600 frames, so a tween that never ends does not hang the start.
            Driver.Settle();
        }

        /// <summary>An object under its parent, whose components wake as they are added when the parent is active.</summary>
        public static GameObject Obj(string name, Transform parent, params Type[] components) {
            // A RectTransform has to be given to the GameObject constructor, where it takes the
            // place of the plain Transform. The loop below skips every Transform type, since
            // AddComponent cannot add one.
            var rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            var obj = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            // Parenting happens before any component is added, so each component wakes according
            // to the parent's active state. Passing false keeps the default local position,
            // rotation and scale rather than the world ones.
            obj.transform.SetParent(parent, false);
            foreach (var type in components) {
                if (!typeof(Transform).IsAssignableFrom(type)) {
                    obj.AddComponent(type);
                }
            }
            return obj;
        }

        public static GameObject Ui(string name, Transform parent, params Type[] components) {
            var types = new List<Type>(components);
            // Putting RectTransform first is all that makes a UI object. A caller that also lists
            // RectTransform causes no harm, because Obj skips Transform types.
            types.Insert(0, typeof(RectTransform));
            return Obj(name, parent, types.ToArray());
        }

        /// <summary>A blank placeholder for missing art.</summary>
        public static Sprite Blank(string name, int width = 64, int height = 64) {
            // The texture is new and unfilled. The pivot Vector2.zero puts the sprite's origin at
            // its bottom-left corner, and the default 64 by 64 pixels give a 0.64-unit sprite at
            // Unity's default 100 pixels per unit.
            var sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), Vector2.zero);
            sprite.name = name;
            return sprite;
        }

        /// <summary>A world object with a blank sprite and a box collider, where a prefab has its art.</summary>
        public static GameObject Piece(string name, Transform parent, float x, float y, params Type[] components) {
            var types = new List<Type> { typeof(SpriteRenderer), typeof(BoxCollider2D) };
            // Types already in the list are dropped, so a caller naming SpriteRenderer or
            // BoxCollider2D does not get a second one.
            types.AddRange(Array.FindAll(components, type => !types.Contains(type)));
            var obj = Obj(name, parent, types.ToArray());
            // The position is local to the parent. For example, a door at -0.55 sits left of its
            // level's origin wherever the level is placed.
            obj.transform.localPosition = new Vector3(x, y, 0f);
            obj.GetComponent<SpriteRenderer>().sprite = Blank(name);
            return obj;
        }

        public static TextMeshProUGUI Label(string name, Transform parent, string key) {
            var label = Ui(name, parent, typeof(TextMeshProUGUI), typeof(UILabel));
            // The translation key is set on UILabel after the component is added. The
            // TextMeshProUGUI text itself is left unset here.
            label.GetComponent<UILabel>().translationKey = key;
            return label.GetComponent<TextMeshProUGUI>();
        }

        public static GameObject UiButton(string name, Transform parent, string key, params Type[] components) {
            var types = new List<Type>(components);
            // Image and UIButton go first, so they are added before any caller-supplied component
            // that may look for them.
            types.InsertRange(0, new[] { typeof(Image), typeof(UIButton) });
            var button = Ui(name, parent, types.ToArray());
            button.GetComponent<Image>().sprite = Blank(name);
            // A null key gives a button with no Label child. The language buttons use this and add
            // their own label.
            if (key != null) {
                Label("Label", button.transform, key);
            }
            return button;
        }

        /// <summary>A button whose click calls a method of a scene object, as the scene file wires it.</summary>
        public static GameObject UiButton(string name, Transform parent, string key, UnityAction onClick) {
            var button = UiButton(name, parent, key, typeof(Button));
            // The click is bound to the given method of the object that was just built.
            button.GetComponent<Button>().onClick.AddPersistentListener(onClick);
            return button;
        }

        private static T Prefab<T>(string name, params Type[] components) where T : Component {
            var types = new List<Type>(components);
            types.Add(typeof(T));
            // T is added after the extra types. For example, the Hover's Image already exists when
            // UIHover is added. The object is parented to the inactive Prefabs container.
            return Ui(name, Prefabs, types.ToArray()).GetComponent<T>();
        }

        private static GameObject Checkmark(Transform parent) {
            var mark = Ui("Checkmark", parent, typeof(Image));
            mark.GetComponent<Image>().sprite = Blank("Checkmark");
            return mark;
        }

        private static void Build() {
            // Prefabs must exist and be inactive before BuildGameManager and the prefab builders
            // run, because they all parent objects under it.
            Prefabs = new GameObject("Prefabs").transform;
            Prefabs.gameObject.SetActive(false);

            var camera = new GameObject("Main Camera", typeof(Camera), typeof(StretchCamera), typeof(ScreenShotter));
            // A z of -10 puts the camera in front of the pieces at z 0, looking along +z.
            camera.transform.position = new Vector3(0f, 0f, -10f);

            new GameObject("EventsManager", typeof(EventsManager));
            BuildGameManager();
            new GameObject("UIManager", typeof(UIManager));
            var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            // Eight audio sources are requested up front.
            audio.initialSourcesCount = 8;
            audio.sounds = Array.ConvertAll(Sounds, name => new AudioRecordData {
                name = name, clip = AudioClip.Create(name, 44100, 1, 44100, false), global = name.StartsWith("UI")
            });
            new GameObject("LanguageManager", typeof(LanguageManager));
            new GameObject("AdsManager", typeof(AdsManager));

            var canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
            Ui("FPS", canvas, typeof(TextMeshProUGUI), typeof(FPSLogger));

            var engine = new GameObject("Engine").AddComponent<Engine>();
            foreach (var prefab in new[] {
                MenuScreen(), GameScreen(), Hover(), PauseDialog(), HelpDialog(),
                RateDialog(), LastLevelDialog(), LevelsDialog(), LanguageDialog(), QuitDialog(), Gates(), Tutorial()
            }) {
                // Every element gets the path "Canvas", the name of the root object made above.
                engine.elements.Add(new Engine.Element { path = "Canvas", prefab = prefab });
            }
        }

        private static void BuildGameManager() {
            var game = new GameObject("GameManager").AddComponent<GameManager>();
            game.maxLevelId = LevelCount;
            var corridor = Piece("Corridor", Prefabs, 0f, 0f, typeof(Corridor));
            // The corridor's collider is set to 2 by 3 units rather than left at its default size.
            corridor.GetComponent<BoxCollider2D>().size = new Vector2(2f, 3f);
            game.corridorPrefab = corridor.GetComponent<Corridor>();
            var types = (LevelController.LevelType[]) Enum.GetValues(typeof(LevelController.LevelType));
            // There is one portal entry per LevelType value, all with the same position and scale.
            game.portalsData = Array.ConvertAll(types, type => new LevelController.PortalTransformData {
                levelType = type, position = new Vector3(0f, -0.2f, 0.5f), scale = Vector3.one
            });
            for (var id = 1; id <= LevelCount; id++) {
                // D3 pads the id to three digits, so id 7 gives "Levels/Level007".
                var path = string.Format("Levels/Level{0:D3}", id);
                game.levels.Add(new LevelData { path = path });
                // Level types cycle through the enum by id modulo its length. If LevelType had
                // three values, id 1 would take types[1], id 3 would take types[0] and id 4 would
                // take types[1] again.
                var level = Level(string.Format("Level{0:D3}", id), types[id % types.Length]);
                if (id == 1) {
                    // Only level 1 gets a Ring piece, carrying Level001Ring.
                    Piece("Ring", level.transform, 1.6f, 0.2f, typeof(Level001Ring));
                }
                // The prefab is registered under the same path that the LevelData above holds.
                Runner.RegisterResource(path, level.gameObject);
            }
        }

        /// <summary>A placeholder level: a LevelController with its two doors.</summary>
        public static LevelController Level(string name, LevelController.LevelType type) {
            var level = Obj(name, Prefabs, typeof(LevelController)).GetComponent<LevelController>();
            level.type = type;
            level.doorLeft = Piece("DoorLeft", level.transform, -0.55f, 0f).transform;
            // The two doors sit 0.55 units either side of the level's origin.
            level.doorRight = Piece("DoorRight", level.transform, 0.55f, 0f).transform;
            return level;
        }

        private static GameObject MenuScreen() {
            var menu = Prefab<UIMenuScreen>("Menu");
            menu.type = UIScreen.Type.Menu;
            // Play, MoreGames and Rate call menu methods directly. Levels, Language and Quit open
            // dialogs through UIShowDialogButton and its type.
            UiButton("Play", menu.transform, "MenuContinue", menu.Continue);
            UiButton("Levels", menu.transform, "MenuLevels", typeof(UIShowDialogButton)).GetComponent<UIShowDialogButton>().type = UIDialog.Type.Levels;
            UiButton("MoreGames", menu.transform, "MenuMoreGames", menu.More);
            UiButton("Language", menu.transform, "MenuLanguage", typeof(UIShowDialogButton)).GetComponent<UIShowDialogButton>().type = UIDialog.Type.Language;
            UiButton("Rate", menu.transform, "MenuRate", menu.Rate);
            UiButton("Quit", menu.transform, "MenuQuit", typeof(UIShowDialogButton)).GetComponent<UIShowDialogButton>().type = UIDialog.Type.Quit;
            return menu.gameObject;
        }

        private static GameObject GameScreen() {
            var screen = Prefab<UIScreen>("Game");
            screen.type = UIScreen.Type.Game;
            var inventory = Ui("Inventory", screen.transform, typeof(UIInventory)).GetComponent<UIInventory>();
            inventory.levelName = Ui("LevelName", inventory.transform, typeof(Text)).GetComponent<Text>();
            // There are six cells. Each starts with its Icon image disabled and its Selection
            // object inactive.
            for (var i = 0; i < 6; i++) {
                var cell = Ui("Cell" + i, inventory.transform, typeof(UICell)).GetComponent<UICell>();
                cell.entityIconComponent = Ui("Icon", cell.transform, typeof(Image)).GetComponent<Image>();
                cell.entityIconComponent.enabled = false;
                cell.selectionView = Ui("Selection", cell.transform, typeof(Image));
                cell.selectionView.SetActive(false);
                inventory.cells.Add(cell);
            }
            Ui("LevelId", screen.transform, typeof(TextMeshProUGUI), typeof(UILevelIdLabel));
            UiButton("Pause", screen.transform, "InventoryMenu", typeof(UIShowDialogButton)).GetComponent<UIShowDialogButton>().type = UIDialog.Type.Pause;
            UiButton("Help", screen.transform, "InventoryHelp", typeof(UIShowDialogButton)).GetComponent<UIShowDialogButton>().type = UIDialog.Type.Help;
            return screen.gameObject;
        }

        private static GameObject Hover() {
            var hover = Prefab<UIHover>("Hover", typeof(Image));
            // The Hover image is made fully transparent.
            hover.GetComponent<Image>().color = Color.clear;
            return hover.gameObject;
        }

        private static GameObject PauseDialog() {
            var dialog = Prefab<UIPauseDialog>("PauseDialog");
            dialog.type = UIDialog.Type.Pause;
            Label("Title", dialog.transform, "DialogPauseTitle");
            UiButton("Continue", dialog.transform, "DialogContinue", dialog.Continue);
            UiButton("Restart", dialog.transform, "DialogRestart", dialog.Restart);
            var skip = UiButton("Skip", dialog.transform, "DialogSkip", dialog.Skip);
            // The video icon is a child of the Skip button.
            dialog.videoAdsIcon = Ui("VideoIcon", skip.transform, typeof(Image));
            UiButton("Menu", dialog.transform, "DialogMenu", dialog.Menu);
            var sounds = UiButton("Sounds", dialog.transform, "DialogSounds", typeof(UISoundsSwitcher));
            // Each switcher gets its own Checkmark child as its check mark view.
            sounds.GetComponent<UISoundsSwitcher>().checkMarkView = Checkmark(sounds.transform);
            var tutorial = UiButton("Tutorial", dialog.transform, "TutorialShowSwitcher", typeof(UITutorialSwitcher));
            tutorial.GetComponent<UITutorialSwitcher>().checkMarkView = Checkmark(tutorial.transform);
            return dialog.gameObject;
        }

        private static GameObject HelpDialog() {
            var dialog = Prefab<UIHelpDialog>("HelpDialog");
            dialog.type = UIDialog.Type.Help;
            Label("Title", dialog.transform, "DialogHelpTitle");
            Label("Description", dialog.transform, "DialogHelpDescription");
            // Placeholder addresses: the scene file that held the real ones is not here.
            UiButton("Community", dialog.transform, null, typeof(UIExternalLink)).GetComponent<UIExternalLink>().url = "https://example.com/community";
            Label("MoreGames", dialog.transform, "DialogMoreGames");
            var challenge = UiButton("Challenge", dialog.transform, "DialogMoreGamesChallenge", typeof(UIMarketLink)).GetComponent<UIMarketLink>();
            challenge.bundleId = "com.example.challenge";
            challenge.utmSource = "help_dialog";
            var puzzles = UiButton("Puzzles", dialog.transform, "DialogMoreGamesPuzzles", typeof(UIMarketLink)).GetComponent<UIMarketLink>();
            puzzles.bundleId = "com.example.puzzles";
            puzzles.utmSource = "help_dialog";
            UiButton("Continue", dialog.transform, "DialogContinue", dialog.Continue);
            return dialog.gameObject;
        }

        private static GameObject RateDialog() {
            var dialog = Prefab<UIRateDialog>("RateDialog");
            dialog.type = UIDialog.Type.Rate;
            Label("Description", dialog.transform, "DialogRateDescription");
            UiButton("Rate", dialog.transform, "DialogRateRate", dialog.Rate);
            UiButton("Later", dialog.transform, "DialogRateLater", dialog.Later);
            return dialog.gameObject;
        }

        // The last-level and language dialogs have no class of their own; their Continue only hides them.
        private static GameObject LastLevelDialog() {
            var dialog = Prefab<UIHelpDialog>("LastLevelDialog");
            dialog.type = UIDialog.Type.LastLevel;
            Label("Title", dialog.transform, "DialogLastLevelTitle");
            Label("Description", dialog.transform, "DialogLastLevelDescription");
            UiButton("Continue", dialog.transform, "DialogContinue", dialog.Continue);
            return dialog.gameObject;
        }

        private static GameObject LevelsDialog() {
            var dialog = Prefab<UILevelsDialog>("LevelsDialog");
            dialog.type = UIDialog.Type.Levels;
            Label("Title", dialog.transform, "DialogLevelsTitle");
            // Buttons is the empty container. The LevelButton below is a separate prefab under
            // Prefabs, given to the dialog as levelButtonPrefab.
            dialog.levelButtonsContainer = Ui("Buttons", dialog.transform).transform;
            var button = Prefab<UILevelButton>("LevelButton", typeof(Image), typeof(UIButton));
            button.openedSprite = Blank("LevelOpened");
            button.closedSprite = Blank("LevelClosed");
            button.openedColor = Color.white;
            // Closed levels are tinted mid grey, and opened ones keep white.
            button.closedColor = new Color(0.5f, 0.5f, 0.5f);
            button.completedCheckmark = Checkmark(button.transform);
            button.label = Ui("Label", button.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            dialog.levelButtonPrefab = button.gameObject;
            UiButton("Continue", dialog.transform, "DialogContinue", dialog.Continue);
            return dialog.gameObject;
        }

        private static GameObject LanguageDialog() {
            var dialog = Prefab<UIHelpDialog>("LanguageDialog");
            dialog.type = UIDialog.Type.Language;
            Label("Title", dialog.transform, "DialogLanguageTitle");
            // Only English and Russian get buttons. Their labels are set as literal text, not
            // through translation keys.
            foreach (var language in new[] { SystemLanguage.English, SystemLanguage.Russian }) {
                var button = UiButton(language.ToString(), dialog.transform, null, typeof(UILanguageButton));
                Ui("Label", button.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = language == SystemLanguage.English ? "English" : "Русский";
                var languageButton = button.GetComponent<UILanguageButton>();
                languageButton.language = language;
                // Each language button gets its own Checkmark child as its mark.
                languageButton.mark = Checkmark(button.transform);
            }
            UiButton("Continue", dialog.transform, "DialogContinue", dialog.Continue);
            return dialog.gameObject;
        }

        private static GameObject QuitDialog() {
            var dialog = Prefab<UIQuitDialog>("QuitDialog");
            dialog.type = UIDialog.Type.Quit;
            Label("Title", dialog.transform, "DialogQuitTitle");
            Label("Description", dialog.transform, "DialogQuitDescription");
            UiButton("Yes", dialog.transform, "DialogQuitYes", dialog.Quit);
            UiButton("No", dialog.transform, "DialogQuitNo", dialog.Continue);
            return dialog.gameObject;
        }

        private static GameObject Gates() {
            var gates = Prefab<UIGates>("Gates");
            // The UIGates component starts disabled, and both gate images start inactive.
            gates.enabled = false;
            gates.gateTop = Ui("GateTop", gates.transform, typeof(Image)).GetComponent<RectTransform>();
            gates.gateBottom = Ui("GateBottom", gates.transform, typeof(Image)).GetComponent<RectTransform>();
            gates.gateTop.gameObject.SetActive(false);
            gates.gateBottom.gameObject.SetActive(false);
            // The hint and continue parts are children of GateBottom, so they show and hide with
            // it.
            gates.hintLabel = Ui("Hint", gates.gateBottom, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            gates.continueLabel = Label("ContinueLabel", gates.gateBottom, "TapToContinue").gameObject;
            gates.continuePointer = Ui("ContinuePointer", gates.gateBottom, typeof(Image));
            UiButton("PrevHint", gates.gateBottom, null, gates.PrevHint);
            // Six hint keys, Hint00 to Hint05.
            gates.hints = new[] { "Hint00", "Hint01", "Hint02", "Hint03", "Hint04", "Hint05" };
            return gates.gameObject;
        }

        private static GameObject Tutorial() {
            var tutorial = Prefab<UITutorialController>("Tutorial");
            // States starts empty. The state objects are built under Prefabs instead and listed in
            // tutorial.states.
            tutorial.container = Ui("States", tutorial.transform).transform;
            for (var i = 0; i < Tutorials.GetLength(0); i++) {
                // GetLength(0) is the number of rows, eleven here. Each state gets a CanvasGroup,
                // a translated message and a Continue button carrying UITutorialContinue.
                var state = Ui(Tutorials[i, 0], Prefabs, typeof(CanvasGroup));
                Label("Message", state.transform, Tutorials[i, 1]);
                UiButton("Continue", state.transform, "TutorialContinue", typeof(UITutorialContinue));
                tutorial.states.Add(new UITutorialState { name = Tutorials[i, 0], prefab = state });
            }
            return tutorial.gameObject;
        }
    }
}

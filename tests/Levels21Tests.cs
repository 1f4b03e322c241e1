/*
 * Ten xUnit facts cover levels 21 to 30; each builds its level through Layout, loads it, and
 * checks Unsolved after a partial or wrong input and Solved after the right one. Puzzle parts and
 * their controller point at each other: the controller holds an array of parts and each part holds
 * the controller. Where the level's scene would wire a click, Layout.OnClick adds a Button to the
 * object and a persistent listener to its onClick. Levels 27, 28 and 30 also check state after
 * Solved, through Live.
 */
using Game.Components;
using Game.Host;
using Game.Levels.Level021;
using Game.Levels.Level022;
using Game.Levels.Level023;
using Game.Levels.Level024;
using Game.Levels.Level025;
using Game.Levels.Level026;
using Game.Levels.Level027;
using Game.Levels.Level028;
using Game.Levels.Level029;
using Game.Levels.Level030;
using UnityEngine;
using Xunit;
using static Game.Tests.Layout;

namespace Game.Tests {
    /// <summary>Levels 21-30.</summary>
    public class Levels21Tests : GameTest {
        [Fact]
        public void Level021() {
            var l = new Layout(21);
            // The puzzle starts inactive at y 10 and the frame's click calls ShowPuzzle; the
            // circles are children of the puzzle.
            var puzzle = l.Add<Level021Controller>("Puzzle", 0f, 10f);
            puzzle.gameObject.SetActive(false);
            puzzle.frameSpriteRenderer = l.Add<SpriteRenderer>("Frame", 0f, 0f);
            puzzle.frameCollider = puzzle.frameSpriteRenderer.GetComponent<Collider2D>();
            OnClick(puzzle.frameSpriteRenderer, puzzle.ShowPuzzle);
            puzzle.circles = new Level021Circle[2];
            for (var i = 0; i < 2; i++) {
                puzzle.circles[i] = l.Add<Level021Circle>("Circle" + i, puzzle, i * 2f - 1f, 0f);
                puzzle.circles[i].controller = puzzle;
                // Circle i starts turned by 90° × (i + 1): 90° for Circle0 and 180° for Circle1.
                // Circle0 is spun once and Circle1 twice by -90°, a count matching each start in
                // quarter turns, with Unsolved after Circle1's first spin.
                puzzle.circles[i].transform.localRotation = Quaternion.Euler(0f, 0f, 90f * (i + 1));
            }
            l.Load();
            Tap("Frame");
            Spin("Circle0", 0f, -90f, 0.5f);
            Spin("Circle1", 0f, -90f, 0.5f);
            Unsolved(21);
            Spin("Circle1", 0f, -90f, 0.5f);
            Solved(21);
        }

        [Fact]
        public void Level022() {
            var l = new Layout(22);
            var controller = l.Add<Level022Controller>("Controller", 0f, 3f);
            var buttons = new Level022Button[3];
            for (var i = 0; i < 3; i++) {
                buttons[i] = l.Add<Level022Button>("Button" + i, i - 1f, 0f);
                buttons[i].controller = controller;
            }
            // The sequence is Button2, Button0, Button1; the first try taps Button2 then Button1,
            // which breaks it, and Button2 must still be hittable before the full sequence is
            // tapped.
            controller.sequence = new[] { buttons[2], buttons[0], buttons[1] };
            l.Load();
            Tap("Button2");
            Tap("Button1");
            Assert.True(Runner.Hittable(Find("Button2")));
            Tap("Button2");
            Tap("Button0");
            Tap("Button1");
            Solved(22);
        }

        [Fact]
        public void Level023() {
            var l = new Layout(23);
            var controller = l.Add<Level023Controller>("Controller", 0f, 3f);
            controller.fieldTransform = controller.transform;
            controller.cells = new Level023Cell[2];
            for (var i = 0; i < 2; i++) {
                var cell = controller.cells[i] = l.Add<Level023Cell>("Cell" + i, i - 0.5f, 0f);
                cell.controller = controller;
                cell.requiredElement = l.Add<Transform>("Element" + i, controller.cells[i]);
            }
            // Each cell starts with the other cell's required element, so the two are swapped;
            // Cell0 is tapped three times and Cell1 once before Solved.
            controller.cells[0].currentElement = controller.cells[1].requiredElement;
            controller.cells[1].currentElement = controller.cells[0].requiredElement;
            l.Load();
            Tap("Level023/Cell0");
            Tap("Level023/Cell0");
            Tap("Level023/Cell0");
            Tap("Level023/Cell1");
            Solved(23);
        }

        [Fact]
        public void Level024() {
            var l = new Layout(24);
            var controller = l.Add<Level024Controller>("Controller", 0f, 3f);
            controller.hover = controller.transform;
            var cell = l.Add<Level024Cell>("Cell", 0f, 0f);
            controller.cells = new[] { cell };
            cell.controller = controller;
            cell.symbols = new[] { Scene.Blank("Sun"), Scene.Blank("Moon"), Scene.Blank("Star") };
            // requiredSymbolID 1 picks Moon from the symbols array; Left is the button with
            // leftDirection set, and the taps go Right, Left (unsolved), Left (solved).
            cell.requiredSymbolID = 1;
            cell.buttonsStates = new[] { Scene.Blank("Up"), Scene.Blank("Down") };
            cell.activeSpriteRenderer = l.Add<SpriteRenderer>("Active", cell);
            cell.sideSpriteRenderer = l.Add<SpriteRenderer>("Side", cell, 1.5f);
            cell.activeIcon = cell.activeSpriteRenderer.transform;
            cell.sideIcon = cell.sideSpriteRenderer.transform;
            var left = l.Add<Level024Button>("Left", -1f, -1f);
            var right = l.Add<Level024Button>("Right", 1f, -1f);
            left.leftDirection = true;
            left.cell = right.cell = cell;
            cell.buttonsRenderers = new[] { left.GetComponent<SpriteRenderer>(), right.GetComponent<SpriteRenderer>() };
            cell.buttonsColliders = new[] { left.GetComponent<Collider2D>(), right.GetComponent<Collider2D>() };
            l.Load();
            Tap("Right");
            Tap("Left");
            Unsolved(24);
            Tap("Left");
            Solved(24);
        }

        [Fact]
        public void Level025() {
            var l = new Layout(25);
            // The controller object is itself named Picture and is the tap target that opens the
            // field; Field starts inactive at y 10 and holds the zodiacs and Close.
            var controller = l.Add<Level025Controller>("Picture", 0f, 0f);
            controller.field = l.Add<Transform>("Field", 0f, 10f);
            controller.field.gameObject.SetActive(false);
            controller.shadowRenderer = l.Add<SpriteRenderer>("Shadow", 0f, 0f);
            controller.elements = new Level025Zodiac[3];
            for (var i = 0; i < 3; i++) {
                controller.elements[i] = l.Add<Level025Zodiac>("Zodiac" + i, controller.field, i * 2f - 2f, 0f);
                controller.elements[i].controller = controller;
            }
            // Only Zodiac0 gets a required value, 1, while the others keep their field default;
            // Zodiac0 turns 30° and Zodiac1 210°, and the level stays unsolved until Zodiac2 turns
            // -60°.
            controller.elements[0].requiredValue = 1;
            l.Add<Level025Close>("Close", controller.field, 2f, 3f).controller = controller;
            l.Load();
            Tap("Picture");
            Tap("Close");
            // Close must hide the field before the picture is tapped a second time.
            Assert.False(Find("Field"));
            Tap("Picture");
            Spin("Zodiac0", 0f, 30f, 0.3f);
            Spin("Zodiac1", 0f, 210f, 1f);
            Unsolved(25);
            Spin("Zodiac2", 0f, -60f, 0.5f);
            Solved(25);
        }

        [Fact]
        public void Level026() {
            var l = new Layout(26);
            l.Keyboard("2580");
            l.Add<Level026Keyboard>("Panel", 0f, -1f).displayTransform = l.Add<Transform>("Display", 0f, 2f);
            var roll = l.Add<Level026RollButton>("Roll", 0f, -2f);
            roll.dragTargets = new[] { l.Add<Transform>("Target0", -1f, 0f), l.Add<Transform>("Target1", 1f, 0f) };
            // Array.ConvertAll builds one SpriteRenderer per drag target in the same order, so
            // targetsRenderers[i] belongs to dragTargets[i].
            roll.targetsRenderers = System.Array.ConvertAll(roll.dragTargets, target => target.GetComponent<SpriteRenderer>());
            var box = l.Add<Level026Box>("Box", 0f, 3f);
            box.rollButtonController = roll;
            box.indicators = new[] { l.Add<SpriteRenderer>("Indicator0", box), l.Add<SpriteRenderer>("Indicator1", box) };
            OnClick(l.Add<Transform>("SwitchRight", 1f, 3f), box.SwitchRight);
            l.Load();
            Tap("SwitchRight");
            // After the SwitchRight click, the second indicator's local x scale must be 1.5.
            Assert.Equal(1.5f, Live<Transform>("Indicator1").localScale.x);
            var stick = Find("Roll");
            // The roll is pressed at its centre, moved down by 1 over 0.2 seconds, held for 0.5
            // seconds and released at its position as read at that point with the second Release
            // argument false; Target1 must then lie below local y -0.5.
            Driver.Press(stick, stick.transform.position);
            Driver.Move(stick.transform.position, stick.transform.position + Vector3.down, 0.2f);
            Driver.Wait(0.5f);
            Driver.Release(stick.transform.position, false);
            Assert.True(Live<Transform>("Target1").localPosition.y < -0.5f);
            Tap("Panel");
            Type("2580");
            Solved(26);
        }

        [Fact]
        public void Level027() {
            var l = new Layout(27);
            var controller = l.Add<Level027Controller>("Controller", 0f, 3f);
            controller.letters = new Level027Letter[2];
            for (var i = 0; i < 2; i++) {
                var letter = controller.letters[i] = l.Add<Level027Letter>("Letter" + i, i - 1f, -2f);
                letter.controller = controller;
                letter.linkedLetter = l.Add<Transform>("Placed" + i, i - 0.5f, 2f);
                // Each letter's placed copy starts inactive at (i - 0.5, 2); tapping the first
                // letter must not solve, tapping the second must.
                letter.linkedLetter.gameObject.SetActive(false);
            }
            l.Load();
            Tap("Letter0");
            Unsolved(27);
            Tap("Letter1");
            Solved(27);
            // This reads the world position of Placed0 after Solved, not its local one.
            Assert.Equal(new Vector3(-0.5f, 3.4f, 0f), Live<Transform>("Placed0").position);
        }

        [Fact]
        public void Level028() {
            var l = new Layout(28);
            var revolver = l.Add<Entity>("Revolver", -2f, 0f);
            // The revolver starts inactive and belongs to the drawer, which is tapped before the
            // revolver is picked.
            revolver.gameObject.SetActive(false);
            l.Add<Level028Box>("Drawer", -2f, 0f).revolver = revolver.gameObject;
            var bullet = l.Add<Entity>("Bullet", 2f, -2f);
            // Bullet and Loaded start with their colliders off; the bullet's collider is in the
            // watcher's list, and Loaded is what the revolver and the bullet combine into.
            bullet.GetComponent<Collider2D>().enabled = false;
            var watcher = l.Add<Level028Revolver>("Watcher", 0f, 3f);
            watcher.emptyRevolverEntity = revolver;
            watcher.bulletsColliders = new[] { bullet.GetComponent<Collider2D>() };
            var loaded = l.Add<Entity>("Loaded", 0f, 4f);
            loaded.GetComponent<Collider2D>().enabled = false;
            revolver.combineWith = new[] { bullet };
            revolver.combineResult = bullet.combineResult = loaded;
            var controller = l.Add<Level028Controller>("Controller", 0f, 4f);
            var locks = controller.locks = new[] { l.Add<Level028Lock>("Lock", 1f, 0f) };
            locks[0].entities = new[] { loaded };
            locks[0].emptyRevolverEntity = revolver;
            locks[0].revolverContainer = l.Add<Animator>("Shooting", 0f, 0f).transform;
            locks[0].revolverAnimator = locks[0].revolverContainer.GetComponent<Animator>();
            locks[0].revolverContainer.gameObject.SetActive(false);
            locks[0].controller = controller;
            l.Load();
            Tap("Drawer");
            Tap("Revolver");
            Tap("Inventory/Cell0");
            // Using the empty revolver on the lock must not solve; the loaded one from combining
            // Cell1 with Cell0 does, and afterwards Cell0 must hold an entity named Revolver.
            Tap("Lock");
            Unsolved(28);
            Tap("Bullet");
            Tap("Inventory/Cell1");
            Tap("Inventory/Cell0");
            Tap("Lock");
            Solved(28);
            Assert.Equal("Revolver", Live<UI.Inventory.UICell>("Inventory/Cell0").GetEntity().name);
        }

        [Fact]
        public void Level029() {
            var l = new Layout(29);
            var water = l.Add<Level029Water>("Water", -1.5f, 2f);
            water.waterColor = Level029Water.WaterColor.Blue;
            // The single recipe makes green from blue and yellow, and the cups want one green.
            water.recipes = new[] { new Level029Water.Recipe { ingredientFirst = Level029Water.WaterColor.Blue, ingredientSecond = Level029Water.WaterColor.Yellow, result = Level029Water.WaterColor.Green } };
            var cups = l.Add<Level029Cups>("Cups", 1.5f, 2f);
            cups.sequence = new[] { Level029Water.WaterColor.Green };
            cups.particles = new[] { l.Add<ParticleSystem>("Steam", cups) };
            foreach (var name in new[] { "Ladle", "Yellow" }) {
                var bottle = l.Add<Level029Bottle>(name, name == "Ladle" ? -1f : 1f, -2f);
                bottle.water = water.transform;
                bottle.cups = cups.transform;
                bottle.waterController = water;
                bottle.cupsController = cups;
                // Ladle starts empty and Yellow holds yellow water.
                bottle.empty = name == "Ladle";
                bottle.waterColor = name == "Ladle" ? Level029Water.WaterColor.Empty : Level029Water.WaterColor.Yellow;
            }
            l.Load();
            // Both offsets, added to the ladle's start at (-1, -2), land on the water at (-1.5, 2)
            // and on the cups at (1.5, 2); Yellow's offset (-2.5, 4) from (1, -2) also lands on
            // the water.
            Drag("Ladle", -0.5f, 4f);
            Drag("Ladle", 2.5f, 4f);
            // Carrying plain blue water to the cups must not solve; after yellow is poured in, the
            // same two ladle drags do.
            Unsolved(29);
            Drag("Yellow", -2.5f, 4f);
            Drag("Ladle", -0.5f, 4f);
            Drag("Ladle", 2.5f, 4f);
            Solved(29);
        }

        [Fact]
        public void Level030() {
            var l = new Layout(30);
            var controller = l.Add<Level030Controller>("Controller", 0f, 3f);
            controller.chainCollider = l.Add<Level030Chain>("Chain", 2f, 1f).GetComponent<Collider2D>();
            controller.chainCollider.GetComponent<Level030Chain>().controller = controller;
            // There are two puzzle steps, each with a requirements array of three ints.
            controller.puzzleSteps = new[] {
                new Level030Controller.StepData { requirements = new[] { 1, 0, 0 } },
                new Level030Controller.StepData { requirements = new[] { 0, 1, 1 } }
            };
            foreach (var color in new[] { "Red", "Blue" }) {
                var button = l.Add<Level030StoneButton>(color, color == "Red" ? -1f : 1f, -1f);
                button.color = color == "Red" ? Level030Controller.PuzzleColor.Red : Level030Controller.PuzzleColor.Blue;
                button.controller = controller;
            }
            l.Load();
            // Blue and Red are tapped with Chain taps between them; then both stones are pressed
            // at once with fingers 0 and 1 and released with the second Release argument true.
            Tap("Blue");
            Tap("Chain");
            Tap("Red");
            Tap("Chain");
            Tap("Blue");
            GameObject red = Find("Red"), blue = Find("Blue");
            Driver.Press(red, red.transform.position);
            Driver.Press(blue, blue.transform.position, 1);
            Driver.Release(red.transform.position, true);
            Driver.Release(blue.transform.position, true, 1);
            // That double press leaves the level unsolved until the chain is tapped; one more
            // chain tap after Solved must leave the chain's collider disabled.
            Unsolved(30);
            Tap("Chain");
            Solved(30);
            Tap("Chain");
            Assert.False(Live<Collider2D>("Chain").enabled);
        }
    }
}

/*
 * Tests levels 41 to 50 the same way: each builds the level's objects with Layout, links them by
 * hand, calls Load, then plays through with taps, drags, spins and inventory use, checking Solved
 * or Unsolved along the way. The inventory steps follow a fixed order: an item tapped in the scene
 * is expected in the first free Inventory cell, and tapping that cell before a target uses the
 * item there. Drag offsets are treated as added to the object's current position, so the targets
 * below are worked out from the starting coordinates. Button and cell names are built from loop
 * indexes or enum names, and the taps refer to them by those names.
 */
using Game.Behaviours;
using Game.Components;
using Game.Host;
using Game.Levels.Level002;
using Game.Levels.Level025;
using Game.Levels.Level041;
using Game.Levels.Level042;
using Game.Levels.Level043;
using Game.Levels.Level044;
using Game.Levels.Level045;
using Game.Levels.Level046;
using Game.Levels.Level047;
using Game.Levels.Level048;
using Game.Levels.Level049;
using Game.Levels.Level050;
using UnityEngine;
using Xunit;
using static Game.Tests.Layout;

namespace Game.Tests {
    /// <summary>Levels 41-50.</summary>
    public class Levels41Tests : GameTest {
        /// <summary>
        /// The skull is tapped first, the cap opens to reveal the key, the chest is dragged and
        /// opened with the key, and the ring from the chest goes to the skull before the chain is
        /// pulled.
        /// </summary>
        [Fact]
        public void Level041() {
            var l = new Layout(41);
            var cap = l.Add<Level041Cap>("Cap", -2f, 0f);
            // The key is a child of the opened-cap object, which starts wrapped in Hidden.
            cap.openedCap = Hidden(l.Add<Transform>("OpenedCap", -2f, 0f)).gameObject;
            var key = l.Add<Entity>("Key", cap.openedCap.transform, 0f, 0f);
            // typeof(Level041Chest) adds the draggable part to the same object as the chest
            // entity; its drag range of 0 to 1.5 is set on that component.
            var chest = l.Add<Level041ChestEntity>("Chest", 0f, -1f, typeof(Level041Chest));
            chest.entities = new[] { key };
            chest.GetComponent<Level041Chest>().horizontalLimits = new Vector2(0f, 1.5f);
            chest.GetComponent<Level041Chest>().dragDirection = DragBehaviour.Direction.Horizontal;
            var ring = Hidden(l.Add<Entity>("Ring", chest));
            chest.ring = ring.gameObject;
            var skull = l.Add<Level041Skull>("Skull", 1f, 2f);
            skull.entities = new[] { ring };
            // The chain is a Level002Chain with its tutorial off, starting hidden, pulled
            // vertically within -0.5 to 1.
            var pull = Hidden(l.Add<Level002Chain>("Chain", 2f, 1f));
            pull.showTutorial = false;
            pull.dragDirection = DragBehaviour.Direction.Vertical;
            pull.verticalLimits = new Vector2(-0.5f, 1f);
            skull.chain = pull.gameObject;
            l.Load();
            Tap("Skull");
            Tap("Cap");
            Tap("Key");
            // +1 keeps the chest inside its 0 to 1.5 range.
            Drag("Chest", 1f, 0f);
            Tap("Inventory/Cell0");
            Tap("Chest");
            Tap("Ring");
            Tap("Inventory/Cell0");
            Tap("Skull");
            // From y 1, an offset of -1.5 reaches the lower limit of -0.5.
            Drag("Chain", 0f, -1.5f);
            Solved(41);
        }

        [Fact]
        public void Level042() {
            var l = new Layout(42);
            l.Keyboard("1905");
            var lensItem = Hidden(l.Add<Entity>("LensItem", -2f, 0f));
            var box = l.Add<Level042Box>("Box", -2f, 0f);
            box.lensEntity = lensItem;
            // The box moves between closed x -2 and opened x -1; after the lens is taken the test
            // expects it back at -2.
            box.openedPosition = -1f;
            box.closedPosition = -2f;
            var panel = l.Add<Level042Keyboard>("Panel", 0f, -2f);
            panel.lensEntity = lensItem;
            var area = l.Add<Level042Lens>("LensArea", 1f, 1f);
            area.lensMaterial = new Material();
            area.lens = Hidden(l.Add<Transform>("LensView", area)).gameObject;
            var activator = l.Add<Level042LensActivator>("Activator", 0f, 3f);
            activator.lensEntity = lensItem;
            activator.lensCollider = area.GetComponent<Collider2D>();
            activator.lensCollider.enabled = false;
            l.Load();
            Tap("Box");
            Tap("LensItem");
            Assert.Equal(-2f, Live<Transform>("Box").localPosition.x);
            Tap("Inventory/Cell0");
            // Dragging the lens area by (0.5, 0.5) must push the material's main texture offset
            // past 0.59 on both axes.
            Drag("LensArea", 0.5f, 0.5f);
            var offset = area.lensMaterial.GetTextureOffset("_MainTex");
            Assert.True(offset.x > 0.59f && offset.y > 0.59f);
            Tap("Panel");
            Type("1905");
            Solved(42);
            // Solving through the keypad is expected to use up the lens, leaving Cell0 empty.
            Assert.True(Live<UI.Inventory.UICell>("Inventory/Cell0").Empty());
        }

        [Fact]
        public void Level043() {
            var l = new Layout(43);
            var field = l.Add<Level043Field>("Field", 0f, 0f);
            field.shadowRenderer = l.Add<SpriteRenderer>("Shadow", 0f, 3f);
            // Cells are 0.87 apart from the origin (-2.088, -1.914): Golden sits in column 0, row
            // 3, at y = 3 * 0.87 - 1.914 = 0.696, and Blocker in column 2, at x = 2 * 0.87 - 2.088
            // = -0.348, on the same row.
            var golden = field.goldenBlock = l.Add<Level043Block>("Golden", field, -2.088f, 3 * 0.87f - 1.914f);
            golden.dragDirection = DragBehaviour.Direction.Horizontal;
            // cellID 18 and 20 are two apart, matching the size of 2 set below.
            golden.cellID = 18;
            var blocker = l.Add<Level043Block>("Blocker", field, 2 * 0.87f - 2.088f, 3 * 0.87f - 1.914f);
            blocker.dragDirection = DragBehaviour.Direction.Vertical;
            blocker.cellID = 20;
            field.blocks = new[] { golden, blocker };
            field.blocksColliders = new[] { golden.GetComponent<Collider2D>(), blocker.GetComponent<Collider2D>() };
            golden.size = blocker.size = 2;
            golden.field = blocker.field = field;
            l.Load();
            var boxedIn = Live<Transform>("Golden").localPosition;
            // Moving two cells right runs into Blocker, so cellID must stay 18 and x must match
            // the starting x to 3 decimals.
            Drag("Golden", 1.74f, 0f);
            Assert.Equal(18, Live<Level043Block>("Golden").cellID);
            Assert.Equal(boxedIn.x, Live<Transform>("Golden").localPosition.x, 3);
            // Blocker moves two cells down out of the row, after which Golden can travel four
            // cells, 3.48, to the right.
            Drag("Blocker", 0f, -1.74f);
            Drag("Golden", 3.48f, 0f);
            Solved(43);
        }

        [Fact]
        public void Level044() {
            var l = new Layout(44);
            var controller = l.Add<Level044Controller>("Controller", 0f, 3f);
            controller.shadow = l.Add<SpriteRenderer>("Shadow", 0f, 3f);
            // The left circle holds 1, 0 but needs 0, 1; the right circle holds 5, 6 and already
            // matches.
            var values = new[] { 1, 0, 5, 6 };
            var required = new[] { 0, 1, 5, 6 };
            var cells = new Level044Cell[4];
            for (var i = 0; i < 4; i++) {
                cells[i] = l.Add<Level044Cell>("Cell" + i, i - 1.5f, 0f);
                cells[i].digit = l.Add<Transform>("Digit", cells[i]);
                cells[i].digitValue = values[i];
                cells[i].requiredValue = required[i];
            }
            controller.circleLeft = new Level044Controller.Circle { cells = new[] { cells[0], cells[1] } };
            controller.circleRight = new Level044Controller.Circle { cells = new[] { cells[2], cells[3] } };
            foreach (var type in new[] { Level044Controller.CircleType.Left, Level044Controller.CircleType.Right }) {
                // type + "Button" gives LeftButton and RightButton from the enum names; the
                // buttons sit at x -1 and 1.
                var button = l.Add<Level044Button>(type + "Button", type == Level044Controller.CircleType.Left ? -1f : 1f, -2f);
                button.controller = controller;
                button.type = type;
            }
            l.Load();
            // Two turns of the two-cell right circle are expected to leave the level unsolved, and
            // one left turn to swap 1, 0 into 0, 1 and solve it.
            Tap("RightButton");
            Tap("RightButton");
            Unsolved(44);
            Tap("LeftButton");
            Solved(44);
        }

        [Fact]
        public void Level045() {
            var l = new Layout(45);
            var controller = l.Add<Level045Controller>("Controller", 0f, 3f);
            controller.cells = new Level045Cell[4];
            for (var i = 0; i < 4; i++) {
                controller.cells[i] = l.Add<Level045Cell>("Stone" + i, i - 1.5f, 0f);
                controller.cells[i].controller = controller;
            }
            for (var i = 0; i < 4; i++) {
                // i ^ 1 flips the lowest bit, pairing stone 0 with 1 and stone 2 with 3.
                controller.cells[i].linkedCell = controller.cells[i ^ 1];
            }
            l.Load();
            Tap("Stone0");
            Tap("Stone2");
            // After the mismatched taps on Stone0 and Stone2, Stone0 must still be hittable;
            // tapping all four in order then solves.
            Assert.True(Runner.Hittable(Find("Stone0")));
            for (var i = 0; i < 4; i++) {
                Tap("Stone" + i);
            }
            Solved(45);
        }

        [Fact]
        public void Level046() {
            var l = new Layout(46);
            var controller = l.Add<Level046Controller>("Controller", 0f, 3f);
            controller.levelTransform = l.Add<Transform>("Room", 0f, 0f);
            controller.shields = new Level046Shield[3];
            for (var i = 0; i < 3; i++) {
                controller.shields[i] = l.Add<Level046Shield>("Shield" + i, i - 1f, 1f);
                controller.shields[i].controller = controller;
            }
            // The required order is shields 1, 0, 2.
            controller.shieldsCombination = new[] { controller.shields[1], controller.shields[0], controller.shields[2] };
            l.Load();
            // A wrong first tap on Shield0 must not stop the full order 1, 0, 2 after it from
            // solving.
            Tap("Shield0");
            foreach (var i in new[] { 1, 0, 2 }) {
                Tap("Shield" + i);
            }
            Solved(46);
        }

        [Fact]
        public void Level047() {
            var l = new Layout(47);
            var controller = l.Add<Level047Controller>("Controller", 0f, 3f);
            controller.baseLeft = l.Add<Transform>("BaseLeft", -1f, 0f);
            controller.baseRight = l.Add<Transform>("BaseRight", 1f, 0f);
            var buttons = new Level047Button[4];
            for (var i = 0; i < 4; i++) {
                buttons[i] = l.Add<Level047Button>("Switch" + i, i - 1.5f, -1f);
                buttons[i].controller = controller;
            }
            // Switch 0 is linked to switch 2, and switch 3 to switch 1.
            buttons[0].linkedButtons = new[] { buttons[2] };
            buttons[3].linkedButtons = new[] { buttons[1] };
            controller.pairs = new Level047Controller.Pair[2];
            for (var i = 0; i < 2; i++) {
                var lighting = l.Add<Level047Lighting>("Lighting" + i, i - 0.5f, 1f, typeof(Animator));
                lighting.animator = lighting.GetComponent<Animator>();
                // Pair i takes switches 2i and 2i + 1, so pair 0 is switches 0 and 1 and pair 1 is
                // switches 2 and 3, each with its own lighting animator.
                controller.pairs[i] = new Level047Controller.Pair { buttonLeft = buttons[i * 2], buttonRight = buttons[i * 2 + 1], lighting = lighting.gameObject };
            }
            l.Load();
            // Tapping Switch1 twice must leave the level unsolved; Switch0 followed by Switch3
            // must solve it.
            Tap("Switch1");
            Tap("Switch1");
            Unsolved(47);
            Tap("Switch0");
            Tap("Switch3");
            Solved(47);
        }

        [Fact]
        public void Level048() {
            var l = new Layout(48);
            var controller = l.Add<Level048Controller>("Controller", 0f, 3f);
            controller.shadow = l.Add<SpriteRenderer>("Shadow", 0f, 3f);
            controller.circles = new Level048Controller.Circle[9];
            for (var c = 0; c < 9; c++) {
                var cells = new Level048Cell[2];
                for (var i = 0; i < 2; i++) {
                    // Cells are named Cell + circle + index, so circle 3, cell 1 is Cell31; digit
                    // and required value are both 2c + i, here 7, so every cell starts matching.
                    cells[i] = l.Add<Level048Cell>("Cell" + c + i, c * 0.6f - 2.4f, i - 1f);
                    cells[i].digit = l.Add<Transform>("Digit", cells[i]);
                    cells[i].digitValue = cells[i].requiredValue = c * 2 + i;
                }
                controller.circles[c] = new Level048Controller.Circle { cells = cells };
                // Only circles 0 to 3 and 8 get a Turn button, at x = c * 0.6 - 2.4, from -2.4 for
                // circle 0 to 2.4 for circle 8.
                if (c < 4 || c == 8) {
                    var button = l.Add<Level048Button>("Turn" + c, c * 0.6f - 2.4f, -2f);
                    button.controller = controller;
                    button.circleId = c;
                }
            }
            l.Load();
            // The test expects Turn0, Turn2 and Turn3 to leave the level unsolved, and a second
            // Turn0 plus Turn8 to solve it.
            Tap("Turn0");
            Tap("Turn2");
            Tap("Turn3");
            Unsolved(48);
            Tap("Turn0");
            Tap("Turn8");
            Solved(48);
        }

        [Fact]
        public void Level049() {
            var l = new Layout(49);
            var minigame = l.Add<Level049Minigame>("Minigame", 0f, 0f);
            minigame.shadowRenderer = l.Add<SpriteRenderer>("Shadow", 0f, 3f);
            minigame.arrow = l.Add<Level025Zodiac>("Arrow", minigame, 0f, 1f);
            // The arrow is a zodiac disc that reports to a controller; this one's first element is never right.
            minigame.arrow.controller = l.Add<Level025Controller>("Dial", 0f, 4f);
            minigame.arrow.controller.elements = new[] { minigame.arrow };
            minigame.arrow.requiredValue = -1;
            // Twelve balls are spaced 0.4 apart, from x -2.2 to 2.2.
            minigame.ballz = new SpriteRenderer[12];
            for (var i = 0; i < 12; i++) {
                minigame.ballz[i] = l.Add<SpriteRenderer>("Ball" + i, minigame, i * 0.4f - 2.2f, -1f);
            }
            // The password entries are 2 and 5; the arrow stops at 60 and 150 degrees, which are 2
            // and 5 twelfths of a full turn.
            minigame.password = new[] { 2, 5 };
            l.Add<Level049Button>("Enter", minigame, 0f, -2f).minigame = minigame;
            l.Load();
            Tap("Enter");
            Spin("Arrow", 0f, 60f, 0.5f);
            Tap("Enter");
            Spin("Arrow", 60f, 150f, 0.5f);
            // Spinning to the second stop is not enough; the level solves only on the Enter after
            // it.
            Unsolved(49);
            Tap("Enter");
            Solved(49);
        }

        [Fact]
        public void Level050() {
            var l = new Layout(50);
            // The minigame starts hidden at y 10, and OnClick ties its Show to a tap on Screen.
            var minigame = Hidden(l.Add<Level050Minigame>("Minigame", 0f, 10f));
            minigame.shadow = Hidden(l.Add<SpriteRenderer>("Shadow", 0f, 0f));
            OnClick(l.Add<Transform>("Screen", 0f, 1f), minigame.Show);
            minigame.cells = new Level050Cell[15];
            var ring = new[] { 0, 1, 2, 3, 5, 6 };
            var colors = new[] { Level050Ball.BallColor.Red, Level050Ball.BallColor.Blue, Level050Ball.BallColor.Green };
            for (var i = 0; i < 15; i++) {
                // Grid position comes from the index: x = i % 5 - 2 and y = i / 5 - 1 with integer
                // division, so Cell9 is at (2, 0).
                var cell = minigame.cells[i] = l.Add<Level050Cell>("Cell" + i, minigame, i % 5 - 2f, i / 5 - 1f);
                cell.minigame = minigame;
                cell.requiredColor = Level050Ball.BallColor.None;
                // Balls go on ring cells 0, 1, 2, 3, 5, 6, on cells 4 and 14, and on 8 to 10 (&&
                // binds tighter than ||); cells 7, 11, 12 and 13 stay empty with required color
                // None.
                var inRing = System.Array.IndexOf(ring, i);
                if (inRing >= 0 || i == 4 || i >= 8 && i <= 10 || i == 14) {
                    cell.ball = l.Add<Level050Ball>("Ball", cell);
                    // Ring cells cycle Red, Blue, Green by ring position, so 0 and 3 are red, 1
                    // and 5 blue, 2 and 6 green; every other ball is red, and each required color
                    // equals its starting color.
                    cell.ball.ballColor = cell.requiredColor = inRing >= 0 ? colors[inRing % 3] : Level050Ball.BallColor.Red;
                }
            }
            foreach (var center in new[] { 4, 8, 9, 10, 14 }) {
                // All five centers get the same six ring cells as their neighbours.
                minigame.cells[center].aroundCells = System.Array.ConvertAll(ring, i => minigame.cells[i]);
            }
            l.Load();
            Tap("Screen");
            Tap("Minigame/Cell9");
            Solved(50);
        }
    }
}

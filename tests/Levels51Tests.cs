/*
 * Tests levels 51 to 58 and 60: each builds the level's objects with Layout, links them by hand,
 * calls Load, then plays through with taps, drags, spins and inventory use, checking Solved or
 * Unsolved along the way. Some levels use UnityEngine.UI Button objects whose clicks are wired
 * with persistent listeners to the controller's methods. The tile puzzle test reads tile state
 * from the scene after Load and picks its taps from it. Inventory steps expect an item that has
 * been used to free its cell without later items moving up, so cell numbers stay as they were.
 */
using Game.Behaviours;
using Game.Components;
using Game.Host;
using Game.Levels.Level005;
using Game.Levels.Level051;
using Game.Levels.Level052;
using Game.Levels.Level053;
using Game.Levels.Level054;
using Game.Levels.Level055;
using Game.Levels.Level056;
using Game.Levels.Level057;
using Game.Levels.Level058;
using Game.Levels.Level060;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Layout;

namespace Game.Tests {
    /// <summary>Levels 51-58 and 60 (59 has no scripts of its own).</summary>
    public class Levels51Tests : GameTest {
        [Fact]
        public void Level051() {
            var l = new Layout(51);
            var wall = l.Add<Level051WallButton>("WallButton", -2f, 1f);
            wall.dustParticles = l.Add<ParticleSystem>("Dust", wall);
            // Gem1 starts hidden and is given to the wall button; Gem2, also hidden, is given to
            // the stone.
            var first = Hidden(l.Add<Entity>("Gem1", -2f, 0f));
            wall.gem = first.gameObject;
            var stone = l.Add<Level051Stone>("Stone", 0f, 0f);
            stone.dragDirection = DragBehaviour.Direction.Vertical;
            stone.verticalLimits = new Vector2(0f, 1.5f);
            stone.levelTransform = l.Add<Transform>("Room", 0f, 0f);
            stone.hitParticles = l.Add<ParticleSystem>("Hit", stone);
            stone.floor = l.Add<Transform>("Floor", 0f, -1f).gameObject;
            var second = Hidden(l.Add<Entity>("Gem2", 1f, -1f));
            stone.gem = second.gameObject;
            var skull = l.Add<Level051Skull>("Skull", 1.5f, 2f);
            skull.entities = new[] { first, second };
            skull.gemLeft = Hidden(l.Add<SpriteRenderer>("GemLeft", skull));
            skull.gemRight = Hidden(l.Add<SpriteRenderer>("GemRight", skull));
            skull.levelTransform = stone.levelTransform;
            l.Load();
            Tap("WallButton");
            Tap("Gem1");
            // Lifting the stone by 0.5 must not reveal Gem2; the next 1.5 asks for 2 in total,
            // past the upper limit of 1.5.
            Drag("Stone", 0f, 0.5f);
            Assert.False(Find("Gem2"));
            Drag("Stone", 0f, 1.5f);
            Tap("Gem2");
            // The skull takes both gems: after Gem1 from Cell0 it must still be unsolved, and Gem2
            // from Cell1 finishes it.
            Tap("Inventory/Cell0");
            Tap("Skull");
            Unsolved(51);
            Tap("Inventory/Cell1");
            Tap("Skull");
            Solved(51);
        }

        [Fact]
        public void Level052() {
            var l = new Layout(52);
            var controller = l.Add<Level052Controller>("Controller", 0f, 3f);
            controller.weighTransform = l.Add<Transform>("Weigh", 0f, -2f);
            controller.arrowTransform = l.Add<Transform>("Arrow", 0f, 3f);
            controller.stacks = new Level052Stack[3];
            for (var i = 0; i < 3; i++) {
                // Stacks sit at x -2, 0 and 2.
                controller.stacks[i] = l.Add<Level052Stack>("Stack" + i, i * 2f - 2f, -1f);
                controller.stacks[i].controller = controller;
            }
            controller.initialData = new Level052Controller.InitialStackData[5];
            // Blocks are created largest first at initialData index 5 - size, and sizes above 2 go
            // to stack 1, so stack 1 gets 5, 4 and 3 and stack 0 gets 2 and 1.
            for (var size = 5; size >= 1; size--) {
                var block = l.Add<Level052Block>("Block" + size, 0f, 0f);
                block.size = size;
                block.height = 0.3f;
                controller.initialData[5 - size] = new Level052Controller.InitialStackData { stack = controller.stacks[size > 2 ? 1 : 0], block = block };
            }
            l.Load();
            // Each drag starts over the Stack0 column at height 0.4 and ends over another column;
            // after two identical drags toward stack 2, one block is expected to remain on Stack0.
            Driver.Drag(Find("Stack0"), new Vector2(-2f, 0.4f), new Vector2(2f, 0.4f));
            Driver.Drag(Find("Stack0"), new Vector2(-2f, 0.4f), new Vector2(2f, 0.4f));
            Assert.Equal(1, Live<Level052Stack>("Stack0").GetBlocksCount());
            // After drags toward stack 1 and then stack 2, Stack0 must be empty.
            Driver.Drag(Find("Stack0"), new Vector2(-2f, 0.4f), new Vector2(0f, 0.4f));
            Driver.Drag(Find("Stack0"), new Vector2(-2f, 0.4f), new Vector2(2f, 0.4f));
            Assert.Equal(0, Live<Level052Stack>("Stack0").GetBlocksCount());
            Unsolved(52);
            Driver.Drag(Find("Stack2"), new Vector2(2f, 0.4f), new Vector2(0f, 0.4f));
            Solved(52);
        }

        [Fact]
        public void Level053() {
            var l = new Layout(53);
            var controller = l.Add<Level053Controller>("Controller", 0f, 3f);
            controller.activeCellTransform = l.Add<Transform>("Active", 0f, 0f);
            controller.levelTransform = l.Add<Transform>("Room", 0f, 0f);
            var buttons = new Button[3];
            for (var i = 0; i < 3; i++) {
                buttons[i] = l.Add<Button>("Stone" + i, i - 1f, 0f);
                // Each stone's click calls controller.Enter with the stone's own GameObject as the
                // argument.
                buttons[i].onClick.AddPersistentListener<GameObject>(controller.Enter, buttons[i].gameObject);
            }
            // The required order is stones 1, 2, 0.
            controller.sequence = new[] { buttons[1].gameObject, buttons[2].gameObject, buttons[0].gameObject };
            l.Load();
            // A wrong first tap on Stone0, then taps on 1 and 2, leave the level unsolved until
            // the closing Stone0.
            Tap("Stone0");
            foreach (var i in new[] { 1, 2 }) {
                Tap("Stone" + i);
            }
            Unsolved(53);
            Tap("Stone0");
            Solved(53);
        }

        [Fact]
        public void Level054() {
            var l = new Layout(54);
            var controller = l.Add<Level054Controller>("Controller", 0f, 3f);
            // The field and its shadow start hidden, and the lock is a separate object whose
            // collider the controller keeps.
            controller.field = Hidden(l.Add<Transform>("Field", 0f, 10f));
            controller.shadowRenderer = Hidden(l.Add<SpriteRenderer>("Shadow", 0f, 0f));
            controller.doorsLockRenderer = l.Add<SpriteRenderer>("DoorsLock", 0f, 0f);
            controller.doorsLock = controller.doorsLockRenderer.transform;
            var pick = l.Add<Entity>("Pick", -2f, -2f);
            var keyhole = l.Add<Level054Lock>("Lock", 0f, 0f);
            keyhole.entities = new[] { pick };
            keyhole.controller = controller;
            controller.lockCollider = keyhole.GetComponent<Collider2D>();
            controller.elements = new Level054Pick[2];
            for (var i = 0; i < 2; i++) {
                // Pins are children of the hidden field, at x -1 and 1.
                controller.elements[i] = l.Add<Level054Pick>("Pin" + i, controller.field, i * 2f - 1f, 0f);
                controller.elements[i].controller = controller;
            }
            l.Load();
            Tap("Pick");
            Tap("Inventory/Cell0");
            Tap("Lock");
            // Both pins at 90 degrees must not solve the level; turning Pin1 on to 210 degrees
            // does.
            Spin("Pin0", 0f, 90f, 0.5f);
            Spin("Pin1", 0f, 90f, 0.5f);
            Unsolved(54);
            Spin("Pin1", 90f, 210f, 0.5f);
            Solved(54);
        }

        [Fact]
        public void Level055() {
            var l = new Layout(55);
            var controller = l.Add<Level055Controller>("Controller", 0f, 0f);
            var cells = new Level055Cell[3];
            var elements = new Level055Element[2];
            for (var i = 0; i < 3; i++) {
                // Sockets 0 and 1 are at (0, 1) and (0, 0), one above the other; socket 2 is apart
                // at (2, -2).
                cells[i] = l.Add<Level055Cell>("Socket" + i, controller, i == 2 ? 2f : 0f, i == 2 ? -2f : 1f - i);
            }
            // Only sockets 0 and 1 are linked, socket 0's Bottom to socket 1's Top.
            cells[0].links = new[] { new Level055Cell.Link { direction = Level055Cell.Direction.Bottom, cell = cells[1] } };
            cells[1].links = new[] { new Level055Cell.Link { direction = Level055Cell.Direction.Top, cell = cells[0] } };
            for (var i = 0; i < 2; i++) {
                elements[i] = l.Add<Level055Element>("Element" + i, controller);
                elements[i].controller = controller;
                // Element0 opens Bottom and starts in socket 0; Element1 opens Top and starts in
                // socket 2, and each of those cells points back at its element.
                elements[i].links = new[] { new Level055Element.ElementLink { direction = i == 0 ? Level055Cell.Direction.Bottom : Level055Cell.Direction.Top } };
                elements[i].cell = cells[i * 2];
                cells[i * 2].Element = elements[i];
            }
            controller.cells = cells;
            controller.elements = elements;
            l.Load();
            // (2, -2) plus (-2, 3) is (0, 1), socket 0, already taken by Element0, so Element1
            // must stay in Socket2; with (-2, 2) it reaches socket 1, whose Top faces Element0's
            // Bottom.
            Drag("Element1", -2f, 3f);
            Assert.Equal("Socket2", Live<Transform>("Element1").parent.name);
            Drag("Element1", -2f, 2f);
            Solved(55);
        }

        [Fact]
        public void Level056() {
            var l = new Layout(56);
            l.Keyboard("8264");
            l.Add<Level056Keyboard>("Panel", 0f, -2f);
            var tips = new[] { l.Add<Level056Tip>("Note", 0f, 1f), l.Add<Level056Tip>("Card", 1f, 1f) };
            for (var i = 0; i < 2; i++) {
                // Each tip points at the other one.
                tips[i].linkedTip = tips[1 - i];
                tips[i].soundName = "Paper";
                tips[i].hiddenPosition = 3f;
            }
            // Only the note can hide, and the card's collider starts off.
            tips[0].canHide = true;
            tips[1].GetComponent<Collider2D>().enabled = false;
            l.Load();
            // Tapping the note moves it to its hiddenPosition, x 3; tapping the card after that is
            // expected to bring the note back to x 0.
            Tap("Note");
            Assert.Equal(3f, Live<Transform>("Note").localPosition.x);
            Tap("Card");
            Assert.Equal(0f, Live<Transform>("Note").localPosition.x);
            Tap("Panel");
            Type("8264");
            Solved(56);
        }

        [Fact]
        public void Level057() {
            var l = new Layout(57);
            // The puzzle controller starts hidden at x -7, and the test reaches it by tapping
            // Picture.
            var controller = Hidden(l.Add<Level057Controller>("Puzzle", -7f, 0f));
            controller.pictureRenderer = l.Add<SpriteRenderer>("Painting", 0f, 2f);
            l.Add<Level057Picture>("Picture", 0f, 0f).controller = controller;
            var shadow = l.Add<SpriteRenderer>("Shadow", controller);
            controller.cells = new Level057Cell[3];
            for (var i = 0; i < 3; i++) {
                var cell = controller.cells[i] = l.Add<Level057Cell>("Tile" + i, controller, i - 1f, 0f);
                // Each tile's required sprite is also its starting sprite, a blank named Part0 to
                // Part2.
                cell._requiredSprite = cell.GetComponent<SpriteRenderer>().sprite = Scene.Blank("Part" + i);
                cell.shadowRenderer = shadow;
                cell.controller = controller;
            }
            l.Load();
            Tap("Picture");
            // Tile state is read from the Level057Controller found in the scene after Load, not
            // from the one built above.
            var cells = Object.FindObjectOfType(typeof(Level057Controller)) is Level057Controller live ? live.cells : null;
            for (var i = 0; i < 3; i++) {
                // j is the tile now showing tile i's required sprite; when it differs from i,
                // tapping i and then j is used to swap them.
                var j = System.Array.FindIndex(cells, cell => cell.CellSprite == cells[i]._requiredSprite);
                if (j != i) {
                    Tap("Tile" + i);
                    Tap("Tile" + j);
                }
                // Pairs of taps on the same tile repeat until its Rotation reads 0, capped at four
                // rounds so the loop always ends.
                for (var turn = 0; turn < 4 && cells[i].Rotation != 0; turn++) {
                    Tap("Tile" + i);
                    Tap("Tile" + i);
                }
            }
            Solved(57);
        }

        [Fact]
        public void Level058() {
            var l = new Layout(58);
            var shield = l.Add<Level058Shield>("Shield", 0f, 1f);
            // The chest key is a child of the key container, which starts hidden.
            shield.keyContainer = Hidden(l.Add<Transform>("KeyContainer", 0f, 2f)).gameObject;
            var key = l.Add<Entity>("ChestKey", shield.keyContainer.transform, 0f, 0f);
            foreach (var side in new[] { "SwordLeft", "SwordRight" }) {
                var sword = l.Add<Level058Sword>(side, side == "SwordLeft" ? -1f : 1f, 0f);
                sword.dragDirection = DragBehaviour.Direction.Vertical;
                sword.verticalLimits = new Vector2(0f, 1.5f);
                // fromX and toX both take the sword's own starting x, so its x stays fixed while
                // it slides.
                sword.fromX = sword.toX = sword.transform.localPosition.x;
                sword.targetPosition = new Vector3(0f, 5f, 0f);
                sword.shieldController = shield;
                if (side == "SwordLeft") {
                    shield.swordLeft = sword;
                } else {
                    shield.swordRight = sword;
                }
            }
            var chest = l.Add<Level058Chest>("Chest", 1f, -2f);
            chest.dragDirection = DragBehaviour.Direction.Horizontal;
            chest.horizontalLimits = new Vector2(-1f, 1f);
            var hammer = l.Add<Entity>("Hammer", -1f, -2f);
            var padlock = l.Add<Level058ChestLock>("ChestLock", 2f, 0f);
            padlock.entities = new[] { hammer };
            // With removeOnUse off, the hammer is expected to stay in inventory after the padlock,
            // so the chain can take it later.
            padlock.removeOnUse = false;
            var chain = l.Add<Level058Chain>("ChestChain", 2f, -1f);
            // The chain's behaviour and collider both start disabled, and the keyhole is given
            // both.
            chain.enabled = chain.GetComponent<Collider2D>().enabled = false;
            chain.entities = new[] { hammer };
            chain.chestCollider = padlock.GetComponent<Collider2D>();
            chain.openedChest = Hidden(l.Add<Transform>("OpenedChest", 2f, -1f)).gameObject;
            var keyhole = l.Add<Level058ChestLockKey>("Keyhole", 2f, 1f);
            keyhole.entities = new[] { key };
            keyhole.chainBehaviour = chain;
            keyhole.chainCollider = chain.GetComponent<Collider2D>();
            var doorKey = l.Add<Entity>("DoorKey", chain.openedChest.transform, 0f, 0f);
            l.Add<Level005Lock>("Lock", -2f, 1f).entities = new[] { doorKey };
            l.Load();
            Drag("SwordLeft", 0f, 1.5f);
            Assert.False(Find("KeyContainer"));
            Drag("SwordRight", 0f, 1.5f);
            Tap("ChestKey");
            Drag("Chest", -1.5f, 0f);
            Tap("Hammer");
            // ChestKey is in Cell0 and Hammer in Cell1; the hammer is still in Cell1 for the
            // chain, and DoorKey then fills Cell0, freed by the chest key.
            Tap("Inventory/Cell1");
            Tap("ChestLock");
            Tap("Inventory/Cell0");
            Tap("Keyhole");
            Tap("Inventory/Cell1");
            Tap("ChestChain");
            Tap("DoorKey");
            Tap("Inventory/Cell0");
            Tap("Lock");
            Solved(58);
        }

        [Fact]
        public void Level060() {
            var l = new Layout(60);
            var controller = l.Add<Level060Controller>("Controller", 0f, 0f);
            controller.shadow = l.Add<SpriteRenderer>("Shadow", 0f, 3f);
            controller.circles = new Level060Circle[2];
            controller.buttons = new Collider2D[2];
            // One Shared transform is the middle element and element 0 of both circles, so the two
            // circles overlap on it.
            var shared = l.Add<Transform>("Shared", 0f, 0f);
            for (var c = 0; c < 2; c++) {
                var circle = controller.circles[c] = l.Add<Level060Circle>("Circle" + c, controller, c * 2f - 1f, 0f);
                circle.controller = controller;
                circle.middleElement = shared;
                circle.dynamicElements = new Transform[4];
                circle.dynamicElements[0] = shared;
                for (var i = 1; i < 4; i++) {
                    circle.dynamicElements[i] = l.Add<Transform>("Element" + c + i, circle);
                }
                // Clone makes a shallow copy: requiredElements holds the same transforms in the
                // starting order, but in its own array, so writes to dynamicElements' slots do not
                // change it.
                circle.requiredElements = (Transform[]) circle.dynamicElements.Clone();
                var button = l.Add<Button>("Turn" + c, c * 2f - 1f, -2f);
                // Each Turn button calls its circle's Rotate with false.
                button.onClick.AddPersistentListener(circle.Rotate, false);
                controller.buttons[c] = button.GetComponent<Collider2D>();
            }
            controller.circles[0].linkedCircle = controller.circles[1];
            controller.circles[1].linkedCircle = controller.circles[0];
            l.Load();
            // Ten taps, five on each button, leave the level unsolved; one more Turn0 solves it.
            foreach (var c in new[] { 0, 1, 1, 0, 0, 0, 1, 1, 1, 0 }) {
                Tap("Turn" + c);
            }
            Unsolved(60);
            Tap("Turn0");
            Solved(60);
        }
    }
}

/*
 * Builds a small scene for each of levels 31 to 40 with Layout, links the level's components to
 * each other by hand, then plays the level with taps, drags, spins and holds and checks the result
 * with Solved, Unsolved and asserts. Each test keeps the same order: create the Layout for the
 * level number, Add objects and set their fields, call Load, and only then send input. Lookups
 * after Load go through Find and Live rather than the references built before it. The tests treat
 * Drag offsets as added to the object's current position, and the expected positions below are
 * worked out that way. Several tests first make a wrong or partial move and check that the level
 * stays unsolved or the object stays put.
 */
using Game.Behaviours;
using Game.Components;
using Game.Host;
using Game.Levels.Level017;
using Game.Levels.Level031;
using Game.Levels.Level032;
using Game.Levels.Level033;
using Game.Levels.Level034;
using Game.Levels.Level035;
using Game.Levels.Level036;
using Game.Levels.Level038;
using Game.Levels.Level039;
using Game.Levels.Level040;
using Game.Levels.Level056;
using UnityEngine;
using Xunit;
using static Game.Tests.Layout;
using Direction = Game.Levels.Level040.Level040Cell.Direction;

namespace Game.Tests {
    /// <summary>Levels 31-36 and 38-40 (37 has no scripts of its own).</summary>
    public class Levels31Tests : GameTest {
        /// <summary>
        /// The figurine has to be used on the black-key spot before the vase appears; the vase then
        /// slides right to uncover its key, and all three keys go into the three locks.
        /// </summary>
        [Fact]
        public void Level031() {
            var l = new Layout(31);
            var controller = l.Add<Level031Controller>("Controller", 0f, 3f);
            var figurine = l.Add<Entity>("Figurine", -2f, -2f);
            // The extra type argument adds a Level017Rock component to the same object, which is
            // read back on the next line to set its horizontal drag range of 0 to 1.5.
            var vase = l.Add<Level031Vase>("Vase", 0f, 0.7f, typeof(Level017Rock));
            var rock = vase.GetComponent<Level017Rock>();
            rock.dragDirection = DragBehaviour.Direction.Horizontal;
            rock.horizontalLimits = new Vector2(0f, 1.5f);
            vase.shadowRenderer = l.Add<SpriteRenderer>("Shadow", 0f, 0f);
            vase.shadowTransform = vase.shadowRenderer.transform;
            vase.keyEntity = l.Add<Entity>("VaseKey", vase);
            // The key's entity and collider both start disabled, and the test taps VaseKey only
            // after the vase has been dragged to its limit.
            vase.keyEntity.enabled = false;
            vase.keyTransform = vase.keyEntity.transform;
            vase.keyCollider = vase.keyEntity.GetComponent<Collider2D>();
            vase.keyCollider.enabled = false;
            var spot = l.Add<Level031BlackKey>("BlackKey", 0f, 0f);
            spot.entity = figurine;
            spot.scorpionAnimator = l.Add<Animator>("Scorpion", 2f, 0f);
            spot.vaseRenderer = vase.GetComponent<SpriteRenderer>();
            spot.vaseTransform = vase.transform;
            spot.shadowRenderer = vase.shadowRenderer;
            spot.shadowTransform = vase.shadowTransform;
            spot.vaseCollider = vase.GetComponent<Collider2D>();
            // The vase collider starts disabled and the vase and its shadow start wrapped in
            // Hidden; the spot is given all of these, and the test expects the vase to be usable
            // only after the figurine is used here.
            spot.vaseCollider.enabled = false;
            Hidden(vase.gameObject);
            Hidden(vase.shadowRenderer.gameObject);
            controller.locks = new Level031Lock[3];
            for (var i = 0; i < 3; i++) {
                // For i == 0 the lock takes the key under the vase; otherwise a free key is placed
                // at x = i - 1, so Key1 is at 0 and Key2 at 1, each below a lock at the same x.
                var item = i == 0 ? vase.keyEntity : l.Add<Entity>("Key" + i, i - 1f, -2f);
                var keyhole = controller.locks[i] = l.Add<Level031Lock>("Lock" + i, i - 1f, 2f);
                keyhole.entities = new[] { item };
                keyhole.controller = controller;
                keyhole.keyRenderer = l.Add<SpriteRenderer>("Placed", keyhole);
                keyhole.keyTransform = keyhole.keyRenderer.transform;
            }
            l.Load();
            // Tapping the spot without the figurine in hand must leave the vase unfound.
            Tap("BlackKey");
            Assert.False(Find("Vase"));
            Tap("Figurine");
            Tap("Inventory/Cell0");
            Tap("BlackKey");
            // The vase starts at x 0 with limits 0 to 1.5, so this offset takes it to the right
            // limit.
            Drag("Vase", 1.5f, 0f);
            Tap("VaseKey");
            Tap("Key1");
            Tap("Key2");
            // Keys were picked up in the order VaseKey, Key1, Key2 after the figurine's cell was
            // used, so inventory cell i is expected to hold the key for lock i.
            for (var i = 0; i < 3; i++) {
                Tap("Inventory/Cell" + i);
                Tap("Lock" + i);
            }
            Solved(31);
        }

        [Fact]
        public void Level032() {
            var l = new Layout(32);
            var gear = l.Add<Level032Gear>("Gear", -1f, 0f);
            gear.dragDirection = DragBehaviour.Direction.Vertical;
            gear.verticalLimits = new Vector2(0f, 1.5f);
            // gear, gearShadow and gateGear all reference the same Wheels transform, so any change
            // made through one is seen through the others.
            gear.gear = gear.gearShadow = gear.gateGear = l.Add<Transform>("Wheels", -2f, 0f);
            gear.gate = l.Add<Transform>("Gate", 0f, 0f);
            var power = l.Add<Level032Power>("Power", 2f, -2f);
            power.gear = gear;
            power.maxPosition = new Vector3(2f, 0f, 0f);
            l.Add<Level032Handle>("Handle", 1f, -2f).powerController = power;
            l.Load();
            // Spins the handle two full turns, 0 to 720 degrees, over 2.4 seconds, then releases
            // the pointer at the origin.
            Spin("Handle", 0f, 720f, 2.4f, 0f, 0, false);
            Driver.Release(Vector3.zero, false);
            var handle = Find("Gear");
            // The gear is moved with Press and Move rather than Drag, raising it 1.5 to the top of
            // its 0 to 1.5 range over 0.3 seconds; the wait and Settle give time-based motion room
            // to finish before the check.
            Driver.Press(handle, handle.transform.position);
            Driver.Move(handle.transform.position, handle.transform.position + Vector3.up * 1.5f, 0.3f);
            Driver.Wait(5.5f);
            Driver.Settle();
            Solved(32);
        }

        [Fact]
        public void Level033() {
            var l = new Layout(33);
            var controller = l.Add<Level033Controller>("Controller", 0f, 3f);
            var signal = l.Add<Level033Signal>("Signal", 0f, 2f);
            signal.controller = controller;
            // The signal needs position 0.5 inside the band from -1 to 1.
            signal.requiredPosition = 0.5f;
            signal.borderLeft = -1f;
            signal.borderRight = 1f;
            controller.signals = new[] { signal };
            controller.buttons = new Level033Button[2];
            for (var i = 0; i < 2; i++) {
                // i * 2 - 1 places button 0, Left, at x -1 and button 1, Right, at x 1.
                var button = controller.buttons[i] = l.Add<Level033Button>(i == 0 ? "Left" : "Right", i * 2f - 1f, 0f);
                button.signal = signal;
                button.direction = i == 0 ? Level033Signal.Direction.Left : Level033Signal.Direction.Right;
            }
            l.Load();
            // Holding Left for 0.3 seconds must not solve the level; holding Right for a full
            // second must.
            Driver.Hold(Find("Left"), 0.3f);
            Unsolved(33);
            Driver.Hold(Find("Right"), 1f);
            Solved(33);
        }

        [Fact]
        public void Level034() {
            var l = new Layout(34);
            var wheel = l.Add<Level034Wheel>("Wheel", 0f, 0f);
            // Two required angles pair with two pointer positions; the test expects the pointer at
            // x 0 after the first spin and at x 1 after the second.
            wheel.requiredAngles = new[] { 90f, 180f };
            wheel.pointerPositions = new[] { 0f, 1f };
            wheel.pointerTransform = l.Add<Transform>("Pointer", 0f, 2f);
            l.Load();
            Spin("Wheel", 90f, 45f, 0.5f);
            Assert.Equal(0f, Live<Transform>("Pointer").localPosition.x);
            Spin("Wheel", 90f, 0f, 0.5f);
            Assert.Equal(1f, Live<Transform>("Pointer").localPosition.x);
            // The third spin, 90 to -90 degrees over a second, is the one expected to solve.
            Spin("Wheel", 90f, -90f, 1f);
            Solved(34);
        }

        [Fact]
        public void Level035() {
            var l = new Layout(35);
            var tip = l.Add<Level035Tip>("Tip", 0f, 10f);
            // The tip starts at y 10; the test expects TipButton to bring it to y 0 and a tap on
            // the tip to remove it.
            tip.shadow = l.Add<Transform>("TipShadow", 0f, -6f);
            l.Add<Level035TipButton>("TipButton", 2f, 2f).tip = tip;
            var controller = l.Add<Level035Controller>("Controller", 0f, 3f);
            controller.balls = new Level035Ball[2];
            for (var i = 0; i < 2; i++) {
                // Both balls start at x 0.02549362 inside limits -0.603 to 0.654; ball 0 must end
                // on the Right side and ball 1 on the Left.
                var ball = controller.balls[i] = l.Add<Level035Ball>("Ball" + i, 0.02549362f, i - 1f);
                ball.dragDirection = DragBehaviour.Direction.Horizontal;
                ball.horizontalLimits = new Vector2(-0.603f, 0.654f);
                ball.controller = controller;
                ball.requiredPosition = i == 0 ? DragBehaviour.Position.Right : DragBehaviour.Position.Left;
            }
            l.Load();
            Tap("TipButton");
            Assert.Equal(0f, Live<Transform>("Tip").localPosition.y);
            Tap("Tip");
            Assert.False(Find("Tip"));
            // +0.6 puts each ball at about 0.625, near the right limit, which suits ball 0 only,
            // so the level stays unsolved.
            Drag("Ball0", 0.6f, 0f);
            Drag("Ball1", 0.6f, 0f);
            Unsolved(35);
            // -1.2 from about 0.625 gives about -0.575, near the left limit that ball 1 needs.
            Drag("Ball1", -1.2f, 0f);
            Solved(35);
        }

        [Fact]
        public void Level036() {
            var l = new Layout(36);
            // The level's code is 312, typed on the Panel at the end.
            l.Keyboard("312");
            l.Add<Level056Keyboard>("Panel", 0f, -2f);
            var holocron = l.Add<Level036Holocron>("Holocron", 1f, 0f);
            holocron.dragDirection = DragBehaviour.Direction.Horizontal;
            holocron.horizontalLimits = new Vector2(-1f, 1f);
            // Symbols are listed Three, One, Two, and the holocron starts at x 1 within -1 to 1.
            holocron.symbols = new[] { Scene.Blank("Three"), Scene.Blank("One"), Scene.Blank("Two") };
            holocron.symbolRenderer = l.Add<SpriteRenderer>("Symbol", 0f, 2f);
            holocron.sphere = holocron.symbolRenderer.transform;
            l.Load();
            // -2 takes the holocron to x -1, where the Two sprite is expected; the following +1
            // moves it to x 0, where One is expected.
            Drag("Holocron", -2f, 0f);
            Assert.Equal("Two", Live<SpriteRenderer>("Symbol").sprite.name);
            Drag("Holocron", 1f, 0f);
            Assert.Equal("One", Live<SpriteRenderer>("Symbol").sprite.name);
            Tap("Panel");
            Type("312");
            Solved(36);
        }

        [Fact]
        public void Level038() {
            var l = new Layout(38);
            var tile = l.Add<Level038Tile>("Tile", 1f, -1f);
            var lens = l.Add<Level038Lens>("Spot", 0f, 1f);
            lens.entity = l.Add<Entity>("Lens", -2f, -2f);
            // Hidden returns what it is given, so it can wrap a new object inline.
            lens.lensTransform = Hidden(l.Add<Transform>("LensView", 0f, 0f).gameObject).transform;
            lens.rayRenderer = l.Add<SpriteRenderer>("Ray", 0f, 1f);
            lens.blackness = l.Add<SpriteRenderer>("Blackness", 0f, 0f);
            lens.fire = Hidden(Scene.Obj("Fire", l.Level.transform));
            lens.fireEffect = Scene.Obj("FireEffect", l.Level.transform);
            // The tile collider starts disabled; the test taps Tile only after the fire has
            // appeared.
            lens.tileCollider = tile.GetComponent<Collider2D>();
            lens.tileCollider.enabled = false;
            l.Load();
            var spot = Find("Spot");
            // The same drag of the spot is made twice: without the lens in hand Fire must stay
            // unfound, and after the lens is used from inventory it must be found.
            Driver.Drag(spot, spot.transform.position, new Vector2(1f, 0.4f));
            Assert.False(Find("Fire"));
            Tap("Lens");
            Tap("Inventory/Cell0");
            Driver.Drag(spot, spot.transform.position, new Vector2(1f, 0.4f));
            Assert.True(Find("Fire"));
            Tap("Tile");
            Solved(38);
        }

        [Fact]
        public void Level039() {
            var l = new Layout(39);
            var controller = l.Add<Level039Controller>("Picture", 0f, 2f);
            controller.parts = new Level039PicturePart[2];
            for (var i = 0; i < 2; i++) {
                var part = controller.parts[i] = l.Add<Level039PicturePart>("Part" + i, i * 2f - 1f, -2f);
                // Part i starts at (i * 2 - 1, -2) and must reach (i - 0.5, 2): Part0 goes from
                // (-1, -2) to (-0.5, 2), Part1 from (1, -2) to (0.5, 2).
                part.requiredPosition = new Vector3(i - 0.5f, 2f, 0f);
                part.controller = controller;
            }
            l.Load();
            // The first drag leaves Part0 at (-1, 0), short of its target, and it must still be
            // hittable; the second adds (0.5, 2) to land it on (-0.5, 2).
            Drag("Part0", 0f, 2f);
            Assert.True(Runner.Hittable(Find("Part0")));
            Drag("Part0", 0.5f, 2f);
            Unsolved(39);
            // (-0.5, 4) takes Part1 straight from (1, -2) to (0.5, 2).
            Drag("Part1", -0.5f, 4f);
            Solved(39);
        }

        [Fact]
        public void Level040() {
            var l = new Layout(40);
            var field = l.Add<Level040Field>("Field", 0f, 0f);
            field.shadowRenderer = l.Add<SpriteRenderer>("Shadow", 0f, 0f);
            var cells = new Level040Cell[5];
            // Spots 0 to 3 form a diamond, with 0 on top, 1 left, 2 right and 3 at the bottom;
            // spot 4 at (2, -2) lies outside it.
            var spots = new[] { new Vector2(0f, 1f), new Vector2(-0.8f, 0f), new Vector2(0.8f, 0f), new Vector2(0f, -1f), new Vector2(2f, -2f) };
            // Each pair lists the two sides facing an item's neighbours; openings[2] is LeftTop
            // and LeftBottom, toward spots 0 and 3 from spot 2.
            var openings = new[] { new[] { Direction.LeftBottom, Direction.RightBottom }, new[] { Direction.RightTop, Direction.RightBottom },
                new[] { Direction.LeftTop, Direction.LeftBottom }, new[] { Direction.LeftTop, Direction.RightTop } };
            var items = new Collider2D[4];
            for (var i = 0; i < 5; i++) {
                cells[i] = l.Add<Level040Cell>("Spot" + i, field, spots[i].x, spots[i].y);
            }
            for (var i = 0; i < 4; i++) {
                // Item 2 starts on spot 4 instead of spot 2, leaving spot 2 empty; every other
                // item sits on its own spot.
                var item = l.Add<Level040Item>("Item" + i, cells[i == 2 ? 4 : i]);
                item.field = field;
                item.openedDirections = openings[i];
                item.cell = cells[i == 2 ? 4 : i];
                item.cell.item = item;
                items[i] = item.GetComponent<Collider2D>();
            }
            field.itemsColliders = items;
            // Spots 0 and 3 are always powered, and the links join each side spot to both the top
            // and the bottom spot in both directions.
            cells[0].state = cells[3].state = Level040Cell.PowerState.AlwaysTurnedOn;
            cells[0].links[(int) Direction.LeftBottom] = cells[1];
            cells[0].links[(int) Direction.RightBottom] = cells[2];
            cells[1].links[(int) Direction.RightTop] = cells[0];
            cells[1].links[(int) Direction.RightBottom] = cells[3];
            cells[2].links[(int) Direction.LeftTop] = cells[0];
            cells[2].links[(int) Direction.LeftBottom] = cells[3];
            cells[3].links[(int) Direction.LeftTop] = cells[1];
            cells[3].links[(int) Direction.RightTop] = cells[2];
            l.Load();
            // Item2 moves from (2, -2) by (-2.8, 2) to (-0.8, 0), spot 1, which holds Item1, so it
            // must stay on Spot4; the next drag, from (2, -2) again, reaches (0.8, 0), the empty
            // spot 2.
            Drag("Item2", -2.8f, 2f);
            Assert.Equal("Spot4", Live<Transform>("Item2").parent.name);
            Drag("Item2", -1.2f, 2f);
            Solved(40);
        }
    }
}

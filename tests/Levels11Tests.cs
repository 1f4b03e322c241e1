/*
 * Ten xUnit facts cover levels 11 to 20 with the same order as the first block: build through
 * Layout, Load, input, then Solved or Unsolved. Two helpers share a key and lock: KeyAndLock makes
 * a key entity and a Level005Lock that accepts it, and UseKey picks the key, selects it from a
 * given inventory cell and taps the lock. UseKey finds both objects by the names Key and Lock, so
 * level 11, which builds its own key and a Level011Lock, reuses it under those same names. Several
 * tests also check state between steps through Live, Find or Runner.Hittable.
 */
using Game.Behaviours;
using Game.Components;
using Game.Host;
using Game.Levels.Level005;
using Game.Levels.Level011;
using Game.Levels.Level012;
using Game.Levels.Level013;
using Game.Levels.Level014;
using Game.Levels.Level015;
using Game.Levels.Level016;
using Game.Levels.Level017;
using Game.Levels.Level018;
using Game.Levels.Level019;
using Game.Levels.Level020;
using Game.Levels.Level038;
using UnityEngine;
using Xunit;
using static Game.Tests.Layout;

namespace Game.Tests {
    /// <summary>Levels 11-20.</summary>
    public class Levels11Tests : GameTest {
        /// <summary>A key that the lock takes, as the levels whose scripts never complete them hold.</summary>
        private static Entity KeyAndLock(Layout l, Transform keyParent) {
            // The key is created under keyParent, so when that parent starts inactive, as the hole
            // does in level 15, the key is only reachable once the parent is shown; the lock
            // always sits at (2, -1) under the level.
            var key = l.Add<Entity>("Key", keyParent, -2f, -2f);
            l.Add<Level005Lock>("Lock", 2f, -1f).entities = new[] { key };
            return key;
        }

        /// <summary>
        /// The cell argument is the inventory slot the key is selected from: 0 in levels 15 and 18,
        /// 1 in level 11.
        /// </summary>
        private static void UseKey(int cell) {
            Tap("Key");
            Tap("Inventory/Cell" + cell);
            Tap("Lock");
        }

        [Fact]
        public void Level011() {
            var l = new Layout(11);
            var bowItem = l.Add<Entity>("BowItem", -2f, -2f);
            var area = l.Add<Level011BowArea>("BowArea", -1f, 1f);
            // The bow area's collider starts disabled and its target is the bow item; the item is
            // used from Cell0, the area is dragged up by 3 with the rope still present, and a tap
            // on the area must then remove the rope.
            area.GetComponent<Collider2D>().enabled = false;
            area.targetEntity = bowItem;
            area.bow = l.Add<Transform>("Bow", -1f, 2.5f).gameObject;
            area.bow.SetActive(false);
            area.arrow = l.Add<Transform>("Arrow", -1f, 2.5f).gameObject;
            var rope = l.Add<Level011Rope>("Rope", 2.5f, 2.5f);
            // The rope's collider is a trigger, and the key it leads to sits under BoxOpened,
            // which starts inactive.
            rope.GetComponent<Collider2D>().isTrigger = true;
            rope.boxTransform = l.Add<Animator>("Box", 2.5f, 1.5f).transform;
            rope.boxAnimator = rope.boxTransform.GetComponent<Animator>();
            rope.boxOpened = Scene.Obj("BoxOpened", l.Level.transform);
            rope.boxOpened.SetActive(false);
            var key = l.Add<Entity>("Key", rope.boxOpened.transform, 1f, -2f);
            var lockPlate = l.Add<Level011Lock>("Lock", 2f, -1f);
            lockPlate.entities = new[] { key };
            lockPlate.renderer2d = lockPlate.GetComponent<SpriteRenderer>();
            l.Load();
            Tap("BowItem");
            Tap("Inventory/Cell0");
            Drag("BowArea", 0f, 3f);
            Assert.True(Find("Rope"));
            Tap("BowArea");
            Assert.False(Find("Rope"));
            UseKey(1);
            Solved(11);
        }

        [Fact]
        public void Level012() {
            var l = new Layout(12);
            var first = l.Add<Level012Item>("First", -2f, -2f);
            var second = l.Add<Level012Item>("Second", -1f, -2f);
            // Second requires First, so tapping Second before First must leave it not Placed,
            // which the live Level012Item is asked directly.
            second.requirement = first;
            first.onPickSound = second.onPickSound = "Pick";
            var ball = l.Add<Level012Ball>("Ball", 0f, 2f);
            ball.item = second;
            ball.shine = l.Add<SpriteRenderer>("Shine", ball, 0f, 0f);
            ball.lighting = Scene.Obj("Lighting", l.Level.transform);
            ball.lockRenderer = l.Add<SpriteRenderer>("LockPlate", 0f, -1f);
            // Positions and rotations are the same array of four zero vectors.
            ball.lightingPositions = ball.lightingRotations = new Vector3[4];
            l.Load();
            Tap("Ball");
            Tap("Second");
            Assert.False(Live<Level012Item>("Second").Placed());
            Tap("First");
            Tap("Second");
            Tap("Ball");
            Solved(12);
        }

        [Fact]
        public void Level013() {
            var l = new Layout(13);
            var board = l.Add<Level013Board>("Board", 0f, 0f);
            board.dragDirection = DragBehaviour.Direction.Horizontal;
            board.horizontalLimits = new Vector2(0f, 1.5f);
            // targetX 3 lies beyond the drag limits of 0 to 1.5; a drag of 0.4 leaves the board
            // hittable, while a drag of 1.5 to the right end must put the board at local x 3 and
            // leave neither the board nor the frame hittable before the tile tap solves.
            board.requiredPosition = DragBehaviour.Position.Right;
            board.targetX = 3f;
            board.parentCollider = l.Add<BoxCollider2D>("Frame", 0f, 2f);
            l.Add<Level038Tile>("Tile", 0f, -1f);
            l.Load();
            Drag("Board", 0.4f, 0f);
            Assert.True(Runner.Hittable(Find("Board")));
            Drag("Board", 1.5f, 0f);
            Assert.Equal(3f, Live<Transform>("Board").localPosition.x);
            Assert.False(Runner.Hittable(Find("Board")) || Runner.Hittable(Find("Frame")));
            Tap("Tile");
            Solved(13);
        }

        [Fact]
        public void Level014() {
            var l = new Layout(14);
            var controller = l.Add<Level014Controller>("Controller", 0f, 3f);
            controller.handles = new[] { l.Add<Level014Handle>("HandleLeft", -1.5f, 0f), l.Add<Level014Handle>("HandleRight", 1.5f, 0f) };
            controller.handles[0].controller = controller.handles[1].controller = controller;
            l.Load();
            // Turning the left handle by 70° on its own must not solve; the second try keeps
            // finger 0 down (release false) while finger 1 turns the right handle from 180° to
            // 110°, also 70°, so both are turned together.
            Spin("HandleLeft", 0f, 70f, 0.5f);
            Unsolved(14);
            Spin("HandleLeft", 0f, 70f, 0.5f, 0f, 0, false);
            Spin("HandleRight", 180f, 110f, 0.5f, 0f, 1);
            Solved(14);
        }

        [Fact]
        public void Level015() {
            var l = new Layout(15);
            var hammer = l.Add<Entity>("Hammer", -1f, -2f);
            var bricks = l.Add<Level015Bricks>("Bricks", 0f, 1f);
            bricks.entities = new[] { hammer };
            bricks.hole = Scene.Obj("Hole", l.Level.transform);
            // The hole starts inactive and holds the key; after the hammer is used on the bricks,
            // the hole must be shown and the bricks gone.
            bricks.hole.SetActive(false);
            KeyAndLock(l, bricks.hole.transform);
            l.Load();
            // The first tap on the bricks is made with no item selected.
            Tap("Bricks");
            Tap("Hammer");
            Tap("Inventory/Cell0");
            Tap("Bricks");
            Assert.True(Find("Hole") && !Find("Bricks"));
            UseKey(0);
            Solved(15);
        }

        [Fact]
        public void Level016() {
            var l = new Layout(16);
            var controller = l.Add<Level016Controller>("Controller", 0f, 3f);
            var values = new[] { Scene.Blank("A"), Scene.Blank("B"), Scene.Blank("C") };
            controller.buttons = new Level016Button[2];
            for (var i = 0; i < 2; i++) {
                controller.buttons[i] = l.Add<Level016Button>("Button" + i, i - 0.5f, 0f);
                controller.buttons[i].values = values;
                // Button i requires value index i + 1, so Button0 must show B and Button1 must
                // show C.
                controller.buttons[i].requiredIndex = i + 1;
                controller.buttons[i].controller = controller;
            }
            l.Load();
            for (var i = 0; i < 2; i++) {
                var taps = 0;
                // The do-while taps at least once and stops when the button's sprite equals
                // values[i + 1] or after values.Length, here 3, taps, which keeps the loop finite
                // if the sprite never matches.
                do {
                    Tap("Button" + i);
                } while (++taps < values.Length && Live<SpriteRenderer>("Button" + i).sprite != values[i + 1]);
            }
            Solved(16);
        }

        [Fact]
        public void Level017() {
            var l = new Layout(17);
            var rock = l.Add<Level017Rock>("Rock", 0f, -1.5f);
            var controller = l.Add<Level017Controller>("Controller", 0f, 3f);
            controller.cells = new Level017Cell[3];
            for (var i = 0; i < 3; i++) {
                controller.cells[i] = l.Add<Level017Cell>("Cell" + i, i - 1f, 1f);
                // Cells 0 and 1 are required and cell 2 is not, since required is i < 2.
                controller.cells[i].required = i < 2;
                controller.cells[i].controller = controller;
            }
            l.Load();
            Drag("Rock", 1.5f, 0.5f);
            // The rock starts at (0, -1.5) and the drag adds (1.5, 0.5), so it must end within
            // 0.01 of (1.5, -1).
            Assert.True((new Vector3(1.5f, -1f, 0f) - Live<Transform>("Rock").localPosition).magnitude < 0.01f);
            // Tapping cells 0, 2 and 1 includes the cell that is not required, so the level must
            // stay unsolved; a second tap on cell 2 then solves it.
            Tap("Level017/Cell0");
            Tap("Level017/Cell2");
            Tap("Level017/Cell1");
            Unsolved(17);
            Tap("Level017/Cell2");
            Solved(17);
        }

        [Fact]
        public void Level018() {
            var l = new Layout(18);
            // The shield starts at local y 1; a torch turn from 90° to 70° must leave it there,
            // and a turn to 30° must bring it to 2.
            l.Add<Level018Torch>("Torch", -1f, 0f).shieldTransform = l.Add<Transform>("Shield", 1f, 1f);
            var chain = l.Add<Level018Chain>("Chain", 1f, 1f);
            chain.dragDirection = DragBehaviour.Direction.Vertical;
            chain.verticalLimits = new Vector2(-0.5f, 1f);
            chain.hoverTransform = l.Add<Transform>("Hover", 0f, 2f);
            var key = KeyAndLock(l, l.Level.transform);
            chain.keyCollider = key.GetComponent<Collider2D>();
            // The key's collider is handed to the chain and starts disabled; the chain is dragged
            // down by 1.5 to its lower limit of -0.5 before UseKey.
            chain.keyCollider.enabled = false;
            l.Load();
            Spin("Torch", 90f, 70f, 0.3f);
            Assert.Equal(1f, Live<Transform>("Shield").localPosition.y);
            Spin("Torch", 90f, 30f, 0.5f);
            Assert.Equal(2f, Live<Transform>("Shield").localPosition.y);
            Drag("Chain", 0f, -1.5f);
            UseKey(0);
            Solved(18);
        }

        [Fact]
        public void Level019() {
            var l = new Layout(19);
            var states = new[] { Scene.Blank("Off"), Scene.Blank("Moon"), Scene.Blank("Sun") };
            var controller = l.Add<Level019Controller>("Controller", 0f, 3f);
            controller.tip = controller.transform;
            // The requirements ask for Moon on the first button and Sun on the second, and both
            // buttons start on Off; one tap on Button0 and one on Button1 leave the level
            // unsolved, and a second tap on Button1 solves it, matching state indices 1 and 2.
            controller.requirements = new[] { new Level019Controller.Requirement { state = states[1] }, new Level019Controller.Requirement { state = states[2] } };
            controller.buttons = new Level019Button[2];
            for (var i = 0; i < 2; i++) {
                var button = controller.buttons[i] = l.Add<Level019Button>("Button" + i, i - 0.5f, 0f);
                button.GetComponent<SpriteRenderer>().sprite = states[0];
                button.states = states;
                // Each button's border is a SpriteRenderer on a child of that button.
                button.activeBorder = l.Add<SpriteRenderer>("Border", button);
                button.controller = controller;
            }
            l.Load();
            Tap("Button0");
            Tap("Button1");
            Unsolved(19);
            Tap("Button1");
            Solved(19);
        }

        [Fact]
        public void Level020() {
            var l = new Layout(20);
            // The keyboard loader's valid password is 4719, the code that Type later sends as taps
            // on Key4, Key7, Key1 and Key9.
            l.Keyboard("4719");
            var panel = l.Add<Level020Keyboard>("Panel", 0f, -1f);
            var telescope = l.Add<Level020Telescope>("Telescope", 1.5f, 1f);
            panel.telescopeCollider = telescope.GetComponent<Collider2D>();
            telescope.outsideView = Scene.Obj("OutsideView", l.Level.transform);
            telescope.outsideView.SetActive(false);
            // Outside and Close sit under OutsideView, which starts inactive; after the telescope
            // tap Outside is dragged, and after the Close tap Outside must no longer be found.
            l.Add<Level020Outside>("Outside", telescope.outsideView.transform, 0f, 0f);
            l.Add<Level020CloseButton>("Close", telescope.outsideView.transform, 2f, 3f).outsideView = telescope.outsideView;
            l.Load();
            Tap("Telescope");
            Drag("Outside", -1f, 0.5f);
            // The drag of -1 must put Outside at local x -1, compared to 3 decimal places.
            Assert.Equal(-1f, Live<Transform>("Outside").localPosition.x, 3);
            Tap("Close");
            Assert.False(Find("Outside"));
            Tap("Panel");
            Type("4719");
            Solved(20);
        }
    }
}

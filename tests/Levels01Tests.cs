/*
 * Ten xUnit facts, one for each of levels 1 to 10, each build a level in code through Layout, load
 * it, play it through the Layout helpers and Driver, and check the outcome. Each test keeps the
 * same order: creating objects and setting their fields comes first, then Load, which registers
 * the built level under its number and loads it, then input, then checks. Find, Tap, Solved and
 * Unsolved come from the GameTest base class. Unsolved follows inputs that must not finish the
 * level and Solved follows the full input, while Find and Live read objects of the loaded level by
 * name.
 */
using Game.Components;
using Game.Host;
using Game.Levels.Level001;
using Game.Levels.Level002;
using Game.Levels.Level003;
using Game.Levels.Level004;
using Game.Levels.Level005;
using Game.Levels.Level006;
using Game.Levels.Level007;
using Game.Levels.Level008;
using Game.Levels.Level009;
using Game.Levels.Level010;
using UnityEngine;
using Xunit;
using static Game.Tests.Layout;

namespace Game.Tests {
    /// <summary>Levels 1-10: each built as its prefab would hold it and solved by its input.</summary>
    public class Levels01Tests : GameTest {
        /// <summary>
        /// The ring sits at (1.6, 0.2) under the level and one tap on it is the whole input;
        /// Level001TapOnRing must exist before the tap and Level001TapDoor after Solved.
        /// </summary>
        [Fact]
        public void Level001() {
            var l = new Layout(1);
            l.Add<Level001Ring>("Ring", 1.6f, 0.2f);
            l.Load();
            Assert.True(Find("Level001TapOnRing"));
            Tap("Ring");
            Solved(1);
            Assert.True(Find("Level001TapDoor"));
        }

        [Fact]
        public void Level002() {
            var l = new Layout(2);
            var chain = l.Add<Level002Chain>("Chain", 1.5f, 0f);
            // The vertical limits run from -1.5 to 0, so the chain starts at its top limit and the
            // final pull of -1.5 reaches the bottom one.
            chain.dragDirection = Behaviours.DragBehaviour.Direction.Vertical;
            chain.verticalLimits = new Vector2(-1.5f, 0f);
            l.Load();
            Assert.True(Find("Level002Drag"));
            // A pull of 0.6, short of the full range, must leave the chain back at local y 0,
            // compared to 3 decimal places.
            Drag("Chain", 0f, -0.6f);
            Assert.Equal(0f, Live<Transform>("Chain").localPosition.y, 3);
            Drag("Chain", 0f, -1.5f);
            Solved(2);
        }

        [Fact]
        public void Level003() {
            var l = new Layout(3);
            // The lever entity is wired both to the tutorial and to the holder, which accepts it
            // as its only entity.
            var lever = l.Add<Entity>("Lever", -1f, -2f);
            l.Add<Level003TutorialController>("Tutorial", 0f, 3f).entity = lever;
            var holder = l.Add<Level003LeverHolder>("Holder", 1f, 0f);
            holder.entities = new[] { lever };
            holder.leverPlaced = Scene.Obj("Placed", l.Level.transform);
            holder.leverPlaced.SetActive(false);
            // The handle is a child of leverPlaced, which starts inactive, so it can only be
            // reached after the lever is used on the holder.
            l.Add<Level003Handle>("Handle", holder.leverPlaced.transform, 1f).edgesAngles = new Vector2(85f, 0f);
            l.Load();
            Assert.True(Find("Level003Pick"));
            Tap("Lever");
            Assert.True(Find("Level003Select"));
            Tap("Inventory/Cell0");
            Assert.True(Find("Level003Use"));
            Tap("Holder");
            Assert.True(Find("Level003Drag"));
            var handle = Find("Handle");
            // Driver.Drag is called directly because the end is the fixed point (0, 1.58), not an
            // offset from the handle's centre as Layout.Drag takes.
            Driver.Drag(handle, handle.transform.position, new Vector2(0f, 1.58f));
            Solved(3);
        }

        [Fact]
        public void Level004() {
            var l = new Layout(4);
            var plank = l.Add<Level004Plank>("Plank", 0f, 0f);
            plank.dragDirection = Behaviours.DragBehaviour.Direction.Horizontal;
            // With limits 0 to 1.5 and a start at x 0, a drag of +1.5 carries the plank to its
            // right end, and the handle object must be gone once the level is solved.
            plank.horizontalLimits = new Vector2(0f, 1.5f);
            plank.handles = new[] { l.Add<Transform>("Handle", 0.5f, 0.5f).gameObject };
            l.Load();
            Assert.True(Find("Level004Notification"));
            Drag("Plank", 1.5f, 0f);
            Solved(4);
            Assert.False(Find("Handle"));
        }

        [Fact]
        public void Level005() {
            var l = new Layout(5);
            // Scratches is made under the level and hidden through Layout.Hidden; the key shares
            // the picture's position (0, 1), and the picture is dragged down by 2 before the key
            // is tapped.
            l.Add<Level005Picture>("Picture", 0f, 1f).scratches = Hidden(Scene.Obj("Scratches", l.Level.transform));
            var key = l.Add<Entity>("Key", 0f, 1f);
            l.Add<Level005Lock>("Lock", 1.5f, 0f).entities = new[] { key };
            l.Load();
            // The lock is tapped first with nothing selected, and Unsolved checks that this does
            // not finish the level.
            Tap("Lock");
            Unsolved(5);
            Drag("Picture", 0f, -2f);
            Assert.True(Find("Scratches"));
            Tap("Key");
            Tap("Inventory/Cell0");
            Tap("Lock");
            Solved(5);
        }

        [Fact]
        public void Level006() {
            var l = new Layout(6);
            var ball = l.Add<Level006Ball>("Ball", -1f, -1f);
            // The ball's path runs from (-1, -1) to (1, -1), and after the spin the ball must be
            // past local x 0.9.
            ball.path = new[] { l.Add<Transform>("From", -1f, -1f), l.Add<Transform>("To", 1f, -1f) };
            l.Add<Level006Circle>("Circle", 0f, 0f).ball = ball;
            l.Load();
            Assert.True(Find("Level006Rotate"));
            // Spin moves the pointer on a circle of radius 0.4 around the object's centre, from 0°
            // to 720°, two full turns over 2.4 seconds, one drag step a frame.
            Spin("Circle", 0f, 720f, 2.4f);
            Solved(6);
            Assert.True(Live<Transform>("Ball").localPosition.x > 0.9f);
        }

        [Fact]
        public void Level007() {
            var l = new Layout(7);
            var left = l.Add<Level007Curtain>("CurtainLeft", -1f, 0f);
            var right = l.Add<Level007Curtain>("CurtainRight", 1f, 0f);
            // Only the right curtain is flipped; it is dragged towards +x and the left one towards
            // -x.
            right.flip = true;
            l.Add<Level007Door>("Door", 0f, -1f).curtains = new[] { left, right };
            l.Load();
            // The door is tapped with both curtains closed and again with only the left one open;
            // Unsolved after the second tap shows that one open curtain is not enough.
            Tap("Door");
            Drag("CurtainLeft", -1f, 0f);
            Tap("Door");
            Unsolved(7);
            Drag("CurtainRight", 1f, 0f);
            Tap("Door");
            Solved(7);
        }

        [Fact]
        public void Level008() {
            var l = new Layout(8);
            var lever = l.Add<Level008Lever>("Lever", 0f, 0f);
            lever.gate = l.Add<Transform>("Gate", 0f, 0f);
            lever.maxGateY = 1f;
            l.Load();
            // Both spins start at 90° and hold for 1 second before release; a turn to 40° must
            // leave the gate at local y 0, while a turn to 20° solves the level.
            Spin("Lever", 90f, 40f, 0.5f, 1f);
            Assert.Equal(0f, Live<Transform>("Gate").localPosition.y);
            Spin("Lever", 90f, 20f, 0.5f, 1f);
            Solved(8);
        }

        [Fact]
        public void Level009() {
            var l = new Layout(9);
            l.Add<Level009TutorialController>("Tutorial", 0f, 3f);
            var stick = l.Add<Entity>("Stick", -2f, -2f);
            var blade = l.Add<Entity>("Blade", -1f, -2f);
            var axe = l.Add<Entity>("Axe", 0f, 3f);
            // The axe is only reached by combining the stick with the blade, so its collider is
            // switched off and it cannot be tapped in the scene.
            axe.GetComponent<Collider2D>().enabled = false;
            stick.combineWith = new[] { blade };
            stick.combineResult = blade.combineResult = axe;
            var spears = l.Add<Level009Spears>("Spears", 1f, 0f);
            spears.dragDirection = Behaviours.DragBehaviour.Direction.Vertical;
            spears.verticalLimits = new Vector2(-1.5f, 0f);
            var tree = l.Add<Level009Tree>("Tree", 1.5f, 1f);
            tree.entities = new[] { axe };
            tree.removeOnUse = false;
            tree.spears = spears;
            l.Load();
            Tap("Stick");
            Tap("Blade");
            Assert.True(Find("Level009Combine"));
            // After the two picks, Cell0 and Cell1 hold the stick and the blade; selecting one and
            // then the other combines them, and Cell0 is selected again before the tree is tapped.
            Tap("Inventory/Cell0");
            Tap("Inventory/Cell1");
            Tap("Inventory/Cell0");
            Tap("Tree");
            // The tree is first used with the spears still up; only once the spears are dragged
            // down by 1.5 to their lower limit does the next tree tap solve.
            Unsolved(9);
            Drag("Spears", 0f, -1.5f);
            Tap("Tree");
            Solved(9);
            Assert.True(Find("Level009Notification"));
        }

        [Fact]
        public void Level010() {
            var l = new Layout(10);
            var controller = l.Add<Level010Controller>("Controller", 0f, 3f);
            // Each pass makes an item, a ring that starts inactive, and a handle that takes that
            // item and holds the ring; pass 0 becomes the left ring of the controller and pass 1
            // the right.
            for (var i = 0; i < 2; i++) {
                var item = l.Add<Entity>("Item" + i, i - 1f, -2f);
                var ring = l.Add<Level010Ring>("Ring" + i, 2f * i - 1f, 0f);
                ring.handleTransform = ring.transform;
                ring.moveBorder = new Vector2(-1.5f, 0f);
                ring.controller = controller;
                ring.onDragSound = "Chain";
                ring.gameObject.SetActive(false);
                var handle = l.Add<Level010Handle>("Handle" + i, 2f * i - 1f, 1f);
                handle.entities = new[] { item };
                handle.ring = ring.gameObject;
                if (i == 0) {
                    controller.ringLeft = ring;
                } else {
                    controller.ringRight = ring;
                }
            }
            l.Load();
            Tap("Item0");
            Tap("Item1");
            for (var i = 0; i < 2; i++) {
                Tap("Inventory/Cell" + i);
                Tap("Handle" + i);
            }
            var left = Find("Ring0");
            var right = Find("Ring1");
            // Pulling one ring down on its own must not solve; the second attempt presses both
            // rings with fingers 0 and 1 and moves each down by 2 over 0.3 seconds before Settle.
            Driver.Drag(left, left.transform.position, left.transform.position + Vector3.down * 2f);
            Unsolved(10);
            Driver.Press(left, left.transform.position);
            Driver.Move(left.transform.position, left.transform.position + Vector3.down * 2f, 0.3f);
            Driver.Press(right, right.transform.position, 1);
            Driver.Move(right.transform.position, right.transform.position + Vector3.down * 2f, 0.3f, 1);
            Driver.Settle();
            Solved(10);
        }
    }
}

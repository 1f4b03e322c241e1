/*
 * Tests the inventory and the code keyboard on small levels that Layout builds and loads under the
 * id it is given. The tests tap scene objects and inventory cells, then check cell contents,
 * selection marks and saved level states.
 */
using Game.Components;
using Game.Host;
using Game.Levels.Level005;
using Game.UI.Inventory;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    /// <summary>The inventory and the code keyboard, on small layouts loaded as levels.</summary>
    public class InventoryTests : GameTest {
        private static UICell Cell(int index) {
            return Layout.Live<UICell>("Inventory/Cell" + index);
        }

        private static bool Selected(int index) {
            // A cell counts as selected while its Selection child is active.
            return Find("Inventory/Cell" + index + "/Selection") != null;
        }

        [Fact]
        public void InventoryPicksSelectsCombinesAndUsesEntities() {
            var layout = new Layout(12);
            var key = layout.Add<Entity>("Key", -2f, -2f);
            var stick = layout.Add<Entity>("Stick", -1f, -2f);
            var rope = layout.Add<Entity>("Rope", 0f, -2f);
            var hook = layout.Add<Entity>("Hook", 0f, 3f);
            // The hook's collider is off, so it cannot be tapped in the scene. It only comes from
            // combining the stick and the rope, which name each other.
            hook.GetComponent<Collider2D>().enabled = false;
            stick.combineWith = new[] { rope };
            rope.combineWith = new[] { stick };
            stick.combineResult = rope.combineResult = hook;
            for (var i = 0; i < 4; i++) {
                layout.Add<Entity>("Stone" + i, 1f + i * 0.5f, -2f);
            }
            layout.Add<Level005Lock>("Lock", 2f, 1f).entities = new[] { key };
            layout.Load();

            Tap("Key");
            Assert.Equal("Key", Cell(0).GetEntity().name);
            Assert.False(Find("Level012/Key"));
            Assert.Contains("sound Pickup", Output.ToString());
            Tap("Stick");
            Tap("Rope");
            // The key, stick, rope and three stones fill all six cells, 0 to 5, so the fourth
            // stone stays in the scene when tapped.
            for (var i = 0; i < 3; i++) {
                Tap("Stone" + i);
            }
            Tap("Stone3");
            Assert.True(Find("Stone3"));

            // A second tap on a selected cell deselects it, and selecting another cell clears the
            // old selection.
            Tap("Inventory/Cell3");
            Assert.True(Selected(3));
            Tap("Inventory/Cell3");
            Assert.False(Selected(3));
            Tap("Inventory/Cell3");
            Tap("Inventory/Cell0");
            Assert.True(Selected(0) && !Selected(3));

            // The lock lists only the key, so a stone used on it leaves the level unsolved and
            // stays in its cell.
            Tap("Inventory/Cell4");
            Tap("Lock");
            Unsolved(12);
            Assert.NotNull(Cell(4).GetEntity());

            // Combining cell 1 with cell 2 puts the hook in cell 1 and empties cell 2, whose icon
            // is switched off.
            Tap("Inventory/Cell1");
            Tap("Inventory/Cell2");
            Assert.Equal("Hook", Cell(1).GetEntity().name);
            Assert.Null(Cell(2).GetEntity());
            Assert.True(Cell(1).entityIconComponent.enabled && !Cell(2).entityIconComponent.enabled);

            // The key used on the lock is taken from its cell and completes level 12.
            Tap("Inventory/Cell0");
            Tap("Lock");
            Assert.Null(Cell(0).GetEntity());
            Assert.Equal(Data.LevelData.State.Completed, StateOf(12));

            // Loading another level empties all six cells.
            Load(13);
            for (var i = 0; i < 6; i++) {
                Assert.True(Cell(i).Empty());
            }
        }

        [Fact]
        public void KeyboardTypesErasesClosesAndChecksItsCode() {
            var layout = new Layout(56);
            layout.Keyboard("1234");
            layout.Add<Levels.Level056.Level056Keyboard>("Panel", 0f, -1f);
            layout.Load();
            var keyboard = (KeyboardController) Object.FindObjectOfType(typeof(KeyboardController));
            var panel = Find("Panel");
            Assert.Equal("1234", keyboard.validPassword);
            // Closed, the keyboard sits at y 15, and typing on it enters nothing.
            Assert.Equal(15f, keyboard.transform.localPosition.y);
            Tap("Key4");
            Assert.True(string.IsNullOrEmpty(keyboard.textMesh.text));
            // Opening the keyboard raises it to y 0 and makes the panel unhittable until KeyClose
            // lowers it again. KeyErase removes the last digit.
            Tap("Panel");
            Assert.Equal(0f, keyboard.transform.localPosition.y);
            Assert.False(Runner.Hittable(panel));
            Tap("Key1");
            Tap("Key2");
            Assert.Equal("12", keyboard.textMesh.text);
            Tap("KeyErase");
            Assert.Equal("1", keyboard.textMesh.text);
            Tap("KeyClose");
            Assert.Equal(15f, keyboard.transform.localPosition.y);
            Assert.True(Runner.Hittable(panel));

            Tap("Panel");
            Tap("Key2");
            Tap("Key3");
            var last = Find("Key5");
            Driver.Press(last, last.transform.position);
            Driver.Release(last.transform.position, true);
            Driver.Wait(1.2f);
            last = Find("Key1");
            Driver.Press(last, last.transform.position);
            Driver.Release(last.transform.position, true);
            // A wrong entry shows ERROR, which is cleared to empty after Settle, and the level
            // stays unsolved.
            Assert.Equal("ERROR", keyboard.textMesh.text);
            Driver.Settle();
            Assert.Equal("", keyboard.textMesh.text);
            Unsolved(56);

            // Typing the right code completes the level and lowers the keyboard back to y 15.
            foreach (var key in "1234") {
                Tap("Key" + key);
            }
            Assert.Equal(Data.LevelData.State.Completed, StateOf(56));
            Assert.Equal(15f, keyboard.transform.localPosition.y);
        }
    }
}

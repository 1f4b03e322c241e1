/*
 * Checks single components on the main scene. Each test builds what it needs with the host's Scene
 * or Layout helpers, puts copies under the canvas, advances simulated time with Driver.Wait or
 * Driver.Settle, and then reads back the state that the component left. The camera test also
 * changes the screen width and presses a key.
 */
using System.IO;
using System.Linq;
using Game.Components;
using Game.Effects;
using Game.Helpers;
using Game.Host;
using Game.UI;
using Game.UI.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    /// <summary>The small components, each on the main scene.</summary>
    public class ComponentTests : GameTest {
        [Fact]
        public void CameraStretchesShowsFramesAndTakesScreenshots() {
            // The width is set before Restart, so the camera is built for a 600-pixel-wide screen.
            // The change back to 480 comes only after the projection has been read.
            Screen.width = 600;
            Restart();
            var projection = Camera.main.projectionMatrix;
            Screen.width = 480;
            Assert.Equal(1f / 3f, projection.m00, 4);
            Assert.Equal(1f / 5f, projection.m11, 4);
            Driver.Wait(1f);
            Assert.Equal("60", Text("Canvas/FPS"));
            // The files already present are remembered so that the one new file made by Space can
            // be picked out. Single fails if the key makes no file or several.
            var before = Directory.Exists("Screenshots") ? Directory.GetFiles("Screenshots") : new string[0];
            Driver.Key(KeyCode.Space);
            var shot = Directory.GetFiles("Screenshots").Except(before).Single();
            // The screenshot is deleted before its name is checked, so a failing match still
            // leaves no file behind.
            File.Delete(shot);
            Assert.Matches(@"Screenshot\d{18}\.png$", shot);
        }

        [Fact]
        public void EffectsDrawIntoTheirMaterialsAndTextures() {
            var mask = Scene.Blank("Mask");
            var masked = Scene.Obj("Masked", Scene.Prefabs, typeof(SpriteRenderer), typeof(MaskedSprite));
            masked.GetComponent<MaskedSprite>().maskSprite = mask;
            var hover = Scene.Obj("Hover", Scene.Prefabs, typeof(Image), typeof(UITutorialHover));
            hover.GetComponent<UITutorialHover>().imageComponent = hover.GetComponent<Image>();
            var canvas = Find("Canvas").transform;
            var waves = Scene.Obj("Waves", canvas, typeof(SpriteRenderer), typeof(WavesEffect));
            masked = Object.Instantiate(masked, canvas);
            hover = Object.Instantiate(hover, canvas);
            Driver.Wait(1f);
            Assert.Equal(0.1f, waves.GetComponent<SpriteRenderer>().material.GetFloat("_EffectTime"), 2);
            var block = new MaterialPropertyBlock();
            // The mask reaches the masked sprite through a property block, not through its
            // material. It must be the very texture of the mask sprite.
            masked.GetComponent<SpriteRenderer>().GetPropertyBlock(block);
            Assert.Same(mask.texture, block.GetTexture("_MaskTex"));
            // The hover image gets a generated 480 by 800 texture: red around a clear cut-out
            // whose edge, on row 670, falls between columns 139 and 140.
            var texture = hover.GetComponent<Image>().sprite.texture;
            Assert.Equal(new[] { 480, 800 }, new[] { texture.width, texture.height });
            Assert.Equal(Color.red, texture.GetPixel(0, 0));
            Assert.Equal(Color.clear, texture.GetPixel(100, 700));
            Assert.Equal(Color.clear, texture.GetPixel(139, 670));
            Assert.Equal(Color.red, texture.GetPixel(140, 670));
            Assert.Equal(Color.red, texture.GetPixel(100, 640));
        }

        [Fact]
        public void PrefabBlockReplacesItselfWithItsPrefab() {
            var prefab = Scene.Obj("Panel", Scene.Prefabs, typeof(Image));
            var block = Scene.Obj("Block", Scene.Prefabs, typeof(UIPrefabBlock));
            block.GetComponent<UIPrefabBlock>().prefab = prefab;
            // After Settle the instantiated block must be destroyed, which Unity's bool conversion
            // of an object reports as false, and a Panel from its prefab must stand under the
            // menu.
            block = Object.Instantiate(block, Find("Canvas/Menu").transform);
            Driver.Settle();
            Assert.False(block);
            Assert.NotNull(Find("Canvas/Menu/Panel"));
        }

        [Fact]
        public void RotateBehaviourTurnsOnlyItsWayAndWithinItsLimits() {
            // Layout(6) loads as level 6, with a ball that can travel to End and a clockwise
            // circle limited to -30..30 degrees.
            var l = new Layout(6);
            var ball = l.Add<Levels.Level006.Level006Ball>("Ball", 0f, -1f);
            ball.path = new[] { ball.transform, l.Add<Transform>("End", 1f, -1f) };
            var circle = l.Add<Levels.Level006.Level006Circle>("Circle", 0f, 0f);
            circle.ball = ball;
            circle.direction = Behaviours.RotateBehaviour.Direction.Clockwise;
            circle.limitRotation = true;
            circle.limitMin = -30f;
            circle.limitMax = 30f;
            l.Load();
            // The first spin must leave the circle at 0 degrees. The second must leave it at 330,
            // the same angle as the -30 lower limit, because euler angles are read back in 0..360.
            Layout.Spin("Circle", 90f, 130f, 0.3f);
            Assert.Equal(0f, Layout.Live<Transform>("Circle").localEulerAngles.z, 2);
            Layout.Spin("Circle", 90f, 30f, 0.3f);
            Assert.Equal(330f, Layout.Live<Transform>("Circle").localEulerAngles.z, 1);
        }

        [Fact]
        public void AngleToDirectionMapsEachQuarterToItsSwipe() {
            Assert.Equal(MathHelper.SwipeDirection.DOWN, MathHelper.AngleToDirection(90f));
            Assert.Equal(MathHelper.SwipeDirection.RIGHT, MathHelper.AngleToDirection(180f));
            Assert.Equal(MathHelper.SwipeDirection.UP, MathHelper.AngleToDirection(270f));
            Assert.Equal(MathHelper.SwipeDirection.LEFT, MathHelper.AngleToDirection(330f));
        }
    }
}

using Game.Helpers;
using Xunit;


namespace Game.Tests {
    public class ComponentTests {
        [Fact]
        public void AngleToDirectionMapsEachQuarterToItsSwipe() {
            Assert.Equal(MathHelper.SwipeDirection.DOWN, MathHelper.AngleToDirection(90f));
            Assert.Equal(MathHelper.SwipeDirection.RIGHT, MathHelper.AngleToDirection(180f));
            Assert.Equal(MathHelper.SwipeDirection.UP, MathHelper.AngleToDirection(270f));
            Assert.Equal(MathHelper.SwipeDirection.LEFT, MathHelper.AngleToDirection(10f));
            Assert.Equal(MathHelper.SwipeDirection.LEFT, MathHelper.AngleToDirection(330f));
        }
    }
}

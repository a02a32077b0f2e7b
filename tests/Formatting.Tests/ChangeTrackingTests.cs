using SelsaRen.Common.Formatting.SyntaxHighlighting;
using Xunit;

namespace Formatting.Tests
{
    public class ChangeTrackingTests
    {
        [Fact]
        public void TextTypedIntoAnEmptyScript_EndsAtItsLastCharacter()
        {
            var type = typeof(Location).Assembly.GetType("SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptChangeTracking", true);
            var args = new object[] { "", "SELECT 1", null, null, null, null };
            type.GetMethod("CompareStrings").Invoke(null, args);

            var end = (Location)args[5];
            Assert.Equal(7, end.Position);
            Assert.Equal(7, end.Column);
        }

        [Fact]
        public void PositionOnlyAndLineColumnOnlyLocations_AreNotEqual()
        {
            Assert.False(new Location(5) == new Location(0, 5));
        }
    }
}

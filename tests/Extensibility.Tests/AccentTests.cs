using SelsaRen.Common.Extensibility;
using Xunit;

namespace Extensibility.Tests
{
    public class AccentTests
    {
        [Fact]
        public void ALetterTypedAloneAfterAnAccentedLetterStaysPlain()
        {
            const char acute = (char)180;
            KeySequence.Captured('x');

            Assert.Null(KeySequence.Captured(acute));
            Assert.Equal("\u00e1", KeySequence.Captured('a').ToString(AccentFormatter.Default));
            Assert.Null(KeySequence.Captured('e'));
        }
    }
}

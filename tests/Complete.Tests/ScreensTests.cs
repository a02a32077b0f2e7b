using SelsaRen.Complete;
using SelsaRen.Complete.AutoReplacement;
using SelsaRen.Complete.Forms;
using Xunit;

namespace Complete.Tests
{
    public class ScreensTests
    {
        // The screens the add-in makes from their designers: the auto-replacement manager (the manage-replacements command),
        // the linked-server credentials prompt (made with the autocomplete helper) and the error list (the command target's
        // error window); each designer reads its resources.
        [Fact]
        public void TheAddinsScreensAreMadeFromTheirDesigners()
        {
            using (var replacements = new AutoReplaceForm())
                Assert.NotNull(replacements.Controls);
            using (var prompt = new LinkedSrvUserCredentialsPromptForm())
                Assert.NotEmpty(prompt.Controls);
            using (var errors = new ErrorList())
                Assert.NotEmpty(errors.Controls);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Refactor.Controls.Options;
using SelsaRen.Refactor.Controls.Options.Expressions;
using SelsaRen.Refactor.Controls.Options.Lists;
using Xunit;

namespace Refactor.Tests
{
    public class OptionPagesTests
    {
        [Fact]
        public void TheCapitalizationPageIsBuiltWithItsTooltips()
        {
            var page = new Capitalization();

            var tooltips = Descendants(page).OfType<AxControl>().Select(c => c.ToolTipText).ToList();
            Assert.Contains("Enforce capitalization", tooltips);
            Assert.Contains("Format keywords", tooltips);
        }

        // Needs 034's AxControl.GetDPI off Windows: every list and parenthesis control sizes its spinners by it.
        [Fact]
        public void EachListAndParenthesisPageIsBuiltFromItsResourcesAndCarriesTheProfileItShows()
        {
            var pages = new (RefactorSettingsPanel Page, ListType? List, ParenthesisTypes? Parenthesis)[]
            {
                (new Tables(), ListType.Tables, null),
                (new Columns(), ListType.Columns, ParenthesisTypes.Columns),
                (new Values(), ListType.Values, ParenthesisTypes.Values),
                (new WhereInValues(), ListType.WhereInValues, ParenthesisTypes.WhereInValues),
                (new Assignments(), ListType.Assignments, ParenthesisTypes.Assignments),
                (new Variables(), ListType.Variables, null),
                (new Parameters(), ListType.Parameters, ParenthesisTypes.Parameters),
                (new Statements(), null, ParenthesisTypes.NestedSelect),
                (new Arithmetic(), null, ParenthesisTypes.Arithmetic),
                (new Comparison(), null, ParenthesisTypes.Comparison),
                (new Logical(), null, ParenthesisTypes.Logical),
            };
            foreach (var (page, list, parenthesis) in pages)
            {
                Assert.Contains(Descendants(page).OfType<AxControl>(), c => !string.IsNullOrEmpty(c.ToolTipText));

                var shown = new FormattingOptions();
                if (list != null)
                    shown.ListOptions.Get(list.Value).FormatList = false;
                if (parenthesis != null)
                    shown.ParenthesisOptions.Get(parenthesis.Value).AddSpaceOutsideParenthesis = true;
                page.FetchProfile(shown);
                var stored = new FormattingOptions();
                page.StoreProfile(ref stored);

                if (list != null)
                    Assert.False(stored.ListOptions.Get(list.Value).FormatList, page.Name);
                if (parenthesis != null)
                    Assert.True(stored.ParenthesisOptions.Get(parenthesis.Value).AddSpaceOutsideParenthesis, page.Name);
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Scripting;
using SelsaRen.Refactor;
using SelsaRen.Refactor.Forms;
using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Refactor.Forms.Refactor;
using SelsaRen.Refactor.Ssms.MenuItems;
using Xunit;

namespace Refactor.Tests
{
    public class RefactorWindowsTests
    {
        [Fact]
        public void TheEncapsulateErrorAndLanguageWindowsAreMadeFromTheirResources()
        {
            Assert.Equal(new[] { "EncapsulationForm", "SqlErrorsForm", "LanguageOptions" }, AddinDomain.Run(OpenTheEncapsulateErrorAndLanguageWindows));

            // 109's and 107's command targets find their batch formatting command by the name the menu registers
            var batchFormatting = new BatchFormattingMenu(null, null, false, string.Empty);
            Assert.False(string.IsNullOrEmpty(batchFormatting.ShortName));
            Assert.False(string.IsNullOrEmpty(batchFormatting.ButtonText));
            Assert.Equal(batchFormatting.ShortName, new SelsaRen.Refactor.Msvs.MenuItems.BatchFormattingMenu(null, null, false, string.Empty).ShortName);
        }
        // (stubs/Janus.Windows.UI/UIGroupBox.cs) needs ISupportInitialize (BeginInit/EndInit, as UIRebar has) for the designer's cast.
        [Fact]
        public void TheObjectRefactorDialogsAreMadeFromTheirResources()
        {
            // each dialog with the buttons that show an image and have none
            Assert.Equal(new[] { "AddSurrogateKeyForm:", "RemoveParametersForm:", "SplitTableForm:", "SafeRenameFormDX:" }, AddinDomain.Run(OpenTheObjectRefactorDialogs));
        }

        private static string[] OpenTheEncapsulateErrorAndLanguageWindows()
        {
            var opened = new List<string>();
            // as AddinWrapper.EncapsulateAs makes it (not shown: its Shown handler asks the server for the schemas)
            var storedProcedure = Enum.ToObject(typeof(AddinWrapper).Assembly.GetType("SelsaRen.Refactor.EncapsulateType"), 2);
            using (var encapsulation = Internal("EncapsulationForm", "SELECT 1", null, "SELECT 1", Point.Empty, Point.Empty, "server", "database", "", "", storedProcedure))
                opened.Add(encapsulation.GetType().Name);

            // Format SQL's parser errors (AddinWrapper.FormatSql) and the copy-as languages (107's and 109's Languages command)
            foreach (var window in new Form[] { new SqlErrorsForm(new List<SyntaxError>(), 0), new LanguageOptions() })
            {
                using (window)
                {
                    window.Show();
                    window.Close();
                    opened.Add(window.GetType().Name);
                }
            }
            return opened.ToArray();
        }

        private static string[] OpenTheObjectRefactorDialogs()
        {
            var addin = new AddinWrapper();
            var dialogs = new Form[]
            {
                Internal("AddSurrogateKeyForm", null, new List<SqlColumn>(), new List<SqlIndexedConstraint>(), addin),
                Internal("RemoveParametersForm", addin, null),
                Internal("SplitTableForm"),
                new SafeRenameFormDX(addin, null, null, null),
            };
            var opened = new List<string>();
            foreach (var dialog in dialogs)
            {
                using (dialog)
                {
                    dialog.Show();
                    var withoutImage = Descendants(dialog).OfType<AxMetroButton>().Where(b => b.ShowImage && b.TitleImage == null).Select(b => b.Name);
                    opened.Add(dialog.GetType().Name + ":" + string.Join(",", withoutImage));
                    dialog.Close();
                }
            }
            return opened.ToArray();
        }

        private static Form Internal(string name, params object[] arguments)
        {
            var type = typeof(AddinWrapper).Assembly.GetType("SelsaRen.Refactor.Forms.Refactor." + name);
            return (Form)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, arguments, null);
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}

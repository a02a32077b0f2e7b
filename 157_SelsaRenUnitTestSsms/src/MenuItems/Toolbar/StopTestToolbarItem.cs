/*
 * Defines the toolbar command that stops running tests, giving its command name, caption, tooltip
 * and icon, with the rest coming from AddInToolbarItemBase.
 */
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.UI;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems.Toolbar
{
    public class StopTestToolbarItem : AddInToolbarItemBase
    {
        public const string COMMAND = "StopTestToolbarItem";
        internal const string CAPTION = "Stop running";

        public override string ShortName => COMMAND;

        public override string ButtonText => CAPTION;
        
        public override string ToolTip => "Stop current running test(s)";

        internal StopTestToolbarItem(DTE2 appObject, object addinInstance, string bindingLocalized, IOptionsProvider provider) : base(appObject, addinInstance, bindingLocalized, provider)
        {
            CustomIcon = ResourceHelper.StopRunning;
        }

        /// <summary>
        /// SetStopping swaps in a temporary caption while tests are stopping. Stopped puts back the
        /// fixed CAPTION through ButtonText, so the two calls are meant to be made as a pair.
        /// </summary>
        public void SetStopping()
        {
            SetButtonText("Stopping test(s)");
        }

        public void Stopped()
        {
            SetButtonText(ButtonText);
        }
    }
}

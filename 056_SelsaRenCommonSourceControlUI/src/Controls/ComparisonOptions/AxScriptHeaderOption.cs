using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder;
using SelsaRen.Common.SourceControl.UI.Properties;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    /// <summary>
    /// The script header's options (author, date and time, legal tag), each a boolean option of the header group.
    /// </summary>
    public class AxScriptHeaderOption : axOption
    {
        private readonly axBooleanOption[] m_options;

        public AxScriptHeaderOption(OptionsHeaderScript options, IMouseScroll scroll)
        {
            ScrollMouse = scroll;
            m_options = new[]
            {
                new axBooleanOption(ControlStrings.Author, "UseAuthorHeader", options, false, ControlStrings.ScriptHeaderDesc, null, SetDirty, scroll),
                new axBooleanOption(ControlStrings.DateAndTime, "HeaderDateTime", options, false, ControlStrings.DateAndTimeDesc, null, SetDirty, scroll),
                new axBooleanOption(ControlStrings.InsertLegalTagDefault, "UseLegalHeader", options, false, ControlStrings.ScriptHeaderDesc, null, SetDirty, scroll)
            };
            int top = 0;
            foreach (var option in m_options)
            {
                option.Top = top;
                option.Width = Width;
                option.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                top += option.Height;
                Controls.Add(option);
            }
            Height = top;
        }

        public override void LoadOptions(bool dontChangeDirty)
        {
            foreach (var option in m_options)
                option.LoadOptions(dontChangeDirty);
        }

        public override void SaveOptions()
        {
            foreach (var option in m_options)
                option.SaveOptions();
        }

        public override void SetDefault()
        {
            foreach (var option in m_options)
                option.SetDefault();
        }
    }
}

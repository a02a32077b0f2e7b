// One link's script and comparison options editor (077's comparison options control, with a footer that resets the
// options).
using System;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.DiffEngine.UI.Controls;
using SelsaRen.SourceControl.Domain.Options;
using DevExpress.XtraEditors;

namespace SelsaRen.SourceControl.Presentation.Options.Views
{
    public class ScriptOption : XtraUserControl, ILinkingWizard
    {
        private readonly ComparisonOptions m_comparisonOptions;

        public ScriptOption(SelsaRen.Diff.Engine.Options.Options options)
        {
            m_comparisonOptions = new ComparisonOptions(options) { Dock = DockStyle.Fill };
            Controls.Add(m_comparisonOptions);
        }

        public ComparisonOptions ComparisonOptions => m_comparisonOptions;

        public EventHandler<DatabaseModel> DatabaseModelChanged { get; set; }

        /// <summary>
        /// With showFooter false the page holding the editor shows the footer.
        /// </summary>
        public void AddDefaultsFooter(bool showFooter = true)
        {
            if (!showFooter)
                return;

            var footer = new PanelControl { Dock = DockStyle.Bottom, Height = 36 };
            var reset = new SimpleButton { Text = "Reset to defaults", Width = 120, Left = 6, Top = 6 };
            reset.Click += (sender, e) => SetDefaults();
            footer.Controls.Add(reset);
            Controls.Add(footer);
        }

        public void Save()
        {
            m_comparisonOptions.SaveOptions();
        }

        public void SetDefaults()
        {
            m_comparisonOptions.SetDefaults();
        }

        public bool LoadMyDefaults(SelsaRen.Diff.Engine.Options.Options myDefaults)
        {
            if (myDefaults == null)
                return false;

            CopyOptions(myDefaults, m_comparisonOptions.Options);
            m_comparisonOptions.LoadOptions();
            return true;
        }

        public void UpdateMyDefaults(MyDefaultsOptions myDefaults)
        {
            Save();
            myDefaults.ComparisonOptions = new SelsaRen.Diff.Engine.Options.Options();
            CopyOptions(m_comparisonOptions.Options, myDefaults.ComparisonOptions);
        }

        private static void CopyOptions(SelsaRen.Diff.Engine.Options.Options source, SelsaRen.Diff.Engine.Options.Options target)
        {
            foreach (PropertyInfo property in typeof(SelsaRen.Diff.Engine.Options.Options).GetProperties())
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(target, property.GetValue(source, null), null);
            }
        }
    }
}

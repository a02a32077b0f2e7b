using System;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Lets the user pick the application theme: the choice is written to the product's options and applied at once.
    /// Its callers (the options pages of 021 and 089) set ThemeOptions and read its Theme back.
    /// </summary>
    public class ThemeChooser : UserControl
    {
        private static readonly string[] Themes = { "Visual Studio 2013 Light", "Visual Studio 2013 Blue", "Visual Studio 2013 Dark" };

        private readonly Label m_label;
        private readonly ComboBox m_themes;
        private IThemeOptions m_themeOptions;
        private bool m_loading;

        public ThemeChooser()
        {
            m_label = new Label { Text = "Theme:", AutoSize = true, Left = 0, Top = 4 };
            m_themes = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 60, Top = 0, Width = 220 };
            m_themes.Items.AddRange(Themes);
            m_themes.SelectedIndexChanged += Themes_SelectedIndexChanged;
            Controls.Add(m_label);
            Controls.Add(m_themes);
        }

        public IThemeOptions ThemeOptions
        {
            get { return m_themeOptions; }
            set
            {
                m_themeOptions = value;
                m_loading = true;
                try
                {
                    string theme = value == null || string.IsNullOrEmpty(value.Theme) ? Theming.GetDefaultTheme() : value.Theme;
                    int index = Array.IndexOf(Themes, theme);
                    if (index < 0)
                        index = m_themes.Items.Add(theme);
                    m_themes.SelectedIndex = index;
                }
                finally
                {
                    m_loading = false;
                }
            }
        }

        private void Themes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_loading || m_themeOptions == null || m_themes.SelectedItem == null)
                return;

            m_themeOptions.Theme = (string)m_themes.SelectedItem;
            Theming.ApplyThemes(m_themeOptions);
        }
    }
}

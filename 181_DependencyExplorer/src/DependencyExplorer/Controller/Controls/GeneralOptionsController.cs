/*
 * Copies the general options (whether system objects are included, the theme and the dependency
 * depth) between the GeneralOptions view and the AppSettings model. LoadDefaults and LoadValues
 * fill the view, and SetValues saves it.
 */
using SelsaRen.Common.UI;
using DependencyExplorer.View.Controls;
using DependencyExplorer.Properties;
using DependencyExplorer.UI.Dialogs.OptionDialog;
using DependencyExplorer.View.Controls.Options;

namespace DependencyExplorer.Controller.Controls
{
    internal class GeneralOptionsController
    {
        private AppSettings m_model;
        private GeneralOptions m_view;

        public GeneralOptionsController(GeneralOptions view)
        {
            m_view = view;
            m_model = AppSettings.Instance;
        }

        public void LoadDefaults()
        {
            m_view.IncludeSystemObjects = m_model.DefaultOptionSettings.IncludeSystemObjects;
            // The default theme comes from Theming.GetDefaultTheme, not from
            // DefaultOptionSettings, and is wrapped in a new ThemeOptions on each call.
            var theme = Theming.GetDefaultTheme();
            ThemeOptions themeOptions = new ThemeOptions
            {
                Theme = theme
            };
            m_view.ThemeOptions = themeOptions;
            m_view.DependencyDepth = m_model.DefaultOptionSettings.DependencyDepth;
        }

        public void LoadValues()
        {
            // Reads OptionsSettings without a null check, unlike
            // ExportOptionsController.SetValues, which guards the same object.
            m_view.IncludeSystemObjects = m_model.OptionsSettings.IncludeSystemObjects;
            m_view.ThemeOptions = m_model.OptionsSettings.SelectedTheme;
            m_view.DependencyDepth = m_model.OptionsSettings.DependencyDepth;
        }

        /// <summary>
        /// The view is written into OptionsSettings, which is where LoadValues reads from.
        /// </summary>
        public void SetValues()
        {
            // The three fields are written into the existing OptionsSettings object; no null check
            // is made.
            m_model.OptionsSettings.IncludeSystemObjects = m_view.IncludeSystemObjects;
            m_model.OptionsSettings.SelectedTheme = m_view.ThemeOptions;
            m_model.OptionsSettings.DependencyDepth = m_view.DependencyDepth;
        }
    }
}

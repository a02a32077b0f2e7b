/*
 * Moves the general options, meaning system-object inclusion, theme, dependency depth and
 * telemetry, between a GeneralOptions view and the AppSettings singleton.
 */
using SelsaRen.Common.DependencyExplorer.View.Controls.Options;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.DependencyExplorer.Controller.Controls
{
    internal class GeneralOptionsController
    {
        #region Fields

        private readonly AppSettings m_model;
        private readonly GeneralOptions m_view;

        #endregion

        #region Constructors

        /// <summary>
        /// Hands the settings object itself to the view as its telemetry options. Afterwards, the
        /// view's TelemetryOn is read and written through that object.
        /// </summary>
        public GeneralOptionsController(GeneralOptions view)
        {
            m_view = view;

            m_model = AppSettings.Instance;

            m_view.TelemetryOptions = m_model;
        }
        #endregion

        #region Methods

        /// <summary>
        /// The default theme comes from Theming.GetDefaultTheme, not from stored defaults.
        /// Telemetry has no default here, so the current TelemetryOn value is kept.
        /// </summary>
        public void LoadDefaults()
        {
            m_view.IncludeSystemObjects = m_model.DefaultOptionSettings.IncludeSystemObjects;
            UI.Dialogs.OptionDialog.ThemeOptions defaultTheme = new UI.Dialogs.OptionDialog.ThemeOptions
            {
                Theme = Theming.GetDefaultTheme()
            };

            m_view.ThemeOptions = defaultTheme;
            m_view.DependencyDepth = m_model.DefaultOptionSettings.DependencyDepth;

            m_view.TelemetryOptions.TelemetryOn = m_model.TelemetryOn;
        }
        /// <summary>
        /// Fills the view from the current settings. The depth is read from SelectedDepth.
        /// </summary>
        public void LoadValues()
        {
            m_view.IncludeSystemObjects = m_model.IsIncludeSystemObjects;
            m_view.ThemeOptions = m_model.OptionsSettings.SelectedTheme;
            m_view.DependencyDepth = m_model.SelectedDepth;
            m_view.TelemetryOptions.TelemetryOn = m_model.TelemetryOn;
        }
        /// <summary>
        /// Stores the view's values. The depth is written to OptionsSettings.DependencyDepth.
        /// </summary>
        public void SetValues()
        {
            m_model.IsIncludeSystemObjects = m_view.IncludeSystemObjects;
            m_model.OptionsSettings.SelectedTheme = m_view.ThemeOptions;

            m_model.OptionsSettings.DependencyDepth = m_view.DependencyDepth;

            m_model.TelemetryOn = m_view.TelemetryOptions.TelemetryOn;
        }

        #endregion
    }
}

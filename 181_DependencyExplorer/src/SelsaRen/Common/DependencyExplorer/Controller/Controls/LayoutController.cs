/*
 * Moves the print layout values, namely image scale choice, manual scale, print choice and
 * page-number flag, between a Layout view and the AppSettings singleton. Three sets are involved:
 * DefaultPrintSettings, the saved Settings, and the in-progress CurrentPrint.
 */
using SelsaRen.Common.DependencyExplorer.View.Controls.Print;

namespace SelsaRen.Common.DependencyExplorer.Controller.Controls
{
    internal class LayoutController
    {
        #region Fields

        private readonly AppSettings m_model;
        private readonly Layout m_view;

        #endregion

        #region Constructors

        public LayoutController(Layout view)
        {
            m_view = view;
            m_model = AppSettings.Instance;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the view from DefaultPrintSettings.
        /// </summary>
        public void LoadDefaults()
        {
            m_view.ImageScaleSelectedIndex = m_model.DefaultPrintSettings.ImageScaleSelectedIndex;
            m_view.ManualScale = m_model.DefaultPrintSettings.ManualScale;
            m_view.PrintSelectedIndex = m_model.DefaultPrintSettings.PrintSelectedIndex;
            m_view.IncludePageNumber = m_model.DefaultPrintSettings.IncludePageNumber;
        }

        /// <summary>
        /// Fills the view from the saved Settings.
        /// </summary>
        public void LoadValues()
        {
            m_view.ImageScaleSelectedIndex = m_model.Settings.ImageScaleSelectedIndex;
            m_view.ManualScale = m_model.Settings.ManualScale;
            m_view.PrintSelectedIndex = m_model.Settings.PrintSelectedIndex;
            m_view.IncludePageNumber = m_model.Settings.IncludePageNumber;
        }

        /// <summary>
        /// Writes the view into CurrentPrint and then raises the view's ValueChanged event. Nothing
        /// happens, not even the event, when CurrentPrint is null.
        /// </summary>
        public void SetCurrentValues()
        {
            if (m_model.CurrentPrint != null)
            {
                m_model.CurrentPrint.ImageScaleSelectedIndex = m_view.ImageScaleSelectedIndex;
                m_model.CurrentPrint.ManualScale = m_view.ManualScale;
                m_model.CurrentPrint.PrintSelectedIndex = m_view.PrintSelectedIndex;
                m_model.CurrentPrint.IncludePageNumber = m_view.IncludePageNumber;

                // The event is raised with a null sender and null arguments, so handlers must not
                // rely on either.
                m_view.ValueChanged?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Saves the view's current values as the new DefaultPrintSettings.
        /// </summary>
        public void SetDefaults()
        {
            m_model.DefaultPrintSettings.ImageScaleSelectedIndex = m_view.ImageScaleSelectedIndex;
            m_model.DefaultPrintSettings.ManualScale = m_view.ManualScale;
            m_model.DefaultPrintSettings.PrintSelectedIndex = m_view.PrintSelectedIndex;
            m_model.DefaultPrintSettings.IncludePageNumber = m_view.IncludePageNumber;
        }

        /// <summary>
        /// Makes CurrentPrint the saved Settings by assignment. It does not read the view, so
        /// SetCurrentValues must run first for the view's edits to be included.
        /// </summary>
        public void SetValues() => m_model.Settings = m_model.CurrentPrint;

        #endregion
    }
}

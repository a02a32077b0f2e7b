/*
 * Moves page setup (orientation, four margins, page size and unit) between the Page view and the
 * AppSettings print stores. It follows the same sequence as the layout and printer controllers: a
 * Load method, then SetCurrentValues, then SetValues. It also switches the A3 and A4 tooltips to
 * match the selected unit.
 */
namespace DependencyExplorer.Controller.Controls
{
    using DependencyExplorer.Properties;
    using DependencyExplorer.View.Controls.Print;

    internal class PageController
    {
        private AppSettings m_model;
        private Page m_view;

        public PageController(Page view)
        {
            m_view = view;
            m_model = AppSettings.Instance;
        }

        /// <summary>
        /// Picks the inch tooltips only when UnitText equals GuiStrings.UnitInch; any other text,
        /// including null, selects the centimetre versions. The tooltips are set only here, so this
        /// must run again whenever UnitText changes.
        /// </summary>
        public void ChangePageSizeTooltips()
        {
            m_view.A3Tooltip = Equals(m_view.UnitText, GuiStrings.UnitInch) ? GuiStrings.PageA3BodyTooltipInches : GuiStrings.PageA3BodyTooltipCentimeters;
            m_view.A4Tooltip = Equals(m_view.UnitText, GuiStrings.UnitInch) ? GuiStrings.PageA4BodyTooltipInches : GuiStrings.PageA4BodyTooltipCentimeters;
        }

        public void LoadDefaults()
        {
            m_view.OrientationSelectedIndex = m_model.DefaultPrintSettings.OrientationSelectedIndex;
            m_view.MarginTop = m_model.DefaultPrintSettings.MarginTop;
            m_view.MarginBottom = m_model.DefaultPrintSettings.MarginBottom;
            m_view.MarginLeft = m_model.DefaultPrintSettings.MarginLeft;
            m_view.MarginRight = m_model.DefaultPrintSettings.MarginRight;
            // The default store keeps the page size index as PageSize, while Settings and
            // CurrentPrint use PageSizeSelectedIndex; SetDefaults writes the same PageSize field.
            m_view.PageSizeSelectedIndex = m_model.DefaultPrintSettings.PageSize;
            m_view.UnitText = m_model.DefaultPrintSettings.Unit;
        }

        public void LoadValues()
        {
            m_view.MarginTop = m_model.Settings.MarginTop;
            m_view.MarginBottom = m_model.Settings.MarginBottom;
            m_view.MarginLeft = m_model.Settings.MarginLeft;
            m_view.MarginRight = m_model.Settings.MarginRight;
            m_view.PageSizeSelectedIndex = m_model.Settings.PageSizeSelectedIndex;
            m_view.UnitText = m_model.Settings.Unit;
            m_view.OrientationSelectedIndex = m_model.Settings.OrientationSelectedIndex;
        }

        /// <summary>
        /// Stages the view in CurrentPrint, skipped when that is null, then raises ValueChanged
        /// with null arguments.
        /// </summary>
        public void SetCurrentValues()
        {
            if (m_model.CurrentPrint != null)
            {
                m_model.CurrentPrint.Unit = m_view.UnitText;
                m_model.CurrentPrint.OrientationSelectedIndex = m_view.OrientationSelectedIndex;
                m_model.CurrentPrint.MarginTop = m_view.MarginTop;
                m_model.CurrentPrint.MarginBottom = m_view.MarginBottom;
                m_model.CurrentPrint.MarginLeft = m_view.MarginLeft;
                m_model.CurrentPrint.MarginRight = m_view.MarginRight;
                m_model.CurrentPrint.PageSizeSelectedIndex = m_view.PageSizeSelectedIndex;
                m_view.ValueChanged?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Makes the current page setup the defaults that LoadDefaults reads back.
        /// </summary>
        public void SetDefaults()
        {
            m_model.DefaultPrintSettings.OrientationSelectedIndex = m_view.OrientationSelectedIndex;
            m_model.DefaultPrintSettings.MarginTop = m_view.MarginTop;
            m_model.DefaultPrintSettings.MarginBottom = m_view.MarginBottom;
            m_model.DefaultPrintSettings.MarginLeft = m_view.MarginLeft;
            m_model.DefaultPrintSettings.MarginRight = m_view.MarginRight;
            m_model.DefaultPrintSettings.PageSize = m_view.PageSizeSelectedIndex;
            m_model.DefaultPrintSettings.Unit = m_view.UnitText;
        }

        public void SetValues()
        {
            // Makes the same assignment as LayoutController.SetValues and
            // PrinterController.SetValues; whichever runs commits the whole staged CurrentPrint.
            m_model.Settings = m_model.CurrentPrint;
        }
    }
}

/*
 * Moves the page setup values, namely orientation, four margins, page size and unit, between a
 * Page view and the AppSettings print sets. It also switches the A3 and A4 size tooltips to match
 * the selected unit.
 */
using SelsaRen.Common.DependencyExplorer.View.Controls.Print;

namespace SelsaRen.Common.DependencyExplorer.Controller.Controls
{
    internal class PageController
    {
        #region Fields

        private readonly AppSettings m_model;
        private readonly Page m_view;

        #endregion

        #region Constructors

        public PageController(Page view)
        {
            m_view = view;
            m_model = AppSettings.Instance;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The tooltips switch to inches only when the unit text equals the inch resource string
        /// exactly. Any other text, including an empty one, gets the centimeter tooltips.
        /// </summary>
        public void ChangePageSizeTooltips()
        {
            if (m_view.UnitText.Equals(Properties.GuiStrings.UnitInch))
            {
                m_view.A3Tooltip = Properties.GuiStrings.PageA3BodyTooltipInches;
                m_view.A4Tooltip = Properties.GuiStrings.PageA4BodyTooltipInches;
            }
            else
            {
                m_view.A3Tooltip = Properties.GuiStrings.PageA3BodyTooltipCentimeters;
                m_view.A4Tooltip = Properties.GuiStrings.PageA4BodyTooltipCentimeters;
            }
        }

        /// <summary>
        /// Fills the view from DefaultPrintSettings. In that set, the page size is held in PageSize
        /// rather than PageSizeSelectedIndex.
        /// </summary>
        public void LoadDefaults()
        {
            m_view.OrientationSelectedIndex = m_model.DefaultPrintSettings.OrientationSelectedIndex;
            m_view.MarginTop = m_model.DefaultPrintSettings.MarginTop;
            m_view.MarginBottom = m_model.DefaultPrintSettings.MarginBottom;
            m_view.MarginLeft = m_model.DefaultPrintSettings.MarginLeft;
            m_view.MarginRight = m_model.DefaultPrintSettings.MarginRight;
            m_view.PageSizeSelectedIndex = m_model.DefaultPrintSettings.PageSize;
            m_view.UnitText = m_model.DefaultPrintSettings.Unit;
        }

        /// <summary>
        /// Fills the view from the saved Settings. Orientation is assigned last here but first in
        /// LoadDefaults.
        /// </summary>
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
        /// Writes the view into CurrentPrint and then raises ValueChanged with null sender and
        /// arguments. Nothing happens when CurrentPrint is null.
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
        /// Saves the view as the new defaults. The page size index goes into
        /// DefaultPrintSettings.PageSize.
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

        /// <summary>
        /// Makes CurrentPrint the saved Settings. It does not read the view, so SetCurrentValues
        /// must run first.
        /// </summary>
        public void SetValues() => m_model.Settings = m_model.CurrentPrint;

        #endregion
    }
}

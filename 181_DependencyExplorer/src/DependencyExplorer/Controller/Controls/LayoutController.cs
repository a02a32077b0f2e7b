/*
 * Moves print-layout choices (image scale, manual scale, print selection and page numbering)
 * between the Layout view and three AppSettings print stores: DefaultPrintSettings, Settings and
 * the working CurrentPrint. SetCurrentValues stages the view in CurrentPrint, and SetValues then
 * makes CurrentPrint the saved Settings.
 */
using System.Drawing.Printing;
using DependencyExplorer.View.Controls.Print;

namespace DependencyExplorer.Controller.Controls
{
    using DependencyExplorer.Properties;

    internal class LayoutController
    {
        private readonly AppSettings m_model;
        private readonly Layout m_view;

        public LayoutController(Layout view)
        {
            m_view = view;
            m_model = AppSettings.Instance;
        }

        public void LoadDefaults()
        {
            m_view.ImageScaleSelectedIndex = m_model.DefaultPrintSettings.ImageScaleSelectedIndex;
            m_view.ManualScale = m_model.DefaultPrintSettings.ManualScale;
            m_view.PrintSelectedIndex = m_model.DefaultPrintSettings.PrintSelectedIndex;
            m_view.IncludePageNumber = m_model.DefaultPrintSettings.IncludePageNumber;
        }

        public void LoadValues()
        {
            // LoadValues reads the committed Settings, not CurrentPrint, so staged but uncommitted
            // changes are not shown.
            m_view.ImageScaleSelectedIndex = m_model.Settings.ImageScaleSelectedIndex;
            m_view.ManualScale = m_model.Settings.ManualScale;
            m_view.PrintSelectedIndex = m_model.Settings.PrintSelectedIndex;
            m_view.IncludePageNumber = m_model.Settings.IncludePageNumber;
        }

        /// <summary>
        /// Does nothing while CurrentPrint is null. Otherwise, after copying, it raises the view's
        /// ValueChanged with a null sender and null arguments so subscribers can react.
        /// </summary>
        public void SetCurrentValues()
        {
            if (m_model.CurrentPrint != null)
            {
                m_model.CurrentPrint.ImageScaleSelectedIndex = m_view.ImageScaleSelectedIndex;
                m_model.CurrentPrint.ManualScale = m_view.ManualScale;
                m_model.CurrentPrint.PrintSelectedIndex = m_view.PrintSelectedIndex;
                m_model.CurrentPrint.IncludePageNumber = m_view.IncludePageNumber;
                m_view.ValueChanged?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Makes the current view the layout defaults that LoadDefaults reads back.
        /// </summary>
        public void SetDefaults()
        {
            m_model.DefaultPrintSettings.ImageScaleSelectedIndex = m_view.ImageScaleSelectedIndex;
            m_model.DefaultPrintSettings.ManualScale = m_view.ManualScale;
            m_model.DefaultPrintSettings.PrintSelectedIndex = m_view.PrintSelectedIndex;
            m_model.DefaultPrintSettings.IncludePageNumber = m_view.IncludePageNumber;
        }

        /// <summary>
        /// Assigns CurrentPrint to Settings. PageController and PrinterController do the same
        /// assignment, so calling any one of them commits the values all three views staged.
        /// </summary>
        public void SetValues()
        {
            m_model.Settings = m_model.CurrentPrint;
        }
    }
}

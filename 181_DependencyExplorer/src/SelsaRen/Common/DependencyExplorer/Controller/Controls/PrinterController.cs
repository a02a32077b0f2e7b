/*
 * Moves the printer choices, namely printer name, black-and-white mode and copy count, between a
 * Printer view and the AppSettings print sets. On construction, it fills the printer list from the
 * printers installed on the machine.
 */
using System.Drawing.Printing;
using SelsaRen.Common.DependencyExplorer.View.Controls.Print;

namespace SelsaRen.Common.DependencyExplorer.Controller.Controls
{
    internal class PrinterController
    {
        #region Fields

        private readonly AppSettings m_model;
        private readonly Printer m_view;

        #endregion

        #region Constructors

        /// <summary>
        /// Inic runs before any Load method, so the printer list is already filled when a stored
        /// printer name is assigned.
        /// </summary>
        public PrinterController(Printer view)
        {
            m_view = view;
            m_model = AppSettings.Instance;
            Inic();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the view from DefaultPrintSettings.
        /// </summary>
        public void LoadDefaults()
        {
            m_view.PrinterName = m_model.DefaultPrintSettings.PrinterName;
            m_view.BlackOrWhite = m_model.DefaultPrintSettings.BlackOrWhite;
            m_view.NumberOfCopies = m_model.DefaultPrintSettings.NumberOfCopies;
        }

        /// <summary>
        /// Fills the view from the saved Settings. This overwrites the first-printer preselection
        /// made by Inic.
        /// </summary>
        public void LoadValues()
        {
            m_view.PrinterName = m_model.Settings.PrinterName;
            m_view.BlackOrWhite = m_model.Settings.BlackOrWhite;
            m_view.NumberOfCopies = m_model.Settings.NumberOfCopies;
        }

        /// <summary>
        /// Writes the view into CurrentPrint and then raises ValueChanged with null sender and
        /// arguments. Nothing happens when CurrentPrint is null.
        /// </summary>
        public void SetCurrentValues()
        {
            if (m_model.CurrentPrint != null)
            {
                m_model.CurrentPrint.PrinterName = m_view.PrinterName;
                m_model.CurrentPrint.BlackOrWhite = m_view.BlackOrWhite;
                m_model.CurrentPrint.NumberOfCopies = m_view.NumberOfCopies;
                m_view.ValueChanged?.Invoke(null, null);
            }
        }

        public void SetDefaults()
        {
            m_model.DefaultPrintSettings.PrinterName = m_view.PrinterName;
            m_model.DefaultPrintSettings.BlackOrWhite = m_view.BlackOrWhite;
            m_model.DefaultPrintSettings.NumberOfCopies = m_view.NumberOfCopies;
        }

        /// <summary>
        /// Makes CurrentPrint the saved Settings. SetCurrentValues must run first for the view's
        /// choices to be included.
        /// </summary>
        public void SetValues() => m_model.Settings = m_model.CurrentPrint;

        /// <summary>
        /// Clears and refills the printer list in the order the system reports the installed
        /// printers.
        /// </summary>
        private void Inic()
        {
            m_view.Printers.Items.Clear();
            foreach (string printer in PrinterSettings.InstalledPrinters)
                m_view.Printers.Items.Add(printer);

            // On a machine with no installed printers, the list stays empty and PrinterName is not
            // assigned. Otherwise the first printer reported is preselected.
            if (PrinterSettings.InstalledPrinters.Count > 0)
                m_view.PrinterName = PrinterSettings.InstalledPrinters[0];
        }

        #endregion
    }
}

/*
 * Moves the printer name, the black-and-white mode and the copy count between the Printer view and
 * the AppSettings print stores. It uses the same sequence as the page and layout controllers: a
 * Load method, then SetCurrentValues, then SetValues.
 */
using System.Drawing.Printing;

namespace DependencyExplorer.Controller.Controls
{
    using DependencyExplorer.View.Controls.Print;

    internal class PrinterController
    {
        private AppSettings m_model;
        private Printer m_view;

        public PrinterController(Printer view)
        {
            m_view = view;
            m_model = AppSettings.Instance;

            // Runs in the constructor, so the printer list is filled before any Load method sets
            // PrinterName.
            Inic();
        }

        public void LoadDefaults()
        {
            m_view.PrinterName = m_model.DefaultPrintSettings.PrinterName;
            m_view.BlackOrWhite = m_model.DefaultPrintSettings.BlackOrWhite;
            m_view.NumberOfCopies = m_model.DefaultPrintSettings.NumberOfCopies;
        }

        public void LoadValues()
        {
            m_view.PrinterName = m_model.Settings.PrinterName;
            m_view.BlackOrWhite = m_model.Settings.BlackOrWhite;
            m_view.NumberOfCopies = m_model.Settings.NumberOfCopies;
        }

        /// <summary>
        /// Skipped when CurrentPrint is null; otherwise it raises ValueChanged after copying.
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

        public void SetValues()
        {
            m_model.Settings = m_model.CurrentPrint;
        }

        /// <summary>
        /// Replaces the list items with the name of each installed printer from
        /// PrinterSettings.InstalledPrinters and preselects the first. With no printers installed,
        /// the list stays empty and PrinterName is left unchanged. A later LoadValues or
        /// LoadDefaults overwrites this selection.
        /// </summary>
        private void Inic()
        {
            m_view.Printers.Items.Clear();

            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                m_view.Printers.Items.Add(printer);
            }

            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                m_view.PrinterName = PrinterSettings.InstalledPrinters[0];
            }
        }
    }
}

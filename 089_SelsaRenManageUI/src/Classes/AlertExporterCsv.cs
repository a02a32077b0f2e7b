/*
 * Writes alert records to a CSV file, replacing any existing file: the constructor keeps the list,
 * and ExportCSV writes an optional header, set by a shared option, then one line per record sorted
 * by Ip.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.ViewModels;

namespace SelsaRen.Manage.UI.Classes
{
    internal class AlertExporterCsv
    {
        private readonly List<SelsaRen.Manage.Shared.ViewModels.InventoryridDS> m_alerts;

        public AlertExporterCsv(List<SelsaRen.Manage.Shared.ViewModels.InventoryridDS> alerts)
        {
            m_alerts = alerts;
        }
        public void ExportCSV(string filename)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            // The using block closes the file even if a record's ToCsv throws.
            using (var w = File.CreateText(filename))
            {
                if (ManageOptions.Instance.chHeader)
                {
                    w.WriteLine("Result,Database,Action,Server,Time,Duration,User,Message");
                }
                // OrderBy is stable, so records with equal Ip keep their list order; an empty list
                // yields only the header, or an empty file.
                var collection = m_alerts.OrderBy(c => c.Ip).ToList();
                foreach (var record in collection)
                {
                    w.WriteLine(record.ToCsv());
                }
            }
        }
    }
}

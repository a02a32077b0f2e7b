/*
 * Event arguments that carry the list of exported reports that was just bound to the grid.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Reports.Exporting;

namespace SelsaRen.Comply.WebForms.Reports.Exported
{
	public class LoadedExportedReportsEventArgs : EventArgs
	{
        public LoadedExportedReportsEventArgs(List<ExportedReport> items)
		{
			this.Items = items;
		}

        public List<ExportedReport> Items { get; set; }
		
	}
}

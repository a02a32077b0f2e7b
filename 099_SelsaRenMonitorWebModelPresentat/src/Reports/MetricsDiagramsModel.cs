/*
 * Three strings describing one metric diagram: its Type, Query and Name.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class MetricsDiagramsModel
    {
        public string Type { get; set; }
        public string Query { get; set; }
        public string Name { get; set; }
    }
}

/*
 * Gives a Telerik report item, group, data source or graph axis a new GUID string as its name when
 * the current name is null, empty or whitespace; an existing name is left unchanged. A fresh GUID
 * per call keeps generated names unique in practice.
 */
using System;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    /// <summary>
    /// Name-providing functions for telerik Items
    /// </summary>
    public static class Namer
    {
        public static void NameIt(Telerik.Reporting.ReportItemBase item)
        {
            if (String.IsNullOrWhiteSpace(item.Name))
                item.Name = Guid.NewGuid().ToString();
        }
        public static void NameIt(Telerik.Reporting.GroupBase item)
        {
            if (String.IsNullOrWhiteSpace(item.Name))
                item.Name = Guid.NewGuid().ToString();
        }
        public static void NameIt(Telerik.Reporting.DataSource item)
        {
            if (String.IsNullOrWhiteSpace(item.Name))
                item.Name = Guid.NewGuid().ToString();
        }
        public static void NameIt(Telerik.Reporting.GraphAxis item)
        {
            if (String.IsNullOrWhiteSpace(item.Name))
                item.Name = Guid.NewGuid().ToString();
        }
    }
    
}

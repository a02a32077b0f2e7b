/*
 * Holds a report's filter, display columns and sort order as plain serializable data with no
 * logic; each property stays null until assigned.
 */
using System;
using System.Reflection;

using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Shared.Columns;

namespace SelsaRen.Comply.Reports.Shared
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ReportDefinition
    {
        public Node Filter
        {
            set;
            get;
        }

        /// <summary>
        /// Jagged array: each element is its own array of output columns, and inner arrays may
        /// differ in length.
        /// </summary>
        public OutputColumn[][] DisplayColumns
        {
            set;
            get;
        }

        public OrderByColumn[] OrderBy
        {
            get;
            set;
        }
    }
}

/*
 * Holds one report filter: its type, its raw value and, for operation filters, the selected
 * operations, with change notifications on type and value. How IsEmpty reads Value depends on the
 * type: a Period for StartTime, a List<OperationType> or an int[] for Operation, and a string
 * otherwise. Autocomplete lists come from a static LookupsData shared by all instances, chosen by
 * the column type that Parameter.Dictionary gives for the filter type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Shared;
using System.Xml.Serialization;
using System.Reflection;
using System.Linq.Expressions;
using SelsaRen.Comply.Shared.Reports;

namespace SelsaRen.Comply.Reports.Common
{
    /// <summary>
    /// XmlInclude names the types that XmlSerializer must recognise when they appear as derived
    /// types or inside Value.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(EventSourceParameterValue))]
    [XmlInclude(typeof(Period))]
    [XmlInclude(typeof(EventSourceParameterItem))]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ParameterValue : NotifyPropertyChanged<ParameterValue>
    {
        #region Properties

        private ParameterType m_parameterType;
        public ParameterType ParameterType
        {
            get { return m_parameterType; }
            set
            {
                // Notifies only on a real change, whereas the Value setter always notifies.
                if (m_parameterType != value)
                {
                    m_parameterType = value;
                    OnPropertyChanged(p => p.ParameterType);
                }
            }
        }

        [XmlIgnore]
        public Parameter ParameterInfo
        {
            get
            {
                // Throws KeyNotFoundException if the filter type has no entry in the dictionary.
                return Parameter.Dictionary[ParameterType];
            }
        }


        private object m_value;
        public object Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                OnPropertyChanged(p => p.Value);
            }
        }

        public object GetValue()
        {
            if (ParameterType == ParameterType.Operation)
            {
                return SelectedOperations;
            }

            return Value;
        }

        public bool IsEmpty()
        {
            switch (ParameterType)
            {
                case ParameterType.StartTime:
                    {
                        Period value = (Period)Value;
                        // The && binds before the ||, so a Period with only one date set is not
                        // empty.
                        return value == null || value.StartDate == null && value.EndDate == null;
                    }
                case ParameterType.Operation:
                    {
                        if (VisibleOperations == null)
                        {
                            // When Value isn't a List<OperationType>, it is read as an int[], and
                            // an empty array counts as empty.
                            return ((int[])Value).Length == 0;
                        }
                        // Emptiness depends only on the selection, not on how many operations are
                        // visible.
                        return SelectedOperations == null || !SelectedOperations.Any();
                    }
            }
            // Every other type is expected to hold a string or null in Value.
            return StringHelper.IsNullOrWhiteSpace((string)Value);
        }


        public List<OperationType> VisibleOperations
        {
            get
            {
                // Shares the Value slot, so any non-list value reads as null here.
                if (Value == null || !(Value is List<OperationType>))
                {
                    return null;
                }

                return (List<OperationType>)Value;
            }
            set
            {
                // Writing through Value also raises the Value change notification.
                this.Value = value;

            }
        }

        /// <summary>
        /// A plain property without notification; GetValue returns it for Operation filters.
        /// </summary>
        public List<OperationType> SelectedOperations { get; set; }


        public static LookupsData Lookups { get; set; }

        /// <summary> 
        /// Returns lookup data for this filter field 
        /// </summary> 

        [XmlIgnore]
        public List<string> LookupItems
        {
            get
            {
                return GetLookup(ParameterInfo.ColumnType);
            }
        }

        public static IEnumerable<Column> AutoCompleteColumns
        {
            get
            {
                return Column.Columns.Values.Where(c => c.IsAutocomplete);
            }
        }


        public static List<string> GetLookup(ColumnType columnType)
        {
            if (Lookups == null)
            {
                return null;
            }

            switch (columnType)
            {

                case ColumnType.ServerName: return Lookups.ServerName;
                case ColumnType.DatabaseName: return Lookups.DatabaseName;
                case ColumnType.SchemaName: return Lookups.SchemaName;
                case ColumnType.ObjectName: return Lookups.ObjectName;
                case ColumnType.ApplicationName: return Lookups.ApplicationName;
                case ColumnType.LoginName: return Lookups.LoginName;
                case ColumnType.ClientHostName: return Lookups.ClientHostName;

                default:
                    // Column types without lookup data, such as any column outside these seven,
                    // throw here, and so does reading LookupItems for them.
                    throw new ApplicationException("Lookup data source isn't defined for ColumnType {0} ".With(columnType));
            }
        }
        #endregion
    }
}

using SelsaRen.Comply.Reports.Shared.Columns;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Data.DataFilter;

namespace SelsaRen.Comply.Gui.Reports
{
    /// <summary>
    /// Class determines type of filter item based on type of column (based on caption)
    /// </summary>
    public class EditorTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// OperationTemplate property
        /// </summary>
        public DataTemplate OperationTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// StringWithLookupTemplate property
        /// </summary>
        public DataTemplate StringWithLookupTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// StringTemplate property
        /// </summary>
        public DataTemplate StringTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Selects item based on column type
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="container">Container</param>
        /// <returns>Template</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ItemPropertyDefinition filterEntry = (ItemPropertyDefinition)item;
            // The filter's PropertyName is parsed as a column type string; an unrecognized name
            // yields null.
            Column column = Column.FromColumnTypeString(filterEntry.PropertyName);

            if (column == null)
            {
                // An unknown column is treated as a configuration error and throws rather than
                // falling back to a default editor.
                throw new Exception(GuiStrings.UnknownColumn + filterEntry.PropertyName);
            }

            // Autocomplete is checked before the Operation type, so an autocomplete Operation
            // column gets the lookup editor.
            if (column.IsAutocomplete)
            {
                return StringWithLookupTemplate;
            }
            
            if (column.Type == ColumnType.Operation)
            {
                return OperationTemplate;
            }
            
            // Columns that match neither rule fall through to the base selector; StringTemplate is
            // never returned here.
            return base.SelectTemplate(item, container);
        }
    }
}

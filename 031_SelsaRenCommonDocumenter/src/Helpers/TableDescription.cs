/*
 * Holds the settings TableGenerator reads to render objects as a table: header text, column
 * generators, an optional row filter, body style, column and table widths, and the texts for an
 * empty list and the count line.
 */
#region

using SelsaRen.Common.Documenter.BaseUI;
using SelsaRen.Common.Documenter.Internal;
using System.Collections.Generic;

#endregion

namespace SelsaRen.Common.Documenter.Helpers
{
    internal class TableDescription<ContextType, ObjectType> 
        where ContextType : class
        where ObjectType : class
    {
        #region nested delegates

        internal delegate bool CheckObjectDelegate(ObjectType obj);

        #endregion

        #region members

        /// <summary>
        /// When true, an empty list still gets a table with only a header row instead of the
        /// OnEmptyList text.
        /// </summary>
        public bool AlwaysShowTable { get; set; }
        public StyleTypes BodyTableStyle { get; set; }
        /// <summary>
        /// When null, every object is kept.
        /// </summary>
        public CheckObjectDelegate CheckObject { get; set; }
        public List<ITableColumnGenerator<ContextType, ObjectType>> Columns { get => columns; }
        public string Header { get; set; }
        public string ObjectNameForCounter { get; set; }
        public string OnEmptyList { get; set; }
        
        /// <summary>
        /// On by default; when false, no Total line follows the table.
        /// </summary>
        public bool ShowCount { get; set; } = true;
        public WidthDescription TableWidth { get; set; }
        private readonly List<ITableColumnGenerator<ContextType, ObjectType>> columns = new List<ITableColumnGenerator<ContextType, ObjectType>>();

        #endregion
    }

    internal class WidthDescription
    {
        internal WidthDescription(double width)
        {
            this.Width = width;
        }

        /// <summary>
        /// Percent stays false unless this two-argument constructor sets it.
        /// </summary>
        internal WidthDescription(double width, bool percent)
        {
            this.Width = width;
            this.Percent = percent;
        }

        public bool Percent { get; }

        public double Width { get; }
    }
}

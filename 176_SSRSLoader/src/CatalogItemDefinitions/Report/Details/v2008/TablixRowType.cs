/*
 * Wraps one row of a 2008 tablix. Height is returned as raw element text on every read. The row's
 * cells are wrapped once, on first access, in a TablixCellsType that shares this row's Context and
 * Host.
 */
#region Using Directives

using System;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixRowType : XmlDefinitionBase
    {

        #region Read-Only Fields

        private readonly Lazy<TablixCellsType> m_tablixCells;

        #endregion



        #region Public Properties

        public string Height
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Height"); }
        }

        public TablixCellsType TablixCells
        {
            get { return m_tablixCells.Value; }
        }

        #endregion



        #region Construction

        public TablixRowType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_tablixCells = new Lazy<TablixCellsType>(GetTablixCells);
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Wraps the TablixCells container as a single object rather than enumerating its cells
        /// here.
        /// </summary>
        private TablixCellsType GetTablixCells()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "TablixCells");
            return new TablixCellsType(Context, Host, element);
        }

        #endregion

    }
}

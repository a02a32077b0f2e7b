/*
 * Pairs two table columns that cannot be compared; the pair never counts as checked, and either
 * side's column, name and type can be blanked.
 */
using System;

using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.Data.CatalogObjects
{
	public class CatalogDataColumnUncomparable : CatalogDataSubobject
	{
		internal CatalogDataColumnUncomparable(
			ISqlTabledObjectColumn aColumn1,
			ISqlTabledObjectColumn aColumn2) : base(aColumn1, aColumn2)
		{
		}

        
        /// <summary>
        /// The setter discards its value, so this always reads false.
        /// </summary>
        public override bool Checked
        {
            get { return false; }
            set { return; }
        }

        /// <summary>
        /// Blanks the first side; ClearTarget blanks the second.
        /// </summary>
        internal void ClearMaster()
        {
            this.Column1 = null;
            this.ColumnName1 = String.Empty;
            this.FullType1 = String.Empty;
        }

        internal void ClearTarget()
        {
            this.Column2 = null;
            this.ColumnName2 = String.Empty;
            this.FullType2 = String.Empty;
        }
	}
}

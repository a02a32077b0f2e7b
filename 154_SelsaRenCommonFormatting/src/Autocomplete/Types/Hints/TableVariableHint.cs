/*
 * Represents a table variable whose children are its column hints. Columns are added by AddColumn,
 * ordered with the object comparer and filtered through a ColumnHintsFilter.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class TableVariableHint : VariableHint
    {
        private readonly ColumnHintsFilter m_columnHintsFilter;

        public TableVariableHint(string name, string description, HintDataSource hintDataSource) :
            base(name, description, HintType.TableVariable, hintDataSource) {
            m_columnHintsFilter = new ColumnHintsFilter(this);
        }

        /// <summary>
        /// Columns is the same list as Childs, not a copy.
        /// </summary>
        internal List<IHint> Columns => Childs;

        public override bool HasChilds {
            get { return true; }
        }

        public override bool HasChildsFiltered {
            get { return m_columnHintsFilter.IsFiltered; }
        }

        /// <summary>
        /// Creates the child list on first use. A column is added, and the children marked loaded,
        /// only while HintType is TableVariable.
        /// </summary>
        internal void AddColumn(ColumnVariableHint columnHint) {
            if (Childs == null) {
                Childs = new List<IHint>();
            }

            if (HintType == HintType.TableVariable) {
                Childs.Add(columnHint);
                ChildsAreLoaded = true;
            }
        }

        /// <summary>
        /// Filtering and the HasChildsFiltered flag both come from the one filter bound to this
        /// hint.
        /// </summary>
        internal override bool FilterChildColumns(bool isParentChecked, string partialName,
            string unquotedName) {
            return m_columnHintsFilter.Filter(isParentChecked, partialName, unquotedName);
        }

        internal override IComparer<IHint> GetComparerForChild(HintCollection hintCollection) {
            return ObjectHint.GetObjectComparerForChild(hintCollection);
        }
    }
}

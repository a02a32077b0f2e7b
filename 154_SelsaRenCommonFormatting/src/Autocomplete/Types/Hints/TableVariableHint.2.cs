using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Table variable whose columns are added one by one from the parsed script, not loaded from
	/// metadata.
	/// </summary>
	internal class TableVariableHint : VariableHint
	{
		private readonly ColumnHintsFilter m_columnHintsFilter;

		public TableVariableHint(string name, string description, HintDataSource hintDataSource)
			: base(name, description, HintType.TableVariable, hintDataSource)
		{
			m_columnHintsFilter = new ColumnHintsFilter(this);
		}

		public override bool HasChildsFiltered
		{
			get
			{
				return m_columnHintsFilter.IsFiltered;
			}
		}

		internal List<IHint> Columns
		{
			get
			{
				return Childs;
			}
		}

		public override bool HasChilds
		{
			get { return true; }
		}

		internal override IComparer<IHint> GetComparerForChild(HintCollection hintCollection)
		{
			return ObjectHint.GetObjectComparerForChild(hintCollection);
		}

		internal override bool FilterChildColumns(bool isParentChecked, string partialName, string unquotedName)
		{
			return m_columnHintsFilter.Filter(isParentChecked, partialName, unquotedName);
		}

		/// <summary>
		/// Marks the children as loaded, so column loading from elsewhere is skipped. Columns are
		/// added only when the hint type is TableVariable.
		/// </summary>
		internal void AddColumn(ColumnVariableHint columnHint)
		{
			if (Childs == null)
			{
				Childs = new List<IHint>();
			}
			if (HintType == HintType.TableVariable)
			{
				Childs.Add(columnHint);
				ChildsAreLoaded = true;
			}
		}
	}
}

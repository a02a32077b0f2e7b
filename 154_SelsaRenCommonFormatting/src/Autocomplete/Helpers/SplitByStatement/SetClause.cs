/*
 * Splits an UPDATE statement's SET clause into one child Statement per part returned by
 * SplitByComma1, each using the template UPDATE a SET {0}.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
	internal class SetClause : Statement
	{
		public override bool IsStatement => false;

		protected override void InternalInitializeChilds()
		{
			// The terminals first pass through RemoveTerminalsBefore with the SET symbol; empty
			// parts produce no child.
			var terminalsPerColumn = TerminalsHelper.SplitByComma1(TerminalsHelper.RemoveTerminalsBefore(Terminals, 1368)); // SET
			foreach (var terminalsPart in terminalsPerColumn)
			{
				if (terminalsPart.Count <= 0)
					continue;

				var column = new Statement(SplitByGoResult, terminalsPart[0].Location, "UPDATE a SET {0}");
				column.Terminals.AddRange(terminalsPart);
				columns.Add(column);
			}
		}

		internal SetClause(SplitByGoResult splitByGoResult, Location beginLocation)
			: base(splitByGoResult, beginLocation, "UPDATE a SET {0}")
		{
		}

		private readonly List<Statement> columns = new List<Statement>();

		public override IEnumerable<Statement> GetChilds()
		{
			// Returns a new list, so callers cannot change the stored columns.
			var result = new List<Statement>();
			result.AddRange(columns);
			return result;
		}
	}
}

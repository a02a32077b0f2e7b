using System.Diagnostics.CodeAnalysis;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
	/// <summary>
	/// Implements methods for processing hints of from data source type
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	internal class FromDataSourceHintProcessor : BaseHintProcessor
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FromDataSourceHintProcessor"/> class
		/// </summary>
		/// <param name="hintCollection">HintCollection instance</param>
		public FromDataSourceHintProcessor(HintCollection hintCollection)
			: base(hintCollection)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Checks if hint processor can process this type of hints
		/// </summary>
		/// <param name="hint">Autocomplete hint</param>
		/// <returns>Hint processor return false for this type of hint</returns>
		public override bool CheckHint(IHint hint)
		{
			return false;
		}

		/// <summary>
		/// Processes data source type hint.
		/// </summary>
		/// <param name="hint">Autocomplete hint</param>
		/// <param name="typedCharacter">A character pressed by user</param>
		/// <returns>Processing result</returns>
		public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
		{
			// Only data sources that can follow FROM are handled here; every other hint type is
			// left for other processors.
			if (hint.HintType != HintType.Table && hint.HintType != HintType.View 
			    && hint.HintType != HintType.TableValuedFunction && hint.HintType != HintType.TableVariable 
			    && hint.HintType != HintType.Join && hint.HintType != HintType.LocalAlias && hint.HintType != HintType.GlobalAlias)
			{
				return ProcessHintResult.NotProcessed;
			}

			// Stays empty when automatic aliasing is off, so no alias and no AS keyword are
			// written.
			string aliasName = string.Empty;

			if (HintCollection.Autocomplete.Options.UseAutomaticAliasing)
			{
				// The alias is built from global aliases and the aliases already in the statement
				// so it does not clash with them.
				aliasName = StringHelper.EscapeStringIfNeed(AliasesHelper.GetUniqueAlias(hint, HintCollection.Autocomplete.GlobalAliases,
					HintCollection.AliasHints == null ? null : HintCollection.AliasHints.Aliases, HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseFirstLettersAlias,HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseUpperCaseAlias));
			}

            //INVALIDATE PARTIAL NAME LABELS, WITH SELECT COMMAND "<" "label" ">"
            DeletePartialName();

			BaseHint baseHint = hint as BaseHint;

			StringBuilder sqlHint = new StringBuilder(GenerateObjectName(baseHint));

			Location innerCursorLocation = null;

			// A table-valued function gets empty parentheses, and the cursor is put between them
			// so its arguments can be typed at once.
			if (hint.HintType == HintType.TableValuedFunction)
			{
				sqlHint.Append('(');

				// The inner location starts at the insertion point and is moved over the text
				// built so far, which ends at the opening parenthesis, so it must be taken before
				// ')' is appended.
				innerCursorLocation = new Location(HintCollection.HintLocation);

				char charNotUsed = '\0';

				innerCursorLocation.ProcessText(sqlHint.ToString(), ref charNotUsed);

				sqlHint.Append(')');
			}

			// The trailing space separates the name from an alias, or from whatever the user types
			// next.
			sqlHint.Append(' ');

		    // AS is written only when an alias was actually produced.
		    if (aliasName != string.Empty && HintCollection.Autocomplete.Options.UseAutomaticAliasing
		        && HintCollection.Autocomplete.Options.UseASkeywordForAlias)
		    {
		        sqlHint.Append("AS ");
            }

			sqlHint.Append(aliasName);

			HintCollection.InsertTextRange(HintCollection.HintLocation, sqlHint.ToString());

			// The cursor is moved only for functions; for other sources it stays where the
			// inserted text leaves it.
			if (innerCursorLocation != null)
			{
				HintCollection.SetCursor(innerCursorLocation);
			}

			return ProcessHintResult.Processed;
		}

		/// <summary>
		/// Unchecks a hint if it was checked before
		/// </summary>
		/// <param name="hint">Autocomplete hint</param>
		/// <returns>Always false - no everchecked hints of this type</returns>
		public override bool UnCheckHint(IHint hint)
		{
			return false;
		}

		#endregion
	}
}

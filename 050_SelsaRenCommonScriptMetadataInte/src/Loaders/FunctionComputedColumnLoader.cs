/*
 * Builds a computed column for a function's returned table from its parse tree and adds it to the
 * store. GetDataObject creates the column with ParentTable's id and the next column id, sets its
 * type to int, and fills the name, expression text, PERSISTED and NOT NULL from the tokens.
 * LoadObject stores the result.
 */
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using GrammarParser = SelsaRen.Common.GrammarParser;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	internal class FunctionComputedColumnLoader : TableColumnLoader, ILoaderEx
	{
		#region Constructor

		public FunctionComputedColumnLoader(MetadataSource source)
			: base(source)
		{

		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds object from parse tree
		/// </summary>
		/// <param name="root"></param>
		public override void LoadObject(GrammarParser.Tokens.NonterminalToken root)
		{
			TableColumn column = GetDataObject(root) as TableColumn;
			source.DataObjectsStore.AddDataObject(column);
		}

		/// <summary>
		/// Parse tree for function computed column
		/// </summary>
		/// <param name="root"></param>
		/// <returns></returns>
		public DataObject GetDataObject(NonterminalToken root)
		{
			TableColumn column = new TableColumn(this.source.DataObjectsStore);
			column.InitializeColumnDefinition();
			column.TableId = ParentTable.Id;
			int next_id = TableColumnLoader.GetNextId(ParentTable);
			column.Id = next_id;
			// The type stays int, because no data type token is read in this method.
			column.SqlDataType = new SqlDataType("int", this.source);
			for (int i = 0; i < root.Tokens.Length; i++)
			{
				Token innerToken = root.Tokens[i];
				if (innerToken.Symbol.Index == SqlLanguage.OBJECT_NAME)
				{
					column.Name = ObjectName.GetObjectName(innerToken).Name;
				}
				else if (innerToken.Symbol.Index == SqlLanguage.FunctionComputedColumnDefinitionExpression)
				{
					column.ComputedDefinition = ParsedTreeHelper.GetTextForBodyObject(innerToken);
				}
				else if (innerToken.Symbol.Index == SqlLanguage.PERSISTED)
				{
					column.IsPersisted = true;
				}
				else if (innerToken.Symbol.Index == SqlLanguage.NOT)
				{
					// Any NOT token marks the column non-nullable.
					column.IsNullable = false;
				}
			}
			return column;
		}

		#endregion
	}
}

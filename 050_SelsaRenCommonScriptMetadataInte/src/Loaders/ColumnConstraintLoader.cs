using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>
	/// Base for loaders of constraints that belong to a table or a column; the owning loader sets
	/// the parent context before calling LoadObject.
	/// </summary>
	internal abstract class ColumnConstraintLoader : ObjectLoader, ILoaderEx
	{
		protected ColumnConstraintLoader(MetadataSource source)
			: base(source)
		{
		}

		/// <summary>
		/// Parent table id
		/// </summary>
		private int table_id;
		public int TableId
		{
			get { return table_id; }
			set { table_id = value; }
		}

		/// <summary>
		/// Parent column id
		/// </summary>
		private TableColumn column;
		public TableColumn Column
		{
			get { return column; }
			// Setting a non-null column also overwrites TableId with that column's table, so a
			// TableId set earlier is replaced; setting null leaves TableId unchanged.
			set
			{
				column = value;
				if (column != null)
				{
					table_id = column.TableId;
				}
			}
		}

		/// <summary>
		/// Table name
		/// </summary>
		private string tableName = string.Empty;
		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		/// <summary>
		/// Schema name
		/// </summary>
		private string schemaName = string.Empty;
		internal string SchemaName
		{
			get { return schemaName; }
			set { schemaName = value; }
		}

		/// <summary>
		/// Gets a DataObject instance for the parse tree.
		/// </summary>
		/// <param name="root">Parse tree root</param>
		/// <returns>Initialized DataObject instance</returns>
		public abstract DataObject GetDataObject(NonterminalToken root);
	}
}

using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Schema entry whose children are the schema-scoped objects of the same scripting.
	/// </summary>
	internal class SchemaHint : ObjectHint
	{
		private readonly IScripting scripting;

		public SchemaHint(IScripting scripting, Sql2005Schema obj, HintDataSource hintDataSource, IHint parent)
			: base(obj, scripting.Description, hintDataSource, parent)
		{
			this.scripting = scripting;
		}

		public override string Description
		{
			get { return string.Empty; }
		}

		public override bool HasChilds
		{
			get { return true; }
		}

		internal override void LoadSubItems()
		{
			if (scripting != null)
			{
				// Children are found by a full scan of all objects, matched on schema id.
				foreach (SqlObject obj in scripting.Objects)
				{
					var schemaObj = obj as ISql2005SchemaScopedObject;
					if (schemaObj != null && schemaObj.SchemaId == Object.Id)
					{
						Childs.Add(new ObjectHint(obj, scripting.Description, DataSource, this));
					}
				}
			}
		}
	}
}

using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Completion entry for one routine parameter, listed as a child of its procedure or function
	/// hint.
	/// </summary>
	internal class ParameterHint : BaseHint
	{
		private readonly SqlParameter parameter;
		private readonly Scripting.Scripting scripting;
		private readonly DbDescription dbDescription;
		private readonly string description;
		private string extendedPropertyDescription;

		public ParameterHint(SqlParameter parameter, Scripting.Scripting scripting, DbDescription dbDescription, HintDataSource dataSource, IHint parent)
			: base(HintType.Parameter, dataSource, parent)
		{
			this.parameter = parameter;
			this.scripting = scripting;
			this.dbDescription = dbDescription;
			// A parameter of a user-defined type shows that type's name. Otherwise the native type
			// is built with precision and scale.
			description = parameter.UserTypeId != parameter.NativeTypeId
				? parameter.UserTypeName
				: parameter.Formater.BuildTypeStatement(
					parameter.NativeTypeName, parameter.Precision, parameter.Scale, false);
		}

		public override string DisplayName
		{
			get { return Parameter.Name; }
		}

		public override string Description
		{
			get { return description; }
		}

		public override bool HasChilds
		{
			get { return false; }
		}

		public override bool ShowScript
		{
			get { return false; }
		}

		public override string FullDescription
		{
			get
			{
				// Null means not yet looked up, so a parameter without a description repeats the
				// load and lookup on every read.
				if (extendedPropertyDescription == null)
				{
					// Descriptions load on demand, so they must be loaded before the lookup.
					ReloadOnDemandHelper.LoadDescriptions(scripting);

					if ((extendedPropertyDescription = SqlObjectHelper.GetDescription(parameter)) == null)
						return base.FullDescription;
				}

				return extendedPropertyDescription;
			}
		}

		internal override bool IsAllowedQuoteName
		{
			get { return false; }
		}

		public SqlParameter Parameter
		{
			get { return parameter; }
		}

		internal override void LoadSubItems()
		{ }

		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			// Parameter names always match case-insensitively here, whatever the database
			// collation.
			return CheckOnPartialName(Parameter.Name, partialName, true, isQuotedName);
		}

		internal override bool CheckOnObjectName(ObjectName name)
		{
			var parentObject = Parameter.Parent as SqlObject;

			// A parameter whose parent is not a SqlObject never matches a qualified name. Every
			// name part must agree.
			return parentObject != null
				&& CheckServerName(dbDescription, name)
				&& CheckDatabaseName(dbDescription, name)
				&& CheckSchemaName(dbDescription, parentObject, name)
				&& CheckName(dbDescription, parentObject, name);
		}
	}
}

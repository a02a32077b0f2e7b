/*
 * Wraps a SqlParameter of a procedure or function as a leaf hint. The type description is fixed at
 * construction, and the extended-property description is loaded on demand through the given
 * Scripting.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    class ParameterHint : BaseHint
    {
        public ParameterHint(SqlParameter parameter, Scripting scripting, DbDescription dbDescription, HintDataSource dataSource, IHint parent)
            : base(HintType.Parameter, dataSource, parent)
        {
            Parameter = parameter;
            this.scripting = scripting;
            this.dbDescription = dbDescription;

            // This is computed once. The user type name is used when UserTypeId differs from
            // NativeTypeId, and otherwise the native type statement is built with precision and
            // scale.
            Description = parameter.UserTypeId != parameter.NativeTypeId
                ? parameter.UserTypeName
                : parameter.Formater.BuildTypeStatement(parameter.NativeTypeName, parameter.Precision, parameter.Scale, false);
        }

        public override string Description { get; }

        public override string DisplayName => Parameter.Name;

        /// <summary>
        /// A null value means no description has been found yet.
        /// </summary>
        string extendedPropertyDescription;

        public override string FullDescription
        {
            get
            {
                // Nothing is cached while no description exists, so each access repeats the load
                // and lookup and falls back to base.FullDescription.
                if (extendedPropertyDescription == null)
                {
                    ReloadOnDemandHelper.LoadDescriptions(scripting);
                    extendedPropertyDescription = SqlObjectHelper.GetDescription((SqlSubObject)Parameter);
                    if (extendedPropertyDescription == null)
                        return base.FullDescription;
                }

                return extendedPropertyDescription;
            }
        }

        public override bool HasChilds => false;

        internal override bool IsAllowedQuoteName => false;

        public SqlParameter Parameter { get; }

        public override bool ShowScript => false;

        /// <summary>
        /// A parent that is not a SqlObject never matches. Otherwise the server, database, schema
        /// and name checks must all pass, and evaluation stops at the first failure.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName name)
        {
            SqlObject obj = Parameter.Parent as SqlObject;
            return obj != null
                && CheckServerName(dbDescription, name)
                && CheckDatabaseName(dbDescription, name)
                && CheckSchemaName(dbDescription, obj, name)
                && CheckName(dbDescription, obj, name);
        }

        /// <summary>
        /// This passes true where ObjectHint passes the database's case-insensitivity flag.
        /// </summary>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            return CheckOnPartialName(Parameter.Name, partialName, true, isQuotedName);
        }

        readonly DbDescription dbDescription;
        readonly Scripting scripting;

        internal override void LoadSubItems()
        {
        }
    }
}

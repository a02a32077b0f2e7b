/*
 * Represents an XML index as a hint named after the index, with no children and quoted names
 * allowed.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class XmlIndexHint : BaseHint
    {
        /// <summary>
        /// Context used by every name check in CheckOnObjectName.
        /// </summary>
        private readonly DbDescription dbDescription;

        public XmlIndexHint(DbDescription dbDescription, Sql2005XmlIndex index,
            HintDataSource dataSource, IHint parent)
            : base(HintType.XmlIndex, dataSource, parent) {
            this.dbDescription = dbDescription;
            Index = index;
        }

        public override string Description {
            get { return string.Empty; }
        }

        public override string DisplayName {
            get { return Index.Name; }
        }

        public override bool HasChilds {
            get { return false; }
        }

        public Sql2005XmlIndex Index { get; }

        internal override bool IsAllowedQuoteName {
            get { return true; }
        }

        /// <summary>
        /// Matches against the index's parent object rather than the index itself. Server,
        /// database, schema and name must all agree, and a parent that isn't a SqlObject never
        /// matches.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName name) {
            var tableObject = Index.Parent as SqlObject;

            if (tableObject == null) {
                return false;
            }

            return CheckServerName(dbDescription, name) &&
                   CheckDatabaseName(dbDescription, name) &&
                   CheckSchemaName(dbDescription, tableObject, name) &&
                   CheckName(dbDescription, tableObject, name);
        }

        /// <summary>
        /// Unlike CheckOnObjectName, partial-name matching uses the index's own name.
        /// </summary>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName) {
            return CheckOnPartialName(Index.Name, partialName, true, isQuotedName);
        }

        internal override void LoadSubItems() {
        }
    }
}

/*
 * Represents a data type's static method or property, shown as type::name, and builds the text to
 * insert for it. The insert text depends on three things: whether m_dataTypeSpecified is set,
 * whether IsNullProperty reports a property, and, in GetInsertText, whether quoting is required.
 */
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class StaticMethodHint : NamedHint
    {
        /// <summary>
        /// When set, the insert text carries only the member name, without the type prefix.
        /// </summary>
        private readonly bool m_dataTypeSpecified;
        private readonly string m_dataType;

        public StaticMethodHint(string name, string dataType, bool dataTypeSpecified,
            HintDataSource dataSource)
            : base(name, HintType.Method, dataSource) {
            m_dataType = dataType;
            m_dataTypeSpecified = dataTypeSpecified;
        }

        /// <summary>
        /// Used only as the comparison context in CheckOnObjectName; its getter is private.
        /// </summary>
        internal DbDescription DbDescription { private get; set; }

        public override string Description {
            get { return null; }
        }

        public override string DisplayName {
            get {
                return string.Format(CultureInfo.InvariantCulture,
                    "{0}::{1}", m_dataType, name);
            }
        }

        public override bool HasChilds {
            get { return false; }
        }

        /// <summary>
        /// With type T and name M, a specified type gives M, or [M] for a property. Otherwise the
        /// result is T::M, or T::[M] for a property.
        /// </summary>
        internal string InsertText {
            get {
                if (m_dataTypeSpecified) {
                    return DataTypesStaticMethodsHelper.IsNullProperty(name)
                        ? string.Format(CultureInfo.InvariantCulture, "[{0}]", name)
                        : name;
                }

                return DataTypesStaticMethodsHelper.IsNullProperty(name)
                    ? string.Format(CultureInfo.InvariantCulture,
                        "{0}::[{1}]", m_dataType, name)
                    : DisplayName;
            }
        }

        internal override bool IsAllowedQuoteName {
            get { return false; }
        }

        internal bool IsProperty {
            get { return DataTypesStaticMethodsHelper.IsNullProperty(name); }
        }


        /// <summary>
        /// Matches the member name alone, ignoring case, so typing M finds T::M.
        /// </summary>
        public override bool GetDisplayNameStartsWith(string value) {
            return name.StartsWith(value, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Accepts T or sys.T, where the name must equal the data type; any server, database or
        /// column part rejects the match.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName inName) {
            if (!string.IsNullOrEmpty(inName.ServerName) || !string.IsNullOrEmpty(inName.DatabaseName) ||
                !string.IsNullOrEmpty(inName.ColumnName)) {
                return false;
            }

            if (!string.IsNullOrEmpty(inName.SchemaName) &&
                !CommonHelper.AreEqualStrings(inName.SchemaName, "sys", DbDescription)) {
                return false;
            }

            return CommonHelper.AreEqualStrings(inName.Name, m_dataType, DbDescription);
        }

        /// <summary>
        /// Same as InsertText unless requiredQuoting is set. In that case a specified type gives
        /// [M] and an unspecified one gives [T]::[M].
        /// </summary>
        internal string GetInsertText(bool requiredQuoting) {
            if (m_dataTypeSpecified) {
                return DataTypesStaticMethodsHelper.IsNullProperty(name) || requiredQuoting
                    ? string.Format(CultureInfo.InvariantCulture, "[{0}]", name)
                    : name;
            }

            if (requiredQuoting) {
                return string.Format(CultureInfo.InvariantCulture,
                    "[{0}]::[{1}]", m_dataType, name);
            }

            return DataTypesStaticMethodsHelper.IsNullProperty(name)
                ? string.Format(CultureInfo.InvariantCulture,
                    "{0}::[{1}]", m_dataType, name)
                : DisplayName;
        }

        internal override void LoadSubItems() {
        }
    }
}
